/*
 * Tests the truck's data model and its garage screen. The first test builds a level-1 truck, swaps
 * its engine, fits a weapon and crew, damages a part and then opens the garage's part list to
 * check the drawn icons. The second checks what repairs cost in supply and what turbo part
 * upgrades cost in money. Every step acts on the one CarData the player holds, so later asserts
 * depend on the hp and speed that earlier steps leave behind.
 */
using UnityEngine;
using Xunit;

public class CarTests
{
    [Fact]
    public void TheCarFitsPartsWeaponsAndCrewAndKeepsItsHpAndSpeed()
    {
        RePlayer player = ForceDataTests.Camp();
        ReGameController game = ReGameController.Instance;
        ReGameController.Instance.worldData.gameDifficulty = 1;
        CarData car = game.CarGenerator(0, 1);                 // the truck at level 1: each part 2 steps
        player.PlayerData.carData = car;
        Assert.Equal(200f, car.carPartHp[0], 3);
        // Each of the four slots holds twice its base hp (100, 60, 50, 40), and the total counts
        // 0.6 of their sum: 0.6 × 500 = 300.
        Assert.Equal(0.6f * 2 * (100 + 60 + 50 + 40), car.totalHp, 3);
        Assert.Equal(car.totalHp, car.totalHpNow);
        float speed = car.speed;

        CarPartData template = ReGameDataController.Instance.reCarPartDataBase[2];   // the engine, 25 hp
        CarPartData engine = game.CarPartGenerator(2, 1);       // hp doubled, speed 1.5 times
        car.EquipCarPart(engine);
        Assert.Same(engine, car.carParts[engine.type]);
        // The engine's 50 hp stacks onto the slot's own 100, giving 150 in carPartHp. The current
        // hp stays at the old 100, which is 50 short.
        float engineHp = car.carPartHp[engine.type];
        Assert.True(template.speed > 0f);
        Assert.Equal(speed + 1.5f * template.speed, car.speed, 4);
        Assert.Equal(car.carPartHpNow[engine.type] + 50f, engineHp, 3);  // the new hp is not filled
        // 0.6 × (500 + 50) = 330, counting the engine's added 50.
        Assert.Equal(0.6f * (500 + 50), car.totalHp, 3);
        CarPartData other = game.CarPartGenerator(2, 0);
        car.EquipCarPart(other);
        Assert.Equal(speed + template.speed, car.speed, 4);     // the old part's stats are taken off
        // Swapping in the level-0 engine takes the old 50 off and puts 25 on, leaving 125 in the
        // slot.
        Assert.Equal(engineHp - 25f, car.carPartHp[engine.type], 3);

        CarWeaponData gun = game.CarWeaponGenerator(0, 0);
        car.EquipCarWeapon(gun, 2);
        // Weapons go into fixed slots by index, three of them here, and the count includes only
        // filled slots.
        Assert.Equal(new[] { null, null, gun }, car.carWeapons);
        Assert.Equal(1, car.CountCarWeaponNum());
        car.UnEquipCarWeapon(gun);
        Assert.Equal(0, car.CountCarWeaponNum());

        HeroData driver = game.HeroGenerator(2, false, 0f);
        player.GetHero(driver);
        car.EquipCarHero(driver, 1);
        Assert.Same(driver, car.carHeros[1]);
        Assert.Equal(1, car.CountCarHeroNum());
        car.EquipCarHero(driver, 0);                            // a seated hero gets off
        Assert.Equal(0, car.CountCarHeroNum());
        car.EquipCarHero(driver, 0);
        driver.locked = true;
        player.CountAllArmyInfo();                              // a busy hero leaves the seat
        Assert.Null(car.carHeros[0]);

        // Damage can only take what a part has; the wheels' state slows the car.
        float total = car.totalHpNow;
        // The slot's current hp was still 100, since the engine's extra was never filled in.
        // Clamping at zero therefore takes exactly 100 off totalHpNow, not 0.6 of it.
        car.ChangeCarPartHp(-1000f, 2);
        Assert.Equal(0f, car.carPartHpNow[2]);
        Assert.Equal(total - 100f, car.totalHpNow, 3);
        // At 0 of 125 hp the speed factor is 0.25.
        Assert.Equal(0.25f, car.GetPartHpSpeedChange());
        car.ChangeCarPartHp(70f, 2);                            // 70 of 125: two quarters short
        Assert.Equal(0.75f, car.GetPartHpSpeedChange());

        // The garage's part list for the empty body slot: an icon for each body recipe held, drawn.
        Assert.Null(car.carParts[0]);
        // Two body recipes are held, so the grid below gets two icons.
        player.PlayerData.GetCarPartRecipe("0:0", false, false);
        player.PlayerData.GetCarPartRecipe("0:1", false, false);
        var screen = GameBoot.Off(GameBoot.Add<CarUIController>()); // its Update draws the whole screen
        screen.partPanel = new GameObject("PartPanel");
        GameBoot.Child(screen.partPanel, "MaskPanel/Black", typeof(TweenAlpha));
        GameBoot.Child(screen.partPanel, "BuildList", typeof(TweenAlpha));
        GameBoot.Child(screen.partPanel, "BuildList/QuestionMark", typeof(UISprite));
        var grid = GameBoot.Child(screen.partPanel, "BuildList/BuildList/Grid", typeof(UIGrid));
        grid.transform.parent.gameObject.AddComponent<UIScrollView>();
        var prefab = GameBoot.Child(GameBoot.Hidden("Prefabs"), "CarPartIcon", typeof(UISprite), typeof(BoxCollider), typeof(CarPartIcon));
        GameBoot.Child(prefab, "Icon", typeof(UISprite));
        GameBoot.Child(prefab, "UpgradeCost", typeof(UILabel));
        RePrefabController.Instance.carPartIconPrefab = prefab;
        screen.CarPartButtonClicked(GameBoot.Child(screen.partPanel, "CarPart0", typeof(UISprite)));
        EngineLoop.Frame();
        Assert.Equal(2, grid.transform.childCount);
        var body = grid.transform.GetChild(1).GetComponent<CarPartIcon>();
        Assert.Equal(body.carPartData.name, body.transform.Find("Icon").GetComponent<UISprite>().spriteName);
        // The icon's colour comes from the rare table at the part's level plus one.
        Assert.Equal(game.rareData[body.carPartData.lv + 1].rareColor, body.GetComponent<UISprite>().color);
        Assert.Equal(body.carPartData.costMoney.ToString(), body.transform.Find("UpgradeCost").GetComponent<UILabel>().text);
        Assert.DoesNotContain(GameBoot.Errors, e => e.Contains("CarPartIcon")); // the camp's other controllers have no scene here
    }

