/*
 * Tests how the player's standing moves: resist strength and its collapse, the government's danger
 * floor, favour with diplomacy forces, their missions and requests, god sacrifice and legacy
 * points. Each test builds a world with MakeWorld or NewWorld, changes worldData and
 * RePlayer.Instance.PlayerData directly, then calls one ReGameController method and asserts on the
 * state it leaves. Side effects are read back from the newspaper timeline, the player's tactic
 * levels and the player-pref store. Scene objects a path looks up by name, such as the lose
 * panel's labels, are built in the test before that path runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameBoot;
using static WorldMapTests;

public class StandingTests
{
    /// <summary>
    /// Walks resist strength up from 40 to its top of 100 and down to 0, then drops it once more to
    /// lose the game. GetResistChange is checked at the two points 40 (0.9) and 100 (1.5).
    /// </summary>
    [Fact]
    public void ResistStrengthMovesWithinItsBoundsAndItsCollapseLosesTheGame()
    {
        var game = MakeWorld();
        var w = game.worldData;
        var pd = RePlayer.Instance.PlayerData;
        // The lose panel is built with the children the loss path finds by name, and starts hidden
        // so that activeSelf can show whether the game was lost.
        game.gameLosePanel = new GameObject("GameLosePanel");
        foreach (var part in new[] { "LoseReason", "LegacyPoint", "LoseLabel" }) Child(game.gameLosePanel, part, typeof(UILabel));
        Child(game.gameLosePanel, "GiveUp"); Child(game.gameLosePanel, "Load");
        game.gameLosePanel.SetActive(false);
        // The HUD counter gains a child label for each nonzero change, so child 1 holds the popup
        // for the first real change.
        var counter = HudController.Instance.resistStrength.transform;
        w.resistStrength = 40;
        Assert.Equal(0.9f, game.GetResistChange(), 4);

        // A zero change leaves the value, adds no popup child and writes no newspaper entry.
        game.ChangeResistStrength(0f);
        Assert.Equal((40f, 1, 0), (w.resistStrength, counter.childCount, w.newspaperEventTimeLine.Count));

        // +5 takes 40 to 45, shows "+5", raises the tactic to level 2, stores 45 under the
        // achievement key and adds a newspaper entry.
        game.ChangeResistStrength(5f);
        Assert.Equal(45f, w.resistStrength);
        Assert.Equal("+5", counter.GetChild(1).GetComponent<UILabel>().text);
        Assert.Equal(2, pd.GetTacticLv("人民战争"));
        Assert.Equal(45, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData5"));
        Assert.Equal("革命进行时", w.newspaperEventTimeLine.Last().title);

        // +80 from 45 would be 125 but is clamped to 100, and the tactic goes to its maximum
        // level.
        game.ChangeResistStrength(80f);
        Assert.Equal(100f, w.resistStrength);
        Assert.Equal(1.5f, game.GetResistChange(), 4);
        Assert.Equal(GlobalData.MaxTacticLv, pd.GetTacticLv("人民战争"));
        Assert.Equal("革命万岁！", w.newspaperEventTimeLine.Last().title);

        // the first fall to nothing is survived, a further loss ends the game
        game.ChangeResistStrength(-150f);
        // -150 from 100 clamps at 0 rather than going negative, and the game goes on.
        Assert.Equal(0f, w.resistStrength);
        Assert.Equal("革命正在瓦解", w.newspaperEventTimeLine.Last().title);
        Assert.False(game.gameLosePanel.activeSelf);
        // A further -1 while already at 0 opens the lose panel, whose reason label ends with the
        // localized collapse text.
        game.ChangeResistStrength(-1f);
        Assert.True(game.gameLosePanel.activeSelf);
        Assert.EndsWith(LTLocalization.GetText("革命士气被击溃"), game.gameLosePanel.transform.Find("LoseReason").GetComponent<UILabel>().text);
    }

    /// <summary>
    /// ChangeMinDangerLv takes a delta: 0 + 3 gives a floor of 3, then 3 - 2 gives 1.
    /// </summary>
    [Fact]
    public void ChangeMinDangerLvRaisesTheFloorAndNeverLowersPoints()
    {
        var game = NewWorld();
        var points = game.worldData.localPoints;
        var before = points.Select(p => p.dangerLv).ToList();

        game.ChangeMinDangerLv(3, true);
        Assert.Equal(3, game.worldData.minDangerLv);
        for (int i = 0; i < points.Count; i++)
            Assert.Equal(Mathf.Max(before[i], 3 + points[i].governmentDanger), points[i].dangerLv);
        Assert.Equal("政府军加强戒备", game.worldData.newspaperEventTimeLine.Single().title);

        var raised = points.Select(p => p.dangerLv).ToList();
        // Lowering the floor leaves point levels as they were, and without the second argument it
        // writes no newspaper entry.
        game.ChangeMinDangerLv(-2);
        Assert.Equal(1, game.worldData.minDangerLv);
        Assert.Equal(raised, points.Select(p => p.dangerLv));
        Assert.Single(game.worldData.newspaperEventTimeLine);
    }

    /// <summary>
    /// campBuildingLv[6] is the building whose level caps favour. Index 0 of diplomacyForceData is
    /// the force tested first, and index 1 is the one tied to resist strength.
    /// </summary>
    [Fact]
    public void FavourLevelsUpOnlyWhenUnlockedAndBelowTheTelephoneLevel()
    {
        var game = MakeWorld();
        var w = game.worldData;
        var pd = RePlayer.Instance.PlayerData;
        var isles = w.diplomacyForceData[0];
        w.campBuildingLv[6] = 1;

        // a locked force gathers exp up to one level's worth, but does not rise
        Assert.False(game.ForceChangeFavorExp(isles, 80));
        // 80 exp is cut to 50, one level's worth at level 0, and the call returns false because
        // nothing rose.
        Assert.Equal((0, 50f), (isles.favorLv, isles.favorExp));

        isles.unlocked = true;
        // 50 + 10 reaches the threshold: level 1, exp reset to 0 rather than kept as the 10 over.
        // The level-up pays the force's weekly support into moneyPerDay, opens its linked tactic
        // at level 1 and sets the achievement to 1.
        Assert.True(game.ForceChangeFavorExp(isles, 10));
        Assert.Equal((1, 0f), (isles.favorLv, isles.favorExp));
        Assert.Equal(game.diplomacyForceDataBase[0].supportEveryWeek.num, pd.moneyPerDay);
        Assert.Equal(1, pd.GetTacticLv(ReGameDataController.Instance.tacticDataBase.First(t => t.upgrade.Contains(game.diplomacyForceDataBase[0].name)).name));
        Assert.Equal(1, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData8"));

        // the telephone's level caps the favour
        Assert.False(game.ForceChangeFavorExp(isles, 500));
        Assert.Equal((1, 0f), (isles.favorLv, isles.favorExp));

        // a loyal ally at level 5 gives its lasting buff; exp counts double at diplomacy rate 2
        w.campBuildingLv[6] = 5;
        isles.favorLv = 4;
        pd.diplomacyRate = 2;
        // 125 exp doubled by diplomacy rate 2 gives 250, enough to lift level 4 to 5. At level 5
        // the force adds a team buff with time 999.
        Assert.True(game.ForceChangeFavorExp(isles, 125));
        Assert.Equal(5, isles.favorLv);
        Assert.Contains(pd.teamBuff, b => b.name == LTLocalization.GetText(game.diplomacyForceDataBase[0].name) + LTLocalization.GetText("忠实盟友") && b.time == 999);

        // the brotherhood's favour moves the revolution's morale, capped or not
        w.resistStrength = 50;
        // -20 exp on force 1 takes 1 off resist strength, 50 to 49, while its exp stays floored at
        // 0.
        game.ForceChangeFavorExp(w.diplomacyForceData[1], -20);
        Assert.Equal(49f, w.resistStrength, 4);
        Assert.Equal(0f, w.diplomacyForceData[1].favorExp);
    }

    [Fact]
    public void DiplomacyMissionsAndRequestsAreOfferedKeptAndResolved()
    {
        var game = NewWorld();
        var w = game.worldData;
        w.diplomacyForceData[2].favorLv = 2;

        // Each force gets a fresh mission and resource request. Mission hardness is the force's
        // favour level plus the mission type's hardLvAdd, and the reward is one of the resources
        // the force gives.
        game.RegenerateDiplomacyMissionAndRequire();

        foreach (var force in w.diplomacyForceData)
        {
            var mission = force.nowMission;
            var type = game.reMissionTypeData[(int)mission.missionType];
            var forceBase = game.diplomacyForceDataBase[force.id];
            Assert.Equal((MissionSourceType.diplomacy, force.id, type.missionTypeName), (mission.missionSourceType, mission.sourceForcceID, mission.name));
            Assert.Equal(force.favorLv + type.hardLvAdd, mission.hardLv);
            Assert.Contains(mission.rewardType, forceBase.giveResource);
            var ask = force.nowAskResource;
            // The asked amount is 20-40 plus 30 per favour level, and a tenth of that, rounded,
            // for resource 2. Force 2 at level 2 asks 80-100, or 8-10 of resource 2.
            if (ask.sourceID == 2)
                Assert.InRange(ask.num, Mathf.RoundToInt(0.1f * (20 + 30 * force.favorLv)), Mathf.RoundToInt(0.1f * (40 + 30 * force.favorLv)));
            else
                Assert.InRange(ask.num, 20 + 30 * force.favorLv, 40 + 30 * force.favorLv);
            Assert.True(force.exchangeResource.num >= 1);
        }

        // an accepted mission and an open request are kept by the next refresh
        var kept = w.diplomacyForceData[0].nowMission;
        var request = w.diplomacyForceData[0].nowAskResource;
        // A mission in w.Missions counts as accepted, so the next refresh must keep that exact
        // object and the force's current request.
        w.Missions.Add(kept);
        game.RegenerateDiplomacyMissionAndRequire();
        Assert.Same(kept, w.diplomacyForceData[0].nowMission);
        Assert.Same(request, w.diplomacyForceData[0].nowAskResource);

        // at its target a reach mission is done; a fight there after the point is passed has failed
        var reach = new ReMissionData { name = "抵达", missionSourceType = MissionSourceType.diplomacy, missionType = MissionType.reach, targetPoint = w.playerPoint, sourceForcceID = 0 };
        var fight = new ReMissionData { name = "战斗", missionSourceType = MissionSourceType.diplomacy, missionType = MissionType.fight, targetPoint = w.playerPoint, sourceForcceID = 1 };
        reach.missionSeen = true;
        RePrefabController.Instance.missionPrefab = Prefab("Mission", typeof(MissionIcon));
        w.Missions.Clear();
        w.Missions.Add(fight); w.Missions.Add(reach);
        w.diplomacyForceData[1].nowMission = fight;
        w.diplomacyForceData[1].favorExp = 20;
        w.campBuildingLv[6] = 1;
        // The fight mission's target point is already passed, so managing missions fails it. The
        // reach mission stands on the player's point and completes.
        w.playerPoint.passed = true;

        game.ManagePlayerMission();

        Assert.True(reach.finished);
        Assert.Equal(new[] { reach }, w.Missions);
        Assert.Null(w.diplomacyForceData[1].nowMission);
        // The failed fight clears force 1's mission and costs it 5 favour exp, 20 to 15. Only the
        // finished reach mission stays in the list.
        Assert.Equal(15f, w.diplomacyForceData[1].favorExp);
    }

    [Fact]
    public void GodsRiseWithSacrificeAndLegacyPointsAreBankedForTheNextRound()
    {
        // God levels come from accumulated sacrifice points. Legacy points collect in worldData,
        // then move to player prefs at the end of a round.
        var game = MakeWorld();
        var prefs = ReGameDataController.playerPrefData.playerPrefData;

        Assert.Equal(1, game.GetGodLv(0));
        game.ChangeGodExp(0, 25);
        Assert.Equal(3, game.GetGodLv(0));
        game.ChangeGodExp(0, -6);
        // 25 points give level 3, and 25 - 6 = 19 drops back to level 2. God 1 is untouched at
        // level 1.
        Assert.Equal((19, 2), (game.worldData.GodSacrificePoint[0], game.GetGodLv(0)));
        Assert.Equal(1, game.GetGodLv(1));

        game.GetLegacyPoint(7.9f);
        game.GetLegacyPoint(3f, Vector3.zero);
        // Both GetLegacyPoint overloads add to the same float total: 7.9 + 3 = 10.9.
        Assert.Equal(10.9f, game.worldData.LegacyPoint, 4);

        prefs.SetKey("LegacyPointWaitToCollect", 5);
        var save = ReGameDataController.GetDataPath() + "/" + ReGameDataController.saveDataFileName;
        Directory.CreateDirectory(Path.GetDirectoryName(save));
        // A save file is written so that the test can see ManageLegacyPoint delete it.
        File.WriteAllText(save, "save");
        game.ManageLegacyPoint();
        // The 5 points already waiting plus 10.9 are stored as the whole number 15, and the round
        // counter goes to 1.
        Assert.Equal((15, 1), (prefs.GetInt("LegacyPointWaitToCollect"), prefs.GetInt("GameRound")));
        Assert.False(File.Exists(save));
    }
}
