/*
 * Builds the main scene's camp just far enough for the building code, then tests building
 * upgrades. CampScene.Make boots the game, adds the controllers (switching off several), and makes
 * the named objects and prefabs the code looks up, which Prefab and Ui build from path:component
 * specs. MakeBuildings reads CampScene.Game and RePrefabController.Instance, so it needs Make
 * first. Each test presses buttons, moves the clock with ChangeHour and runs a frame so that
 * finished upgrades apply.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The camp of the main scene for the camp jobs' tests: the game's controllers made as the scene makes
/// them, and plain objects (named as the code finds them) where the code reaches into the scene's UI.
/// </summary>
public static class CampScene
{
    /// <summary>
    /// These are replaced on each Make, so a test reads the scene it just built.
    /// </summary>
    public static ReGameController Game;
    public static RePlayer Player;
    /// <summary>
    /// This is the inactive holder for every prefab, made on first use.
    /// </summary>
    static GameObject prefabs;

    public static void Make()
    {
        GameBoot.Boot();
        Game = GameBoot.Add<ReGameController>();
        Game.enabled = false; // its Start builds the world map from the scene
        Game.campObj = new GameObject("Camp");
        Game.campButtonUI = new GameObject("CampButtonUI");
        Game.MostTopPanel = new GameObject("MostTopPanel");
        Game.localMap = Off(new GameObject("LocalMap"));
        Game.sureMenu = Off(new GameObject("SureMenu"));
        Player = GameBoot.Add<RePlayer>();
        Player.enabled = false; // its Update is the debug keys and the supply/night buffs
        Player.speShowPanel = Off(new GameObject("SpeShowPanel"));
        GameBoot.AddPopInfo();
        var pre = GameBoot.Add<RePrefabController>();
        pre.simpleTextPrefab = Prefab("SimpleText", ":UILabel,AdjustPos,DestroyAfterTimeOld,TweenScale,TweenAlpha");
        pre.getitemUIPrefab = Prefab("GetItemUI", ":UISprite,GetItemUI", "num:UILabel");
        pre.faceAtlas = new GameObject("FaceAtlas").AddComponent<UIAtlas>();
        pre.smokePuffPrefab = Prefab("SmokePuff", ":EllipsoidParticleEmitter");
        GameBoot.Add<FightController>().enabled = false; // no fight in the camp
        var hud = GameBoot.Add<HudController>();
        hud.enabled = false;
        // All seven resource counters share one label, so every count the HUD writes lands in the
        // same place.
        hud.moneyNum = hud.supplyNum = hud.oilNum = hud.stoneNum = hud.woodNum = hud.metalNum = hud.elecNum = new GameObject("Num").AddComponent<UILabel>();
        GameBoot.Add<QuickDetail>().enabled = false;
        QuickDetail.Instance.heroList = new GameObject("HeroList");
        var meds = GameBoot.Add<MedList>();
        Ui(meds.gameObject, ":UIScrollView");
        meds.grid = Off(Ui(new GameObject("MedGrid"), ":UIGrid"));
        meds.medIconPrefab = Prefab("MedIcon", ":MedIcon", "Num:UILabel");
        GameBoot.Add<NewspaperController>().newspaperUI = Off(new GameObject("NewspaperUI"));
        var plot = GameBoot.Add<PlotController>();
        plot.enabled = false; // plays plots from the queue
        plot.plotUI = Off(new GameObject("PlotUI"));
        new GameObject("UICamera").AddComponent<Camera>().gameObject.AddComponent<UICamera>();
        var tutorial = GameBoot.Add<TutorialController>();
        // Each main lesson is marked finished under keys like 0TutorialFinished, holding the
        // string "1".
        for (int i = 0; i < tutorial.mainTutorial.Count; i++)
        {
            ReGameDataController.playerPrefData.playerPrefData.SetKey(i + "TutorialFinished", "1"); // a player past the lessons
        }
    }

    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>An object kept out of the scene (under an inactive holder) for the code to copy.</summary>
    public static GameObject Prefab(string name, params string[] specs)
    {
        // If an earlier holder was destroyed, Unity's == null is true for it and a new one is
        // made.
        if (prefabs == null) prefabs = Off(new GameObject("Prefabs"));
        var go = new GameObject(name);
        // Under an inactive parent the object is inactive in the hierarchy, so its scripts do not
        // run. Its own active flag stays on, so copies made under active parents run.
        go.transform.parent = prefabs.transform;
        return Ui(go, specs);
    }

    /// <summary>Children by path ("A/B") under root, with the components named after ':' ("" is root itself).</summary>
    public static GameObject Ui(GameObject root, params string[] specs)
    {
        foreach (string spec in specs)
        {
            // A spec is path:Types. "Num:UILabel" makes child Num with a UILabel, ":UIGrid" adds
            // to the root itself, and "LvStars/0" with no colon only makes the child.
            string[] parts = spec.Split(':');
            GameObject go = parts[0] == string.Empty ? root : GameBoot.Child(root, parts[0]);
            foreach (string type in parts.Length > 1 ? parts[1].Split(',') : new string[0])
            {
                // A name is looked up first in the game's assembly, then as UnityEngine.<name> in
                // the assembly holding GameObject.
                go.AddComponent(typeof(ReGameController).Assembly.GetType(type) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + type));
            }
        }
        return root;
    }
}

public class CampBuildingTests
{
    internal static BuildingController[] MakeBuildings()
    {
        var pre = RePrefabController.Instance;
        // This is the shared building panel. Its cost labels under Resource are named by number,
        // and the headquarters test reads Resource/10.
        pre.commonBuildingUI = CampScene.Prefab("CommonBuildingUI", "UpgradeButton:BuildingUpgradeButton,SimpleDetailText,UIButton", "UpgradeButton/UpgradeBack:SimpleDetailText",
            "UpgradeButton/Hammer:TweenRotation", "Icon:UISprite", "Name:UILabel", "Lv:UILabel", "UpgradeHQ:UILabel", "Resource:UIGrid", "Resource/10:UILabel", "Resource/11:UILabel", "Resource/12:UILabel", "Resource/13:UILabel");
        pre.campBuildingButtonPrefab = CampScene.Prefab("CampBuildingButton", ":UISprite,UIButton,CampBuildingButton", "name:UILabel", "LvStars:UIGrid",
            "LvStars/0", "LvStars/1", "LvStars/2", "LvStars/3", "LvStars/4", "LvStarsUpgrade/0", "LvStarsUpgrade/1", "LvStarsUpgrade/2", "LvStarsUpgrade/3", "LvStarsUpgrade/4",
            "AddInfo:UILabel", "AddInfo/finished", "FoodIconBack:SimpleDetailText", "FoodIconBack/BackSprite", "FoodIconBack/FoodIcon", "new", "UpgradeTime:UILabel");
        // The array index equals buildingID, so b[i] lines up with campBuildingLv[i] and
        // campBuildingUpgradeLeftTime[i] in the asserts.
        var buildings = new BuildingController[9];
        for (int i = 0; i < 9; i++)
        {
            var go = new GameObject("Building" + i);
            go.transform.parent = CampScene.Game.campObj.transform;
            buildings[i] = go.AddComponent<BuildingController>();
            buildings[i].buildingID = i;
            buildings[i].buildingUI = CampScene.Off(CampScene.Ui(new GameObject("BuildingUI" + i), ":TweenAlpha,TweenScale,TweenPosition"));
            buildings[i].buildingUI.transform.parent = go.transform;
        }
        // Only building 7 gets its panel here. The headquarters test reads b[0]'s panel only after
        // pressing its button, and the press creates it.
        buildings[7].buildingCommonUI = NGUITools.AddChild(buildings[7].buildingUI, pre.commonBuildingUI); // the store's panel is in the scene
        CampScene.Game.campBuildingController = buildings;
        // One frame lets the new components run once before the tests call them.
        EngineLoop.Frame();
        return buildings;
    }

    [Fact]
    public void HeadquartersUpgradeTakesItsCostAndTwelveHoursThenOpensATacticSlot()
    {
        CampScene.Make();
        var b = MakeBuildings();
        var world = CampScene.Game.worldData;
        var player = CampScene.Player.PlayerData;
        player.stone = 5;
        player.wood = 5;
        // Five stone pays for the headquarters' first level, and the five wood is spent later on
        // building 1.
        Assert.True(b[0].BuildingCanUpgrade());
        Assert.False(b[1].BuildingCanUpgrade()); // no building passes the headquarters
        b[0].BuildingButtonPressed();
        EngineLoop.Frame();
        var panel = b[0].buildingCommonUI.transform;
        Assert.Equal("x5", panel.Find("Resource/10").GetComponent<UILabel>().text);
        Assert.True(panel.Find("UpgradeButton").GetComponent<UIButton>().isEnabled);

        // NGUI buttons react to an OnClick message. This one takes the stone and starts a 12-hour
        // timer.
        panel.Find("UpgradeButton").gameObject.SendMessage("OnClick");
        Assert.Equal(0, player.stone);
        Assert.Equal(12, world.campBuildingUpgradeLeftTime[0]);
        Assert.False(b[0].BuildingCanUpgrade());

        // 11 of the 12 hours leave the level at 0, and the next hour finishes it.
        CampScene.Game.ChangeHour(11);
        EngineLoop.Frame();
        Assert.Equal(0, world.campBuildingLv[0]);
        CampScene.Game.ChangeHour(1);
        EngineLoop.Frame();
        Assert.Equal(1, world.campBuildingLv[0]);
        Assert.Equal(0, world.campBuildingUpgradeLeftTime[0]);
        // After level 1 the player has one tactic slot, a simple-mission cap of 4 and AchData6 at
        // 1.
        Assert.Equal(1, player.maxTacticCount);
        Assert.Equal(4, world.maxSimpleMissionCount);
        Assert.Equal(1, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData6"));

        // With the headquarters at level 1, building 1 may now reach level 1, and its click spends
        // the wood.
        Assert.True(b[1].BuildingCanUpgrade());
        b[1].UpgradeBuildingButtonClicked();
        Assert.Equal(0, player.wood);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void TrialCapRefusesAnUpgradePastTheFirstLevel()
    {
        CampScene.Make();
        var b = MakeBuildings();
        var world = CampScene.Game.worldData;
        var player = CampScene.Player.PlayerData;
        world.campBuildingLv[0] = 1;
        player.stone = 10;
        Assert.True(b[0].BuildingCanUpgrade()); // level 1 costs twice the base

        // The check passes, yet the click does nothing: the 10 stone stay, no timer starts, and a
        // full day later the level is still 1.
        b[0].UpgradeBuildingButtonClicked();
        Assert.Equal(10, player.stone);
        Assert.Equal(0, world.campBuildingUpgradeLeftTime[0]);
        CampScene.Game.ChangeHour(24);
        EngineLoop.Frame();
        Assert.Equal(1, world.campBuildingLv[0]);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void EachBuildingsFirstLevelGivesItsEffect()
    {
        CampScene.Make();
        var b = MakeBuildings();
        var game = CampScene.Game;
        var player = CampScene.Player.PlayerData;
        player.stone = player.wood = player.metal = player.elec = 100;
        // The headquarters goes first, since no other building may pass its level, and 12 hours
        // finish it.
        b[0].UpgradeBuildingButtonClicked();
        game.ChangeHour(12);
        EngineLoop.Frame();
        int heroes = player.maxMemberNum;
        for (int i = 2; i < 9; i++)
        {
            // Buildings 2 to 8 are unlocked here, though building 1 was upgradable without this in
            // the first test.
            game.UnlockBuilding(i);
        }
        Assert.Equal(heroes + 1, player.maxMemberNum); // the hospital brings a place for a hero
        for (int i = 1; i < 9; i++)
        {
            b[i].UpgradeBuildingButtonClicked();
        }
        // Only the total is pinned: the eight first levels cost 45 across the four materials, so
        // 400 - 45 = 355 remain.
        Assert.Equal(400 - 45, player.stone + player.wood + player.metal + player.elec);
        // One 12-hour step finishes all eight, so none of their first levels takes longer than
        // that.
        game.ChangeHour(12);
        EngineLoop.Frame();

        Assert.All(game.worldData.campBuildingLv, lv => Assert.Equal(1, lv));
        Assert.Equal(0.05f, player.forgeSuccessRate, 4);
        Assert.Equal(1, player.maxMedCureHeroCount);
        Assert.Equal(1, player.carData.carTypeID);
        // The car becomes type 1, with part 0 at GlobalData's base hp and its total hp full.
        Assert.Equal(GlobalData.CarPartBaseHp[0], player.carData.carPartHp[0]);
        Assert.Equal(player.carData.totalHp, player.carData.totalHpNow);
        Assert.Equal(2, player.carWeaponPosUnlockNum);
        Assert.Equal(1.05f, player.spyRate, 4);
        Assert.Equal(1.05f, player.scanRate, 4);
        Assert.Equal(1, player.maxDiplomacyMissionNum); // the library adds missions at levels 2 and 4
        Assert.Equal(13, player.maxItemNum);
        Assert.Equal(1, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData7"));
        Assert.Empty(GameBoot.Errors);
    }
}
