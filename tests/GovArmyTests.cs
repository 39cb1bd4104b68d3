using System.Linq;
using UnityEngine;
using Xunit;
using static GameBoot;
using static WorldMapTests;

public class GovArmyTests
{
    [Fact]
    public void ArmiesRetakeConqueredAreasButNotThePlayersOwn()
    {
        var game = NewWorld();
        var w = game.worldData;
        var pd = RePlayer.Instance.PlayerData;
        var data = ReGameDataController.Instance;
        // the player holds a building point that an army now stands on, and stands on another army's point
        var held = w.govArmyData[0];
        var site = w.localPoints.First(p => p.buildingType != -1 && game.GetLocalPointGovArmy(p) == null);
        held.nowPoint = site;
        site.passed = true; site.conquerLv = 1;
        var building = data.buildTypeData[site.buildingType];
        pd.moneyPerDay = 20; pd.supplyPerDay = 20; pd.oilPerDay = 20; pd.buildingResistStrengthPerDay = 3;
        var guarded = w.govArmyData[1].nowPoint;
        guarded.passed = true;
        w.playerPoint = guarded;
        int minDanger = w.minDangerLv;

        game.RefreshGovArmy(false);

        Assert.False(site.passed);
        Assert.Equal(0f, site.conquerLv);
        Assert.Equal((20f - building.produceMoney, 20f - building.produceFood, 20f - building.produceOil, 3f - building.changeResistStrengthPerDay),
            (pd.moneyPerDay, pd.supplyPerDay, pd.oilPerDay, pd.buildingResistStrengthPerDay));
        Assert.Equal(minDanger - building.changeMinDangerNum, w.minDangerLv);
        var news = Assert.Single(w.newspaperEventTimeLine, n => n.title == "一处#BuildingName#被政府军夺回");
        Assert.Contains(news.replaceStrings, r => r.newString == building.typeName);
        Assert.True(guarded.passed);
        Assert.Contains(PopInfoManager.Instance.infoList.GetComponentsInChildren<UILabel>(true), l => l.text == LTLocalization.GetText("有#Num#个地点被政府军夺回！").Replace("#Num#", "1"));

        // a second refresh takes nothing twice and does not pile the armies' danger up
        int danger = site.dangerLv;
        game.RefreshGovArmy(false);
        Assert.Equal(20f - building.produceMoney, pd.moneyPerDay);
        Assert.Equal(danger, site.dangerLv);
        Assert.Equal(game.govArmyDataBase[held.GovArmyTypeId].changeGovDanger, site.governmentDanger);
    }

    [Fact]
    public void ArmiesChooseTargetsByTheirTypeMoveAndMore()
    {
        var game = NewWorld();
        var w = game.worldData;
        var points = w.localPoints;
        w.gameDifficulty = 2; // no army stays put by choice
        foreach (var icon in game.GovArmyIcon) Object.Destroy(icon);
        game.GovArmyIcon.Clear();
        w.govArmyData.Clear();
        foreach (var p in points) { p.dangerLv -= p.governmentDanger; p.governmentDanger = 0; p.treasureLv -= p.governmentTreasure; p.governmentTreasure = 0; }

        // a crackdown army (type 0) goes only to a passed neighbour; a diplomatic one (type 1) to the player
        var player = points[0];
        player.passed = true;
        int hunterAt = player.roads[0].nextPointID;
        var crackdownAt = points.First(p => p.pointId > 1 && p.pointId != hunterAt && p.roads.All(r => r.nextPointID != 0 && r.nextPointID != hunterAt));
        var passedNext = points[crackdownAt.roads[0].nextPointID];
        passedNext.passed = true;
        int baseDanger = passedNext.dangerLv;
        game.AddGovArmyData(0, crackdownAt.pointId);
        game.AddGovArmyData(1, hunterAt);
        game.GenerateGovArmyIcon(true);

        var crackdown = w.govArmyData[0];
        var hunter = w.govArmyData[1];
        Assert.Same(passedNext, crackdown.targetPoint);
        Assert.Same(player, hunter.targetPoint);
        Assert.False(game.GovArmyCanMove(crackdownAt.pointId));
        Assert.False(game.GovArmyCanMove(passedNext.pointId));
        Assert.True(game.GovArmyCanMove(points.First(p => game.GetLocalPointGovArmy(p) == null && w.govArmyData.All(a => a.targetPoint != p)).pointId));

        // the week's move: the crackdown takes its point, the hunter holds before the player's passed
        // point, and 4 to 6 new armies come in, none on the player's point
        game.ManageGovArmyMoveAndNewGovArmy();

        Assert.Same(passedNext, crackdown.nowPoint);
        Assert.False(passedNext.passed);
        Assert.Equal(baseDanger + game.govArmyDataBase[0].changeGovDanger, passedNext.dangerLv);
        Assert.Equal(hunterAt, hunter.nowPoint.pointId);
        Assert.InRange(w.govArmyData.Count, 6, 8);
        Assert.Equal(w.govArmyData.Count, game.GovArmyIcon.Count);
        Assert.Equal(w.govArmyData.Count, w.govArmyData.Select(a => a.nowPoint).Distinct().Count());
        Assert.All(w.govArmyData.Skip(2), a => Assert.True(a.nowPoint != player
            && game.PointDistance(points[0], a.nowPoint) / game.GetMaxPointDistance() >= 0.15f + 0.05f * w.day / 7f));
        Assert.True(MapController.Instance.govArmyNeedMove);

        // an army that may not stay on a main mission's point, with every road taken, stays all the same
        var stuck = points.First(p => game.GetLocalPointGovArmy(p) == null && p != player && p.roads.All(r => points[r.nextPointID] != player));
        foreach (var road in stuck.roads)
            if (game.GetLocalPointGovArmy(points[road.nextPointID]) == null) game.AddGovArmyData(0, road.nextPointID);
        w.Missions.Add(new ReMissionData { missionSourceType = MissionSourceType.main, targetPoint = stuck });
        game.AddGovArmyData(0, stuck.pointId);
        game.GenerateGovArmyIcon(true);
        Assert.Same(stuck, w.govArmyData.Last().targetPoint);
    }
}
