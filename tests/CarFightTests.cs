using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CarFightTests
{
    static CarController Car(string name)
    {
        var car = GameBoot.Off(EngineLoop.AddSceneComponent<CarController>(new GameObject(name))); // its Update draws the status bars
        car.carOnFireObj = new List<GameObject> { null, null, null, null };
        car.carPutOutFireRateCount = new List<float> { 0, 0, 0, 0 };
        return car;
    }

    static GameObject StatusUI(string name)
    {
        var ui = new GameObject(name);
        GameBoot.Child(ui, "MoveUI/DirectionIcon", typeof(UISprite));
        return ui;
    }

    /// <summary>The road fight's scene: two cars, their status bars and the prefabs the fight copies.</summary>
    internal static CarFightController Scene()
    {
        SquadFightTests.Scene();
        var prefabs = RePrefabController.Instance;
        prefabs.carBulletPrefab = SquadFightTests.Prefab("CarBullet", typeof(CarBulletController), typeof(BulletMoveController));
        prefabs.carBulletPrefab.GetComponent<CarBulletController>().bulletObj = GameBoot.Child(prefabs.carBulletPrefab, "Bullet/子弹").transform.parent.gameObject;
        GameBoot.Child(prefabs.carBulletPrefab, "Bullet/普通子弹");
        prefabs.hitCarSparkPrefab = SquadFightTests.Prefab("HitCarSpark");
        prefabs.carWeaponStatusUIPrefab = SquadFightTests.Prefab("CarWeaponStatus");
        prefabs.carHeroStatusUIPrefab = SquadFightTests.Prefab("CarHeroStatus");
        prefabs.carOnFirePrefab = SquadFightTests.Prefab("CarOnFire");
        prefabs.bulletHole = SquadFightTests.Prefab("BulletHole", typeof(SpriteRenderer), typeof(AudioSource));
        GameBoot.Off(GameBoot.Add<QuickDetail>());
        GameBoot.Off(GameBoot.Add<NewspaperController>());
        var fightObj = new GameObject("CarFight");
        fightObj.SetActive(false);
        var fight = GameBoot.Off(EngineLoop.AddSceneComponent<CarFightController>(fightObj));
        fight.back0 = new GameObject("Back0"); fight.back0.AddComponent<SpriteRenderer>();
        fight.back1 = new GameObject("Back1"); fight.back1.AddComponent<SpriteRenderer>();
        fight.playerCar = Car("PlayerCar").gameObject;
        fight.enemyCar = Car("EnemyCar").gameObject;
        fight.playerCarStatusUI = StatusUI("PlayerStatus");
        fight.enemyCarStatusUI = StatusUI("EnemyStatus");
        fight.carFightUI = new GameObject("CarFightUI");
        fight.carFightUI.AddComponent<TweenAlpha>();
        fight.playerCarUIRoot = new GameObject("PlayerRoot");
        fight.enemyCarUIRoot = new GameObject("EnemyRoot");
        fight.carWeaponPrefab = SquadFightTests.Prefab("CarWeapon", typeof(CarWeaponController));
        fight.carHeroPrefab = SquadFightTests.Prefab("CarHero", typeof(CarHeroController));
        fight.carTrackPrefab = SquadFightTests.Prefab("CarTrack");
        GameBoot.Child(fight.carTrackPrefab, "CarTrack", typeof(ParticleSystem));
        return fight;
    }

    /// <summary>The player's car: a truck (type 0, level 1) with a machine gun on mount 0 and one crew member.</summary>
    static CarData PlayerCar()
    {
        var car = ReGameController.Instance.CarGenerator(0, 1);
        car.EquipCarWeapon(ReGameController.Instance.CarWeaponGenerator(0, 0), 0);
        var crew = ReGameController.Instance.HeroGenerator(2, false);
        RePlayer.Instance.PlayerData.heros.Add(crew);
        car.EquipCarHero(crew, 0);
        RePlayer.Instance.PlayerData.carData = car;
        RePlayer.Instance.CountAllArmyInfo();
        return car;
    }

    [Fact]
    public void CarFightStartsAgainstTheCarItGeneratesAndTheGunsFire()
    {
        var fight = Scene();
        CarData mine = PlayerCar();
        // Before the fight the escape rate sets the car's speed (1) against 1 + 0.05 x danger (2),
        // halved when ambushed.
        ReGameController.Instance.worldData.lastPoint.dangerLv = 2;
        Assert.Equal(0.15f, fight.GetEscapeEnemyCarRate(false), 4);
        Assert.Equal(0.075f, fight.GetEscapeEnemyCarRate(true), 4);
        // An ambusher at danger 6: an armoured car (type 2) of the explosive kind (8), boss level 1.
        ReGameController.Instance.worldData.lastPoint.dangerLv = 6;
        fight.enemyCarTypeID = 2;
        fight.enemyCarWeaponTypeID = 8;
        fight.enemyCarBossLv = 1;
        Random.InitState(4);
        fight.StartCarFight(FightAdvantage.sneakAttack, true, 0.5f);

        var enemy = fight.enemyCar.GetComponent<CarController>();
        var player = fight.playerCar.GetComponent<CarController>();
        CarTypeData type = ReGameDataController.Instance.reCarTypeDataBase[2];
        Assert.Equal(FightState.fightPrepare, fight.carFightState);
        Assert.InRange(fight.CarDistance, 100, 400);
        Assert.Equal(20, fight.escapeCdLeft);
        // The enemy car: its type at danger 6 / 2, explosive guns on every mount, a crew member on
        // every seat with its boss level's gear.
        Assert.Equal(2, enemy.carData.carTypeID);
        Assert.Equal(ReGameController.Instance.CarGenerator(2, 3).totalHp, enemy.carData.totalHp);
        Assert.Equal(type.weaponPos.Count, enemy.carData.carWeapons.Count);
        Assert.All(enemy.carData.carWeapons, w => Assert.Equal("爆炸", w.speEffect));
        Assert.Equal(type.heroPos.Count, enemy.carData.carHeros.Count);
        Assert.All(enemy.carData.carHeros, h => { Assert.True(h.isNPC); Assert.NotNull(h.weapon); Assert.NotNull(h.armor); });
        // Both cars are built, one object a mount and a seat; the sneak attack readies the
        // player's guns and crew.
        Assert.Equal(type.weaponPos.Count, enemy.carWeaponObj.Count);
        Assert.Single(player.carWeaponObj);
        Assert.Single(player.carHeroObj);
        var gun = player.carWeaponObj[0].GetComponent<CarWeaponController>();
        Assert.Equal(gun.carWeaponData.cd, gun.carWeaponData.cdCount);
        Assert.Equal(GlobalData.FullAttackPower, mine.carHeros[0].attackPower);
        Assert.Equal(0, enemy.carWeaponObj[0].GetComponent<CarWeaponController>().carWeaponData.cdCount);

        // Escape in the fight: speed against the enemy car's (0.9), x (distance - 390) / 100.
        fight.CarDistance = 450;
        Assert.Equal((0.25f + 1 - 0.9f) * 0.6f, fight.GetEscapeEnemyCarRate(false), 4);
        fight.CarDistance = 300;
        Assert.Equal(0, fight.GetEscapeEnemyCarRate(false));

        // Started, the readied machine gun fires its three rounds at the body.
        fight.CarDistance = 200;
        gun.targetID = 0;
        fight.carFightState = FightState.fightStarted;
        float body = enemy.carData.carPartHpNow[0];
        EngineLoop.Run(40);
        Assert.True(enemy.carData.carPartHpNow[0] < body);
        Assert.True(gun.carWeaponData.cdCount < gun.carWeaponData.cd);
    }

    /// <summary>The player's car with the given guns against a truck with one crew member, fight started.</summary>
    static CarFightController Started(params int[] guns)
    {
        var fight = Scene();
        CarData mine = PlayerCar();
        for (int i = 0; i < guns.Length; i++) mine.EquipCarWeapon(ReGameController.Instance.CarWeaponGenerator(guns[i], 0), i);
        CarData theirs = ReGameController.Instance.CarGenerator(0, 1);
        theirs.EquipCarHero(ReGameController.Instance.HeroGenerator(2, true), 0);
        fight.StartCarFight(theirs);
        RePlayer.Instance.CountArmyInfo(theirs.carHeros[0], false);
        fight.carFightState = FightState.fightStarted;
        EngineLoop.Frame();
        return fight;
    }

    /// <summary>One bullet of the source at the target, sent and arrived as the guns send it.</summary>
    static void Fire(GameObject source, GameObject target, int targetID, int seed)
    {
        Random.InitState(seed);
        CarWeaponController.CreateCarBullet(source, target, targetID, "子弹", string.Empty);
        EngineLoop.Run(30);
    }

    [Fact]
    public void ShotHitsByAccuracyRangeAndPartsAndHurtsByTarget()
    {
        var fight = Started(0); // a machine gun: 8 damage over 3 rounds, acc 0.8, range 0-300, good on crew, bad on the body
        var player = fight.playerCar.GetComponent<CarController>();
        var enemy = fight.enemyCar.GetComponent<CarController>();
        GameObject gun = player.carWeaponObj[0], crewObj = enemy.carHeroObj[0];
        HeroData crew = crewObj.GetComponent<CarHeroController>().heroData;
        crew.def = 20;
        crew.hp = crew.maxhp = 1000;

        // Seed 1 rolls a hit: a third of 8 x 0.8-1.2, halved on the body.
        float body = enemy.carData.carPartHpNow[0];
        Fire(gun, fight.enemyCar, 0, 1);
        float onBody = body - enemy.carData.carPartHpNow[0];
        Assert.InRange(onBody, 8 * 0.8f / 3 * 0.5f, 8 * 1.2f / 3 * 0.5f);
        // On the crew: x1.5 for a good target, less half the armour's share.
        float armour = 1 - ReGameController.Instance.GetDefMinusDam(20) * 0.5f;
        Fire(gun, crewObj, 4, 1);
        Assert.InRange(1000 - crew.hp, 8 * 0.8f / 3 * 1.5f * armour, 8 * 1.2f / 3 * 1.5f * armour);
        // A body at a quarter of its hp takes a fifth more.
        enemy.carData.ChangeCarPartHp(-(enemy.carData.carPartHpNow[0] - enemy.carData.carPartHp[0] * 0.3f), 0);
        body = enemy.carData.carPartHpNow[0];
        Fire(gun, fight.enemyCar, 0, 1);
        Assert.Equal(onBody * 1.2f, body - enemy.carData.carPartHpNow[0], 3);

        // Seed 1's hit roll (0.66) hits at 200 but misses 100 past the range, where acc is halved.
        body = enemy.carData.carPartHpNow[0];
        fight.CarDistance = 400;
        Fire(gun, fight.enemyCar, 0, 1);
        Assert.Equal(body, enemy.carData.carPartHpNow[0]);
        var miss = fight.GetComponentsInChildren<CarBulletController>().Last();
        Assert.False(miss.bulletHitted);
        fight.CarDistance = 200;
        Fire(gun, fight.enemyCar, 0, 1);
        Assert.True(enemy.carData.carPartHpNow[0] < body);

        // A crew member's shot: half its damage roll on a part, over its rounds and bullets.
        var mate = player.carHeroObj[0].GetComponent<CarHeroController>();
        float engine = enemy.carData.carPartHpNow[2];
        Fire(mate.gameObject, fight.enemyCar, 2, 4);
        float perShot = 0.5f / (mate.totalAttackTime * mate.bulletPerShoot);
        Assert.InRange(engine - enemy.carData.carPartHpNow[2], mate.heroData.minDam * perShot, mate.heroData.maxDam * perShot);
    }

    [Fact]
    public void HitsCarryTheirWeaponsEffectsAndTheCrewRepairs()
    {
        var fight = Started(4, 5, 1, 6); // EMP, grenade, anti-tank gun, stun grenade
        var player = fight.playerCar.GetComponent<CarController>();
        var enemy = fight.enemyCar.GetComponent<CarController>();
        CarData car = enemy.carData;
        GameObject emp = player.carWeaponObj[0], grenade = player.carWeaponObj[1], cannon = player.carWeaponObj[2], stun = player.carWeaponObj[3];
        var crew = enemy.carHeroObj[0].GetComponent<CarHeroController>();
        crew.heroData.hp = crew.heroData.maxhp = 500;
        var hit = fight.enemyCar.transform;

        // The EMP jams the car for rate x 1.25 a bullet.
        enemy.ChangeHp(1, emp, false, hit, 0);
        Assert.Equal(0.4f * 1.25f, enemy.elecTime, 4);
        // A grenade splashes 12% x rate of the hit on every other part and on the crew.
        float[] before = car.carPartHpNow.ToArray();
        enemy.ChangeHp(10, grenade, false, hit, 1);
        Assert.Equal(before[1] - 10, car.carPartHpNow[1], 3);
        Assert.Equal(before[0] - 10 * 0.12f * 0.3f, car.carPartHpNow[0], 3);
        Assert.Equal(before[3] - 10 * 0.12f * 0.3f, car.carPartHpNow[3], 3);
        Assert.Equal(500 - 10 * 0.12f * 0.3f, crew.heroData.hp, 3);
        // The anti-tank gun also pierces the body for a quarter x rate of the hit.
        before = car.carPartHpNow.ToArray();
        enemy.ChangeHp(10, cannon, false, hit, 2);
        Assert.Equal(before[2] - 10, car.carPartHpNow[2], 3);
        Assert.Equal(before[0] - 10 * 0.25f * 0.5f, car.carPartHpNow[0], 3);
        // The stun grenade stuns the crew it hits.
        crew.ChangeHp(5, stun, false, crew.transform);
        Assert.Equal(0.3f * 1.25f, crew.stunTime, 4);
        Assert.Equal(500 - 10 * 0.12f * 0.3f - 5, crew.heroData.hp, 3);

        // A hit of twice a part's hp sets it on fire; the car's total follows its parts.
        Assert.False(car.carPartOnFire[3]);
        enemy.ChangeHp(2 * car.carPartHp[3], cannon, false, hit, 3);
        Assert.True(car.carPartOnFire[3]);
        Assert.NotNull(enemy.carOnFireObj[3]);
        Assert.Equal(0, car.carPartHpNow[3]);
        Assert.Equal(car.totalHp - car.carPartHp.Zip(car.carPartHpNow, (max, now) => max - now).Sum(), car.totalHpNow, 2);

        // The crew, set to repair it, mends it by its repair strength a turn and puts the fire out.
        crew.stunTime = 0;
        crew.targetSelf = true;
        crew.targetID = 3;
        crew.heroData.attackPower = GlobalData.FullAttackPower;
        EngineLoop.Frame();
        Assert.Equal(crew.GetRepairStrength(), car.carPartHpNow[3], 3);
        crew.heroData.speed = 100;
        EngineLoop.Run(10);
        Assert.False(car.carPartOnFire[3]);
        Assert.Equal(0, enemy.carPutOutFireRateCount[3]);
    }

    [Fact]
    public void EndOfTheFightPaysTheWinnerAndChargesTheLoser()
    {
        var fight = Started(0);
        CarData mine = RePlayer.Instance.PlayerData.carData;
        mine.ChangeCarPartHp(-1000, 1);
        mine.carHeros[0].hp = 1;
        var news = NewspaperController.Instance;
        news.carFightChangeResource = new List<GetResource>();

        fight.ManageCarFightResult(CarFightResult.Win);
        Assert.Equal(FightState.notFighting, fight.carFightState);
        Assert.True(fight.enemyCar.GetComponent<CarController>().defeated);
        EngineLoop.Run(260); // the 5 s of the enemy car's explosions
        Assert.False(fight.gameObject.activeSelf);
        // Money, supply and oil, then materials or recipes for the draws left.
        Assert.Equal(new[] { 0, 1, 2 }, news.carFightChangeResource.Take(3).Select(r => r.sourceID));
        Assert.True(news.carFightChangeResource.Count >= 3);
        Assert.All(news.carFightChangeResource, r => Assert.True(r.num > 0));
        // The player's car leaves with no part at 0 and its crew at full hp.
        Assert.Equal(1, mine.carPartHpNow[1]);
        Assert.Equal(mine.carHeros[0].realmaxhp, mine.carHeros[0].hp);
        Assert.Empty(fight.playerCar.GetComponent<CarController>().carWeaponObj);

        // A loss costs up to 1.5 x the base reward of money and supply, 0.15 x of oil, never more
        // than is held.
        fight = Started(0);
        news = NewspaperController.Instance;
        news.carFightChangeResource = new List<GetResource>();
        RePlayer.Instance.PlayerData.armyTrophieRate = 1;
        RePlayer.Instance.PlayerData.money = 3;
        RePlayer.Instance.PlayerData.supply = 500;
        RePlayer.Instance.PlayerData.oil = 500;
        fight.ManageCarFightResult(CarFightResult.Lose);
        EngineLoop.Run(260);
        Assert.Equal(new[] { 0, 1, 2 }, news.carFightChangeResource.Select(r => r.sourceID));
        Assert.Equal(-3, news.carFightChangeResource[0].num);
        Assert.InRange(-news.carFightChangeResource[1].num, 1.5f * 18, 1.5f * 32 + 1);
        Assert.InRange(-news.carFightChangeResource[2].num, 0.15f * 18 - 1, 0.15f * 32 + 1);
    }
}