    [Fact]
    public void RepairCostsSupplyByTheMissingHpAndTurboUpgradesCostMoneyUpToTheGaragesCap()
    {
        RePlayer player = ForceDataTests.Camp();
        ReGameController game = ReGameController.Instance;
        var screen = GameBoot.Add<CarUIController>();
        CarData car = player.PlayerData.carData;
        // Part 1 is set to 60 of 100 hp, so 40 is missing. The total is reset before totalHpNow is
        // forced to 20.
        car.carPartHp[1] = 100f;
        car.carPartHpNow[1] = 60f;
        car.ResetTotalHp();
        car.totalHpNow = 20f;

        var fix = new GameObject("CarPartHp1");
        // 40 missing hp for 10 supply means one supply repairs 4 hp.
        Assert.Equal(10f, screen.GetRecoverCostSupply(1));
        player.PlayerData.supply = 6f;
        screen.FixCarPartButtonClicked(fix);                    // short of supply: what there is
        Assert.Equal(0f, player.PlayerData.supply);
        // 6 supply buys 24 hp, so 60 + 24 = 84, and totalHpNow goes from 20 to 44 by the same raw
        // amount.
        Assert.Equal(84f, car.carPartHpNow[1], 3);
        Assert.Equal(44f, car.totalHpNow, 3);
        car.carPartHpNow[1] = 98f;
        player.PlayerData.supply = 5f;
        screen.FixCarPartButtonClicked(fix);                    // half a supply costs one
        Assert.Equal(4f, player.PlayerData.supply);
        // The 2 missing hp need 0.5 supply, which is rounded up to 1.
        Assert.Equal(100f, car.carPartHpNow[1], 3);

        // The upgrade button's parent is named "2", and the asserts show that this name picks
        // which turbo part levels up.
        var row = new GameObject("2");
        var upgrade = new GameObject("UpgradeButton");
        upgrade.transform.parent = row.transform;
        player.PlayerData.money = 12f;
        screen.UpgradeButtonClicked(upgrade);                   // no garage: no upgrade
        Assert.Equal(0, game.worldData.carSkillData.partLv[2]);
        Assert.Equal(12f, player.PlayerData.money);

        // With the garage at level 0, upgrades are allowed.
        game.worldData.campBuildingLv[3] = 0;
        Input.SetKey(KeyCode.LeftShift, true);                  // up to five at once
        screen.UpgradeButtonClicked(upgrade);
        Assert.Equal(2, game.worldData.carSkillData.partLv[2]); // 5 and 6; 7 is more than is left
        // 12 less 5 and 6 leaves 1.
        Assert.Equal(1f, player.PlayerData.money);
        Assert.Equal(-0.04f, player.PlayerData.turboOilCostAddRate, 4);
        // Level 2 is reached, so the next price is 5 + 2 = 7, the same five-plus-level rule the
        // plane uses.
        Assert.Equal(7, screen.GetUpgradeSkillCost(2));
    }
}
