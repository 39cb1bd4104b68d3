/*
 * Runs the mission system on a small hand-built camp. World builds a ReGameController with the
 * player, prefabs, reward panel and a MissionController, adds one LocalPoint and map icon per
 * tuple, and puts the player on point 0. CampFrame adds what the camp's LateUpdate reads, so a
 * test can run one camp frame by message. The tests grant, finish, fail and give up main,
 * diplomacy, branch and simple missions, and check the chosen target points against danger and
 * distance, the favour, legacy points and resources paid, and how free slots are refilled.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    /// <summary>A camp with points at (x, y, danger); point 0 is the start, point 1 the far end.</summary>
    internal static ReGameController World(params (float x, float y, int danger)[] points)
    {
        GameBoot.Boot();
        var game = GameBoot.Add<ReGameController>();
        game.campObj = new GameObject("Camp");
        game.localMap = new GameObject("LocalMap");
        game.localMap.SetActive(false);
        game.nowLocalPoint = new GameObject("NowLocalPoint");
        GameBoot.Child(game.nowLocalPoint, "Lock");
        var player = GameBoot.Add<RePlayer>();
        SpeShowPanel(player);
        GameBoot.Add<FightController>();
        GameBoot.Add<CampPlayerArmy>();
        GameBoot.AddPopInfo();
        var prefabs = GameBoot.Add<RePrefabController>();
        prefabs.faceAtlas = new GameObject("FaceAtlas").AddComponent<UIAtlas>();
        prefabs.heroIconPrefab = new GameObject("HeroIcon");
        prefabs.heroIconPrefab.AddComponent<HeroIcon>();
        prefabs.speBonus = new GameObject("SpeBonus");
        prefabs.speBonus.SetActive(false);
        prefabs.missionPrefab = new GameObject("MissionIcon");
        prefabs.missionPrefab.AddComponent<MissionIcon>();
        prefabs.missionPrefab.SetActive(false);       // prefabs: copied, not run
        prefabs.heroIconPrefab.SetActive(false);
        game.gameObject.tag = "GameController"; // the game scene's controllers share one object
        // Added onto the tagged controller object through the engine loop rather than
        // GameBoot.Add. The tests reach it afterwards as MissionController.Instance, and
        // SendMessage on that object reaches it together with the game controller.
        var missions = EngineLoop.AddSceneComponent<MissionController>(game.gameObject);
        // The table gets one child per listed mission: after the first main mission is granted,
        // the test expects childCount 1.
        missions.missionTable = new GameObject("MissionTable");
        missions.missionTable.AddComponent<UITable>();
        missions.missionLog = new GameObject("MissionLog");
        missions.missionLog.AddComponent<TweenScale>();
        missions.missionLog.AddComponent<TweenPosition>();
        for (int i = 0; i < points.Length; i++)
        {
            // pointId equals the list index, so worldData.localPoints[i] and localPointsFull[i]
            // describe the same point. For example, SmallWorld's (800, 0, 9) becomes point 1 at x
            // 800 with danger 9.
            var p = new LocalPoint { pointId = i, x = points[i].x, y = points[i].y, dangerLv = points[i].danger, buildingType = -1, speLocalEventID = -1, localPointSpeAdd = new LocalPointSpeAddData() };
            game.worldData.localPoints.Add(p);
            // Each point's map icon comes from PointIcon, so the map has a HaveMission mark to
            // switch on when a mission targets that point.
            game.localPointsFull.Add(new LocalPointFull { localPoint = p, icon = PointIcon("Point" + i) });
        }
        // The player's point and the last point both start at point 0, so distances in the tests
        // are measured from x 0.
        game.worldData.playerPoint = game.worldData.lastPoint = game.worldData.localPoints[0];
        return game;
    }

    /// <summary>A point's icon on the world map, with the marks that the map shows on it.</summary>
    internal static GameObject PointIcon(string name)
    {
        var icon = new GameObject(name);
        icon.AddComponent<UISprite>();
        // This mark is the one the main-mission test expects active on point 0 once the first main
        // mission targets it.
        GameBoot.Child(icon, "HaveMission", typeof(UISprite), typeof(SimpleDetailText));
        GameBoot.Child(icon, "DecorationBack", typeof(UISprite));
        GameBoot.Child(icon, "Target", typeof(UISprite));
        GameBoot.Child(icon, "LittleHand");
        GameBoot.Child(icon, "Lock");
        return icon;
    }

    /// <summary>The reward panel with the parts that the get-item, area-end and mission-end views fill in.</summary>
    internal static void SpeShowPanel(RePlayer player)
    {
        // The panel starts inactive. The tests read MissionObj/LegacyPoint,
        // MissionObj/FavorObj/LevelUp and MissionObj/MissionBag from it after a mission is closed.
        var p = player.speShowPanel = new GameObject("SpeShowPanel");
        p.AddComponent<TweenScale>();
        p.SetActive(false);
        GameBoot.Child(p, "GetItem", typeof(UISprite));
        GameBoot.Child(p, "GetItem/Title", typeof(UILabel));
        GameBoot.Child(p, "GetItem/SureButton", typeof(UISprite), typeof(TweenScale));
        GameBoot.Child(p, "GetItem/Icon", typeof(TweenScale), typeof(TweenRotation), typeof(UITable));
        GameBoot.Child(p, "PicAndText");
        // Child returns the deepest object it makes, here MedTable. Its parent, MedView, is the
        // object that gets the UIScrollView, so the view scrolls over its table. The next line
        // does the same for EquipView.
        GameBoot.Child(p, "FinishSearchObj/MedView/MedTable", typeof(UITable)).transform.parent.gameObject.AddComponent<UIScrollView>();
        GameBoot.Child(p, "FinishSearchObj/EquipView/EquipTable", typeof(UITable)).transform.parent.gameObject.AddComponent<UIScrollView>();
        foreach (var label in new[] { "Title", "SubTitle", "FinishReward", "ResistStrength", "LegacyPoint" })
            GameBoot.Child(p, "FinishSearchObj/" + label, typeof(UILabel), typeof(TweenScale));
        // Seven resource labels, each with a TweenText.
        foreach (var stock in new[] { "Money", "Supply", "Oil", "Stone", "Wood", "Metal", "Elec" })
            GameBoot.Child(p, "FinishSearchObj/" + stock, typeof(UILabel), typeof(TweenText));
        GameBoot.Child(p, "FinishSearchObj/Title/TitleBack", typeof(UISprite));
        GameBoot.Child(p, "FinishSearchObj/FailBack");
        GameBoot.Child(p, "FinishSearchObj/House", typeof(UISprite), typeof(SimpleDetailText));
        GameBoot.Child(p, "FinishSearchObj/GovArmySprite/GovArmyText", typeof(UILabel));
        GameBoot.Child(p, "FinishSearchObj/SureButton", typeof(TweenScale));
        // Six disable-icon slots, DisableIcon0 to DisableIcon5, under one grid.
        for (int i = 0; i < 6; i++)
            GameBoot.Child(p, "FinishSearchObj/DisableIconGrid/DisableIcon" + i, typeof(UISprite), typeof(SimpleDetailText), typeof(TweenScale));
        foreach (var label in new[] { "Title", "MissionName", "MissionEndDescribe", "FavorObj/FavorLv", "FavorObj/FavorExp" })
            GameBoot.Child(p, "MissionObj/" + label, typeof(UILabel));
        GameBoot.Child(p, "MissionObj/FavorObj/LevelUp");
        GameBoot.Child(p, "MissionObj/FavorObj/FavorBar");
        // The bag is a UIButton. After the bag is clicked once, the diplomacy test expects this
        // button to be disabled.
        GameBoot.Child(p, "MissionObj/MissionBag", typeof(UIButton), typeof(TweenPosition), typeof(MissionBag));
        GameBoot.Child(p, "MissionObj/SureButton", typeof(TweenScale));
        GameBoot.Child(p, "MissionObj/LegacyPoint", typeof(UILabel), typeof(TweenScale));
    }

    /// <summary>What the camp's LateUpdate reads besides the world: the screens it checks are closed, the
    /// map's buttons and the player's icon, the weather and the day's colours.</summary>
    static void CampFrame(ReGameController game)
    {
        // These controllers are added disabled, so their own updates do not run while the camp
        // frame reads their fields and hidden panels.
        var news = GameBoot.Add<NewspaperController>();
        news.enabled = false;
        news.newspaperUI = GameBoot.Hidden("NewspaperUI");
        news.campeventUI = GameBoot.Hidden("CampEventUI");
        GameBoot.Add<TutorialController>().enabled = false;
        var events = GameBoot.Add<LocalEventController>();
        events.enabled = false;
        events.stuffUI = GameBoot.Hidden("StuffUI");
        GameBoot.Add<MapController>().enabled = false;
        GameBoot.Add<EnvironmentController>().enabled = false;
        game.playerIcon = new GameObject("PlayerIcon");
        game.mainMapPanel = GameBoot.Hidden("MainMapPanel"); // the camp is shown
        game.mainMapPanel.AddComponent<UIPanel>().alpha = 0f;
        game.campFire = new GameObject("CampFire");
        game.mistObj = new[] { new GameObject("Mist0", typeof(SpriteRenderer)), new GameObject("Mist1", typeof(SpriteRenderer)) };
        // The area controller is added on a hidden object and disabled. Its background arrays are
        // filled before the object is activated on the line after the loop.
        var area = EngineLoop.AddSceneComponent<AreaGameController>(GameBoot.Hidden("AreaGameController"));
        area.enabled = false;
        for (int i = 0; i < 3; i++)
        {
            // The game and area controllers are given the same three current and three next
            // background objects, not separate copies.
            game.backGroundNow[i] = area.backGroundNow[i] = new GameObject("BackGroundNow" + i, typeof(SpriteRenderer));
            game.backGroundNext[i] = area.backGroundNext[i] = new GameObject("BackGroundNext" + i, typeof(SpriteRenderer));
        }
        area.gameObject.SetActive(true);
        AreaPlanTests.Awoken<SkyController>().gameObject.AddComponent<SpriteRenderer>();
        // Child returns LittleHand, so going up to its parent makes mapButton the MapButton object
        // itself.
        game.mapButton = GameBoot.Child(new GameObject("MapButton", typeof(UISprite)), "LittleHand").transform.parent.gameObject;
        game.localMapButton = new GameObject("LocalMapButton", typeof(UIButton));
        foreach (var part in new[] { "LittleHand", "Glow", "Label" }) GameBoot.Child(game.localMapButton, part, typeof(UILabel));
        GameBoot.Child(game.nowLocalPoint, "TargetPlayerIcon", typeof(TweenScale));
        GameBoot.Child(game.playerIcon, "TurboHighLight", typeof(UISprite));
        // The turbo and scan skill buttons each get a LastTime sprite and a CdCover sprite with a
        // detail text.
        foreach (var skill in new[] { "TurboButton", "ScanButton" })
        {
            GameBoot.Child(game.nowLocalPoint, skill, typeof(TweenScale));
            GameBoot.Child(game.nowLocalPoint, skill + "/LastTime", typeof(UISprite));
            GameBoot.Child(game.nowLocalPoint, skill + "/CdCover", typeof(UISprite), typeof(SimpleDetailText));
        }
        RePlayer.Instance.heroDetails = new GameObject("HeroDetails", typeof(UISprite));
        game.traderButton = new GameObject("TraderButton");
        game.caravanSkeleton = new GameObject("Caravan");
    }

    /// <summary>
    /// Point 0 at x 0 is the start and point 1 at x 800 is the far end, so a quarter of the map is
    /// 200 and three quarters is 600. Points 2 to 6 are placed so that the target rules in the
    /// tests pick out known points.
    /// </summary>
    static ReGameController SmallWorld() =>
        World((0, 0, 1), (800, 0, 9), (190, 0, 3), (210, 0, 2), (250, 0, 3), (400, 0, 5), (650, 0, 9));

    [Fact]
    public void MainMissionsAreGrantedWithTargetsAndFinishedWithRewards()
    {
        var game = SmallWorld();
        var missions = MissionController.Instance;
        // Day 2, hour 5: the first main mission's StartHour is expected to be 2 x 24 + 5 = 53.
        game.worldData.day = 2;
        game.worldData.hour = 5;

        // The first main mission targets the player's own point, adds one row to the mission table
        // and lights that point's HaveMission mark.
        missions.GetMainMission1();
        var first = missions.mainMissions[0];
        Assert.True(game.HaveMission("广场先遣队"));
        Assert.Same(game.worldData.localPoints[0], first.targetPoint);
        Assert.Equal(53f, first.StartHour);
        Assert.Equal(1, missions.missionTable.transform.childCount);
        Assert.True(game.localPointsFull[0].icon.transform.Find("HaveMission").gameObject.activeSelf);

        // Finishing marks the mission finished, adds the first special NPC to the squad and adds a
        // newspaper timeline entry. It stays listed until FinishMission closes it.
        missions.FinishMainMission1();
        Assert.True(first.finished);
        Assert.Contains(RePlayer.Instance.PlayerData.heros, h => h.name == game.reSpeNpcData[0].name);
        Assert.Contains(game.worldData.newspaperEventTimeLine, n => n.title == "通缉犯哈里西流窜作案");

        // The finished mission is then closed (the game does so each frame): dropped, legacy points paid.
        game.worldData.gameDifficulty = 1;
        game.FinishMission(first);
        Assert.False(game.HaveMission("广场先遣队"));
        Assert.Equal(2f, game.worldData.LegacyPoint);
        Assert.Equal("2", RePlayer.Instance.speShowPanel.transform.Find("MissionObj/LegacyPoint").GetComponent<UILabel>().text);

        // Back in camp, the story's next plot is queued and, played to its end, grants main mission 2:
        // danger 3 at a quarter of the map (200) +-100 from the start, nearest the player.
        RePlayer.Instance.speShowPanel.SetActive(false);
        PlotController plot = PlotTests.MakePlot();
        CampFrame(game);
        game.worldData.hour = 12;
        game.worldData.govArmyCanMove = false; // the armies moved this week
        game.worldData.campBuildingLv[3] = 0;       // built already: its unlock (a camp screen) is left out
        // SendMessage calls LateUpdate by name on every component of the controller object, so one
        // camp frame runs without the engine loop.
        game.SendMessage("LateUpdate");
        // After that frame, plot 2 is queued but not yet happened. It is played by hand next.
        Assert.Equal(new[] { 2 }, game.worldData.plotNeedHappen);
        plot.PlotRealHappen(2);
        for (int i = 0; i < 4; i++) plot.PlotGo(); // the typing, the last line, its typing, the end
        Assert.Equal(new[] { 2 }, game.worldData.plotHappened);
        var second = missions.mainMissions[1];
        Assert.True(game.HaveMission(second.name));
        // A quarter of 800 is 200, so the search range is 100 to 300. The danger 3 points in that
        // range are 2 (x 190) and 4 (x 250). Point 3 (x 210) has danger 2 and is skipped. The
        // assertion accepts either point.
        Assert.Contains(second.targetPoint, new[] { game.worldData.localPoints[2], game.worldData.localPoints[4] });
        // The new target is expected to be revealed on the map with its danger shown, but not yet
        // passed.
        Assert.True(second.targetPoint.dangerLvSeen && second.targetPoint.seen && !second.targetPoint.passed);
        // Nothing was collected in GameBoot.Errors during the whole run.
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void DiplomacyMissionsFinishAtTheirTargetOrFailAndPayFavour()
    {
        var game = SmallWorld();
        var force = game.worldData.diplomacyForceData[0];
        force.unlocked = true;
        force.favorExp = 10;
        game.worldData.campBuildingLv[6] = 2;
        // A diplomacy mission from force 0 at hardness 3, with the given type and target point.
        ReMissionData Mission(MissionType type, int point) => new ReMissionData
        {
            name = type.ToString(), missionSourceType = MissionSourceType.diplomacy, missionType = type,
            sourceForcceID = 0, hardLv = 3, targetPoint = game.worldData.localPoints[point]
        };
        // Reach and explore share point 2. The fight is at point 3 and is the force's current
        // mission.
        var reach = Mission(MissionType.reach, 2);
        var explore = Mission(MissionType.explore, 2);
        var fight = Mission(MissionType.fight, 3);
        game.worldData.Missions.AddRange(new[] { reach, explore, fight });
        force.nowMission = fight;

        // Standing on point 2 finishes the reach mission at once. The explore mission needs the
        // point passed as well, so it finishes only on the second check.
        game.worldData.playerPoint = game.worldData.localPoints[2];
        game.ManagePlayerMission();
        Assert.True(reach.finished);
        Assert.False(explore.finished);
        game.worldData.playerPoint.passed = true;
        game.ManagePlayerMission();
        Assert.True(explore.finished);

        // A fight target passed without the fight fails the mission: dropped, 5 favour lost.
        game.worldData.playerPoint = game.worldData.localPoints[3];
        game.worldData.playerPoint.passed = true;
        game.ManagePlayerMission();
        Assert.False(game.HaveMission("fight"));
        Assert.Null(force.nowMission);
        Assert.Equal(5f, force.favorExp);
        Assert.Contains(PopInfoManager.Instance.infoList.GetComponentsInChildren<UILabel>(), l => l.text.EndsWith(LTLocalization.GetText("任务失败！")));

        // Finishing pays 20 favour (reach) x (1 + hardLv / 2) = 50: one level up, which brings the weekly support.
        game.FinishMission(reach);
        Assert.False(game.HaveMission("reach"));
        Assert.Equal((1, 0f), (force.favorLv, force.favorExp));
        Assert.Equal(10f, RePlayer.Instance.PlayerData.moneyPerDay);
        Assert.True(RePlayer.Instance.speShowPanel.transform.Find("MissionObj/FavorObj/LevelUp").gameObject.activeSelf);

        // Its reward bag: (50..100 + 50 x treasure level) x the force's wealth (1.5) of the reward type, once.
        NewspaperTests.Hud();
        reach.rewardType = RewardTypeLimit.supply;
        reach.treasureLv = 1;
        game.MissionBagClicked(reach);
        // With treasure level 1: (50..100 + 50) x 1.5 gives 150 to 225 supply.
        Assert.InRange(RePlayer.Instance.PlayerData.supply, 150f, 225f);
        // The bag button is disabled after one click, so the bag pays only once.
        Assert.False(RePlayer.Instance.speShowPanel.transform.Find("MissionObj/MissionBag").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void BranchMissionIsGivenOnceAndDroppedWhenFailedUnlessFinished()
    {
        var game = SmallWorld();
        var missions = MissionController.Instance;
        // Asking twice for branch mission 3 lists it once and records it once in
        // BranchMissionHappened.
        missions.GetBranchMission(3);
        missions.GetBranchMission(3);
        Assert.Single(game.worldData.Missions);
        Assert.Equal(new[] { 3 }, game.worldData.BranchMissionHappened);
        // Danger 4 or more within 1.5 x 300 of the player: only point 5 (400, danger 5).
        Assert.Same(game.worldData.localPoints[5], missions.branchMissions[3].targetPoint);

        // Failing by "4" drops branch mission 3. Here, and with "3" for branch mission 2 below,
        // the string arguments run one above the list indices.
        missions.BranchMissionFailed("4");
        Assert.Empty(game.worldData.Missions);

        // Branch mission 0 wants danger 9 from 3/4 of the map (600) to its end.
        missions.GetBranchMission0();
        // Only points 6 (x 650) and 1 (x 800) have danger 9 at or beyond 600. The target's
        // treasure level is also revealed.
        Assert.Contains(missions.branchMissions[0].targetPoint, new[] { game.worldData.localPoints[1], game.worldData.localPoints[6] });
        Assert.True(missions.branchMissions[0].targetPoint.treasureLvSeen);
        // Giving it up clears the list before the next part.
        game.GiveUpMission(missions.branchMissions[0]);

        // Branch mission 2 is finished before its failure call comes, so it stays listed and
        // finished instead of being dropped.
        missions.GetBranchMission(2);
        missions.FinishBranchMission("3");
        missions.BranchMissionFailed("3");
        Assert.True(game.HaveMission(missions.branchMissions[2].name));
        Assert.True(missions.branchMissions[2].finished);
    }

    [Fact]
    public void SimpleMissionsRefillFreeSlotsFromWhatTheCampAndDayAllow()
    {
        var game = SmallWorld();
        var w = game.worldData;
        // The last point's danger, 5, scales each new simple mission's length and experience.
        w.lastPoint.dangerLv = 5;
        // The copy is a Clone of the first database entry, so giving it a working hero leaves the
        // shared database entry as it is.
        var busy = (ReSimpleMissionData)game.simpleMissionDataBase[0].Clone();
        busy.workingHero = new HeroData { name = "x" };
        w.SimpleMissions[1] = busy;

        game.RegenerateSimpleMission();
        // A slot whose mission has a working hero is kept as the same object. Only slots 0 and 2
        // are refilled.
        Assert.Same(busy, w.SimpleMissions[1]);
        var early = new[] { "野外巡逻", "护送商队", "收集补给", "勘探油井", "宣传革命" };
        foreach (var m in new[] { w.SimpleMissions[0], w.SimpleMissions[2] })
        {
            Assert.Contains(m.name, early);
            // 48-72 hours x 1.5 at danger 5 x the mission's rate; (4 + 2 x 5) x 2..4 x rate experience.
            Assert.InRange(m.leftHours, 72f * m.timeCostRate, 108f * m.timeCostRate);
            // (4 + 2 x 5) = 14, times 2 gives 28 and times 4 gives 56, times the rate and rounded.
            Assert.InRange(m.addExp, Mathf.RoundToInt(28 * m.timeCostRate), Mathf.RoundToInt(56 * m.timeCostRate));
        }
        Assert.Equal(LTLocalization.GetText("派遣任务已刷新"), PopInfoManager.Instance.infoList.GetComponentInChildren<UILabel>().text);

        // From day 14 and with the telephone built, the later missions come in; favour goes to an unlocked force.
        w.day = 14;
        w.campBuildingLv[6] = 0;
        w.diplomacyForceData[1].unlocked = true;
        var seen = new System.Collections.Generic.HashSet<string>();
        // Thirty refills sample the random pool. Two later missions must turn up, and one mission
        // must not.
        for (int i = 0; i < 30; i++)
        {
            game.RegenerateSimpleMission();
            foreach (var m in w.SimpleMissions)
            {
                seen.Add(m.name);
                // The favour reward must name force 1, the force unlocked just above.
                if (m.speRewardType == SimpleMissionSpeRewardTypeLimit.dipFavor) Assert.Equal(1, m.dipForceID);
            }
        }
        Assert.Contains("外交斡旋", seen);
        Assert.Contains("招募新兵", seen);
        Assert.DoesNotContain("寻找蓝图", seen);
    }
}
