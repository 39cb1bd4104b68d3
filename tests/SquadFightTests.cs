using static GameBoot;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class SquadFightTests
{
    /// <summary>A scene controller kept from running its Start/Update.</summary>

    /// <summary>A prefab as Resources gives one (outside the scene), with the components its copies need.</summary>
    internal static GameObject Prefab(string name, params System.Type[] types)
    {
        var go = Resources.Load<GameObject>("TestPrefab/" + name);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The local map's fight: the main scene's controllers woken but kept from their scene-bound
    /// Start/Update, the prefabs the fight copies (hero, bullet, texts, blood, talk bubble), and a
    /// player's army and an enemy army on the map.
    /// </summary>
    internal static FightController Scene()
    {
        GameBoot.Boot();
        var game = Off(GameBoot.Add<ReGameController>());
        game.worldData.playerPoint = new LocalPoint { dangerLv = 4, treasureLv = 2, speLocalEventID = -1, localPointSpeAdd = new LocalPointSpeAddData() };
        game.worldData.lastPoint = game.worldData.playerPoint;
        game.GameUI = new GameObject("GameUI");
        game.localMapUI = new GameObject("LocalMapUI");
        game.campObj = new GameObject("Camp");
        game.localMap = new GameObject("LocalMap");
        // An open panel keeps the tutorials that first gains start waiting.
        Off(GameBoot.Add<RePlayer>()).speShowPanel = new GameObject("SpeShowPanel");
        var prefabs = Off(GameBoot.Add<RePrefabController>());
        prefabs.faceAtlas = prefabs.gameObject.AddComponent<UIAtlas>();
        prefabs.heroPrefab = Prefab("Hero", typeof(SkeletonAnimation), typeof(Hero), typeof(HeroFightController), typeof(BoxCollider));
        prefabs.heroPrefab.GetComponent<Hero>().enabled = false; // its Update plays the skeleton's art
        GameBoot.Child(prefabs.heroPrefab, "AUDIO Hurt", typeof(AudioSource));
        prefabs.bulletPrefab = Prefab("Bullet", typeof(BulletController), typeof(BulletMoveController));
        prefabs.damageTextPrefab = Prefab("DamageText", typeof(UILabel), typeof(DamageTextSource), typeof(DestroyAfterTimeOld), typeof(TweenScale), typeof(TweenPosition), typeof(TweenAlpha));
        prefabs.simpleTextPrefab = Prefab("SimpleText", typeof(UILabel));
        prefabs.bloodMistPrefab = new[] { Prefab("Blood") };
        prefabs.heroTalkUIPrefab = Prefab("HeroTalkUI", typeof(UISprite), typeof(HeroTalkUI), typeof(TweenScale), typeof(TweenAlpha), typeof(AudioSource));
        GameBoot.Child(prefabs.heroTalkUIPrefab, "TalkText", typeof(UILabel));
        var fight = Off(GameBoot.Add<FightController>());
        fight.fightUI = new GameObject("FightUI");
        fight.fightGroundCollider = new GameObject("FightGround");
        Off(GameBoot.Add<LocalEventController>());
        Off(GameBoot.Add<EnvironmentController>()).ResetNowWeather();
        Off(GameBoot.Add<EnemyList>()).formationGrid = new GameObject("EnemyGrid");
        Off(GameBoot.Add<HeroList>());
        Off(GameBoot.Add<TutorialController>());
        Off(GameBoot.Add<CursorManager>());
        Off(GameBoot.Add<HudController>()).tacticMenu = GameBoot.Child(new GameObject("Hud"), "TacticMenu", typeof(TweenPosition));
        var areaObj = new GameObject("AreaGameController");
        areaObj.SetActive(false);
        var area = Off(EngineLoop.AddSceneComponent<AreaGameController>(areaObj));
        area.backGroundNow[0] = area.backGroundNext[0] = new GameObject("BackGround");
        areaObj.SetActive(true);
        Off(GameBoot.Add<PlayerArmy>()).transform.parent = game.localMap.transform;
        fight.EnemyArmy = GameBoot.Add<NpcArmy>();
        fight.EnemyArmy.transform.parent = game.localMap.transform;
        fight.EnemyArmy.inited = true;
        fight.EnemyArmy.armyName = "Raiders";
        return fight;
    }

    /// <summary>A fighter made in code, on a copy of the hero prefab at the end of its army's line.</summary>
    internal static Hero Fighter(bool npc, float acc, float evade)
    {
        var h = new HeroData { name = npc ? "Raider" : "Scout", jobName = "突击兵", isNPC = npc, acc = acc, evade = evade,
            minDam = 20, maxDam = 20, def = 10, hp = 100, maxhp = 100, maxMorale = 100, critDam = 2, medRate = 1,
            totalAttri = new List<int> { 5, 5, 5, 5, 5 }, weapon = new ReWeaponData { weaponType = 1, maxDam = 20 } };
        GameObject go;
        if (npc)
        {
            var army = FightController.Instance.EnemyArmy;
            army.npcFormation.Add(h);
            go = NGUITools.AddChild(army.gameObject, RePrefabController.Instance.heroPrefab);
            go.GetComponent<Hero>().heroData = h;
            go.GetComponent<HeroFightController>().selfArmyObj = army.gameObject;
            go.GetComponent<HeroFightController>().selfFormation = army.npcFormation;
            army.heroSkeleton.Add(go.GetComponent<SkeletonAnimation>());
        }
        else
        {
            RePlayer.Instance.PlayerData.heros.Add(h);
            RePlayer.Instance.PlayerData.formation.Add(h);
            go = PlayerArmy.Instance.AddNewHeroSkeleton(RePlayer.Instance.PlayerData.formation.Count - 1);
        }
        var hero = go.GetComponent<Hero>();
        hero.heroSkeleton = go.GetComponent<SkeletonAnimation>(); // as Hero.Start takes it
        return hero;
    }

    /// <summary>A plain shot of the source's attack (2 rounds of 2 bullets) at the target, as a hero's turn sends it.</summary>
    static BulletController Shot(Hero source, Hero target)
    {
        var b = NGUITools.AddChild(ReGameController.Instance.localMap, RePrefabController.Instance.bulletPrefab).GetComponent<BulletController>();
        b.source = source;
        b.sourceTactic = null;
        b.sourceStateCache = (HeroData)source.heroData.Clone();
        b.targetNpc = target.heroData.isNPC;
        b.targetIDList = new List<int> { HeroFightController.GetTargetID(target) };
        b.bulletGenerateType = -1;
        b.bulletObjName = "无";
        b.targetSpeName = string.Empty;
        b.totalAttackTime = 2;
        b.bulletPerShoot = 2;
        return b;
    }

    static string LastText() => ReGameController.Instance.GameUI.transform.GetChild(ReGameController.Instance.GameUI.transform.childCount - 1).GetComponent<UILabel>().text;

    [Fact]
    public void HitBetweenTwoFightersRollsAccuracyBlockAndCrit()
    {
        var fight = Scene();
        var game = ReGameController.Instance;
        Hero scout = Fighter(false, 0.9f, 0.1f), raider = Fighter(true, 0.7f, 0.2f);
        fight.fightState = FightState.fightStarted;

        // Accuracy: the attacker's acc less the target's evade; an NPC at night loses 0.15, a pistol
        // fired from or at the last place is off its range twice (x0.75 each), rain takes 5%.
        Assert.Equal(0.7f, fight.GetFinalAcc(scout.heroData, 0, raider.heroData, 0, -1), 4);
        game.worldData.hour = 22;
        Assert.Equal((0.7f - 0.15f) * 0.75f * 0.75f - 0.1f, fight.GetFinalAcc(raider.heroData, 3, scout.heroData, 3, -1), 4);
        EnvironmentController.Instance.nowWeather = EnvironmentController.Instance.weathers[2];
        Assert.Equal(0.9f * 0.95f - 0.2f, fight.GetFinalAcc(scout.heroData, 0, raider.heroData, 0, -1), 4);
        EnvironmentController.Instance.ResetNowWeather();

        // Armour: def x ArmorX / (1 + def x ArmorX) of the damage is kept off.
        Assert.Equal(0.45f / 1.45f, game.GetDefMinusDam(10), 5);

        // Roll 0.25 <= 0.7 hits: 20 damage over 2 x 2 bullets, less the armour's share.
        Random.InitState(1);
        Shot(scout, raider).BulletArrive();
        Assert.Equal(100 - 5 * (1 - game.GetDefMinusDam(10)), raider.heroData.hp, 3);

        // Roll 0.73 misses, and within acc + evade it shows as an evade.
        raider.heroData.hp = 100;
        Random.InitState(0);
        Shot(scout, raider).BulletArrive();
        Assert.Equal(100, raider.heroData.hp);
        Assert.Equal(LTLocalization.GetText("闪避"), LastText());

        // A sure block triples the def before antiDef; a sure crit doubles the damage.
        raider.heroData.blockRate = 1;
        scout.heroData.critRate = 1;
        Random.InitState(1);
        Shot(scout, raider).BulletArrive();
        Assert.Equal(100 - 5 * (1 - game.GetDefMinusDam(30)) * 2, raider.heroData.hp, 3);

        // A charging target cannot be hit; a target already down takes nothing.
        raider.heroData.hp = 100;
        raider.chargeTime = 1;
        Random.InitState(1);
        Shot(scout, raider).BulletArrive();
        Assert.Equal(100, raider.heroData.hp);
        raider.chargeTime = 0;
        raider.heroData.hp = 0;
        Shot(scout, raider).BulletArrive();
        Assert.Equal(0, raider.heroData.hp);
    }

    [Fact]
    public void HeroTurnBuildsAttackPowerAndStrikesItsTarget()
    {
        var fight = Scene();
        Hero scout = Fighter(false, 1f, 0f), raider = Fighter(true, 1f, 0f);
        scout.heroData.weapon.weaponType = 0; // a melee weapon strikes at once
        scout.heroData.speed = 1;
        scout.heroData.autoStyle = AutoStyle.Capture;
        raider.transform.localPosition = new Vector3(1, 0, 0);
        scout.GetComponent<HeroFightController>().PrepareForFight();
        raider.GetComponent<HeroFightController>().PrepareForFight();
        fight.fightState = FightState.fightStarted;

        EngineLoop.Run(170); // 3.4 s: attack power 3.4 of 3.5
        Assert.Equal(100, raider.heroData.hp);
        Assert.Equal(3.4f, scout.heroData.attackPower, 2);
        // The capture stance gathers capture time, which raises the capture chance.
        Assert.Equal(3.4f, fight.totalCaptureTime, 2);
        Assert.Equal(0.05f + 3.4f * 0.004f, fight.CountCaptureRate(), 4);

        EngineLoop.Run(10);
        Assert.Equal(100 - 20 * (1 - ReGameController.Instance.GetDefMinusDam(10)), raider.heroData.hp, 3);
        Assert.True(scout.heroData.attackPower < 1);

        // At the end of the fight the turn stops.
        fight.EndFight();
        float hp = raider.heroData.hp;
        EngineLoop.Run(100);
        Assert.Equal(hp, raider.heroData.hp);
        Assert.Equal(0, scout.heroData.attackPower);
    }

    [Fact]
    public void WinAndLossWriteIntoTheForceAndTheWorld()
    {
        var fight = Scene();
        Hero scout = Fighter(false, 1f, 0f), medic = Fighter(false, 1f, 0f), raider = Fighter(true, 1f, 0f);
        var army = fight.EnemyArmy;
        army.heroNum = 1;
        army.sourceEvent.missionTarget.Add(new ReMissionData { missionType = MissionType.fight });
        fight.fightState = FightState.fightStarted;

        // Capture: 0.05 + 0.025 per boss level + 0.004 per second of capture time, to 0.35 + 0.05 per
        // level; never for military armies (negative type).
        army.bossLv = 1;
        fight.totalCaptureTime = 10;
        Assert.Equal(0.115f, fight.CountCaptureRate(), 4);
        fight.totalCaptureTime = 200;
        Assert.Equal(0.4f, fight.CountCaptureRate(), 4);
        Assert.Equal(0.4f, fight.CountMaxCaptureRate(), 4);
        army.armyTypeID = -5;
        Assert.Equal(0, fight.CountCaptureRate());
        Assert.Equal(0, fight.CountMaxCaptureRate());

        // A won ambush: kills counted, the fight mission done, its achievement, the fallen get up
        // with 1 hp, the fight is over and no survivor can be taken. Its trophies: experience of
        // twice the base (x1 for boss level 0) and, on seed 2's roll, supplies for the bag.
        var game = ReGameController.Instance;
        game.MostTopPanel = new GameObject("MostTopPanel");
        HudController.Instance.moneyNum = new GameObject("Money").AddComponent<UILabel>();
        HudController.Instance.supplyNum = new GameObject("Supply").AddComponent<UILabel>();
        HudController.Instance.oilNum = new GameObject("Oil").AddComponent<UILabel>();
        RePrefabController.Instance.getitemUIPrefab = Prefab("GetItemUI", typeof(UISprite), typeof(GetItemUI));
        GameBoot.Child(RePrefabController.Instance.getitemUIPrefab, "num", typeof(UILabel));
        scout.heroData.expRate = 1;
        scout.heroData.maxExp = 1000;
        army.bossLv = 0;
        medic.heroState = ArmyNormalState.dead;
        medic.heroData.hp = 0;
        Random.InitState(2);
        fight.PlayerWin();
        Assert.Equal(LocalEventController.Instance.GetBaseExpReward() * 2 * scout.heroData.GetDangerExpRate(), scout.heroData.exp, 3);
        Assert.True(RePlayer.Instance.PlayerData.tempSupply > 0);
        Assert.Equal(1, RePlayer.Instance.PlayerData.enemyKilled);
        Assert.True(army.sourceEvent.missionTarget[0].finished);
        Assert.Equal(1, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData16"));
        Assert.Equal(ArmyNormalState.idle, medic.heroState);
        Assert.Equal(1, medic.heroData.hp);
        Assert.Equal(FightState.notFighting, fight.fightState);
        Assert.Equal(ArmyNormalState.dead, army.armyState);
        Assert.False(army.isEnemy);

        // A band with no event of its own that must be captured leaves its survivor all the same.
        Fighter(true, 1f, 0f);
        army.armyTypeID = 0;
        army.mustCapture = true;
        army.speReward = true;
        fight.fightState = FightState.fightStarted;
        fight.PlayerWin();
        Assert.Single(army.npcFormation);

        // A band of two that must be captured leaves one survivor, stripped of gear, and its event
        // turns into the survivor's.
        Fighter(true, 1f, 0f);
        army.gameObject.AddComponent<EventPointData>().enemyLoseForceJumpEventID = -1;
        fight.fightState = FightState.fightStarted;
        fight.PlayerWin();
        Assert.Single(army.npcFormation);
        Assert.Null(army.npcFormation[0].weapon);
        Assert.Equal("Raiders" + LTLocalization.GetText("幸存者"), army.GetComponent<EventPointData>().nowEventData.eventName);

        // A loss: the enemy stands down and the sure menu offers only the end of the area.
        var sure = game.sureMenu = new GameObject("SureMenu");
        sure.AddComponent<TweenScale>();
        sure.AddComponent<ClickCallFunction>();
        GameBoot.Child(sure, "Text", typeof(UILabel));
        GameBoot.Child(sure, "Pic", typeof(UISprite));
        GameBoot.Child(sure, "AddInfoGrid");
        GameBoot.Child(sure, "ButtonGrid/Cancel");
        sure.transform.Find("ButtonGrid").gameObject.AddComponent<UIGrid>();
        fight.fightState = FightState.fightStarted;
        fight.PlayerLose();
        Assert.Equal(ArmyNormalState.idle, army.armyState);
        Assert.Equal("WorldEnd", sure.GetComponent<ClickCallFunction>().fucName);
        Assert.False(sure.transform.Find("ButtonGrid/Cancel").gameObject.activeSelf);
        Assert.Contains("Raiders", sure.transform.Find("Text").GetComponent<UILabel>().text);
    }
}
