/*
 * Tests for world map generation and point queries on the main game controller. Prefab builds
 * inactive templates. MakeWorld wires the controllers with only the objects and prefabs the map
 * code touches, then disables them. NewWorld generates a map and puts the player on point 0. The
 * first test checks a generated map's structure: point count, corners, spacing, two-way roads,
 * reachability, danger and treasure ranges, building and buff counts from the data tables, and
 * government armies. The second queries a new world for distances, roads, nearest and random
 * points, and the army at a point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameBoot;

public class WorldMapTests
{
    /// <summary>A prefab of the scene: inactive, with the components the code asks its copies for.</summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var t in components) go.AddComponent(t);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The main scene's controllers with the scene objects that the world's code reaches, and no more.
    /// Their Start/Update lean on the scene's layout, so they are held disabled; the tests call the
    /// game's methods. The special panel stays shown, so no tutorial opens over a test.
    /// </summary>
    public static ReGameController MakeWorld()
    {
        GameBoot.Boot();
        var player = GameBoot.Add<RePlayer>();
        player.speShowPanel = new GameObject("SpeShowPanel");
        var pop = GameBoot.AddPopInfo();
        var prefabs = GameBoot.Add<RePrefabController>();
        prefabs.simpleTextPrefab = Prefab("SimpleText", typeof(UILabel), typeof(AdjustPos), typeof(DestroyAfterTimeOld), typeof(TweenAlpha));
        prefabs.GovArmyIconPrefab = Prefab("GovArmyIcon", typeof(UISprite), typeof(SimpleDetailText), typeof(TweenPosition), typeof(GovArmyIcon));
        // The icon's moveDirection refers to a child of the prefab. Unity remaps such internal
        // references on Instantiate, so each copy points at its own child.
        prefabs.GovArmyIconPrefab.GetComponent<GovArmyIcon>().moveDirection = Child(prefabs.GovArmyIconPrefab, "MoveDirection", typeof(UISprite));
        var hud = GameBoot.Add<HudController>();
        hud.resistStrength = new GameObject("ResistStrength");
        Child(hud.resistStrength, "Label");
        hud.moneyNum = new GameObject("MoneyNum").AddComponent<UILabel>();
        hud.supplyNum = new GameObject("SupplyNum").AddComponent<UILabel>();
        hud.oilNum = new GameObject("OilNum").AddComponent<UILabel>();
        var map = GameBoot.Add<MapController>();
        Child(map.gameObject, "GovArmy");
        var local = GameBoot.Add<LocalEventController>();
        var missions = GameBoot.Add<MissionController>();
        missions.missionTable = new GameObject("MissionTable", typeof(UITable));
        var tutorial = GameBoot.Add<TutorialController>();

        var game = GameBoot.Add<ReGameController>();
        game.localStartPoint = new GameObject("LocalStartPoint").transform;
        // The two corners become points 0 and 1. They are 1800 by 1000 apart, which gives the
        // largest distance of about 2059.13.
        game.localStartPoint.localPosition = new Vector3(-900, -500, 0);
        game.localEndPoint = new GameObject("LocalEndPoint").transform;
        game.localEndPoint.localPosition = new Vector3(900, 500, 0);
        game.mainMapPanel = new GameObject("MainMapPanel");
        Child(game.mainMapPanel, "MainMap");
        game.localMap = new GameObject("LocalMap");
        game.localMap.SetActive(false);
        game.localPointPrefab = Prefab("LocalPoint", typeof(UISprite), typeof(LocalPointIcon));
        Child(game.localPointPrefab, "HaveMission", typeof(UISprite), typeof(SimpleDetailText));
        Child(game.localPointPrefab, "LittleHand");
        Child(game.localPointPrefab, "DecorationBack", typeof(UISprite));
        Child(game.localPointPrefab, "Target", typeof(UISprite));
        Child(game.localPointPrefab, "Lock");
        // Slash paths build nested children, so "SpeIcon/0" is created before "SpeIcon/0/Sprite"
        // is hung beneath it.
        Child(game.localPointPrefab, "SpeIcon/0", typeof(UISprite), typeof(SimpleDetailText), typeof(TweenScale));
        Child(game.localPointPrefab, "SpeIcon/0/Sprite", typeof(UISprite));
        Child(game.localPointPrefab, "SpeIcon/1", typeof(SimpleDetailText), typeof(TweenScale));
        game.nowLocalPoint = new GameObject("NowLocalPoint");
        Child(game.nowLocalPoint, "Lock");
        game.roadPrefab = Prefab("Road", typeof(UISprite));

        foreach (MonoBehaviour mb in new MonoBehaviour[] { player, pop, prefabs, hud, map, local, missions, tutorial, game })
            mb.enabled = false;
        return game;
    }

    /// <summary>A generated world with the player at its first point, as a new game starts.</summary>
    public static ReGameController NewWorld()
    {
        var game = MakeWorld();
        game.GenerateMainMap();
        // Setting lastPoint to the player's point leaves the player with no earlier position.
        game.worldData.playerPoint = game.worldData.localPoints[0];
        game.worldData.lastPoint = game.worldData.playerPoint;
        return game;
    }

    [Fact]
    public void GenerateMainMapBuildsPointsRoadsBuildingsAndArmies()
    {
        var game = MakeWorld();
        game.GenerateMainMap();
        var points = game.worldData.localPoints;
        var data = ReGameDataController.Instance;

        // points: the two corners first, the rest kept apart; one icon each, at the point
        Assert.Equal(100, points.Count);
        Assert.Equal(new Vector2(-900, -500), new Vector2(points[0].x, points[0].y));
        Assert.Equal(new Vector2(900, 500), new Vector2(points[1].x, points[1].y));
        // Each point's id equals its index, and its full record and its icon hold that same
        // object. The icon sits at the point's coordinates. Spacing is checked on every pair j <
        // i, which is 4950 pairs for 100 points.
        for (int i = 0; i < points.Count; i++)
        {
            Assert.Equal(i, points[i].pointId);
            Assert.Same(points[i], game.localPointsFull[i].localPoint);
            Assert.Same(points[i], game.localPointsFull[i].icon.GetComponent<LocalPointIcon>().pointData);
            Assert.Equal(new Vector3(points[i].x, points[i].y, 0), game.localPointsFull[i].icon.transform.localPosition);
            for (int j = 0; j < i; j++)
                Assert.True(game.PointDistance(points[i], points[j]) >= game.minPointDistance);
        }

        // roads: both ways with one type and one sprite, and every point reachable from the start
        for (int i = 0; i < points.Count; i++)
        {
            for (int k = 0; k < points[i].roads.Count; k++)
            {
                var road = points[i].roads[k];
                // For a road from i to nextPointID, the reverse road must exist with the same
                // type. Both directions must also share one sprite, found at the reverse road's
                // index in the neighbour's roadsObj.
                var back = game.GetRoad(points[road.nextPointID], i);
                Assert.NotNull(back);
                Assert.Equal(road.roadType, back.roadType);
                Assert.Same(game.localPointsFull[i].roadsObj[k], game.localPointsFull[road.nextPointID].roadsObj[points[road.nextPointID].roads.IndexOf(back)]);
            }
        }
        // Depth-first walk from point 0. HashSet.Add is false for a point already seen, so each
        // point is pushed at most once. Reaching all 100 shows the road graph is connected.
        var reached = new HashSet<int> { 0 };
        var open = new Stack<int>(reached);
        while (open.Count > 0)
            foreach (var road in points[open.Pop()].roads)
                if (reached.Add(road.nextPointID)) open.Push(road.nextPointID);
        Assert.Equal(points.Count, reached.Count);

        // start and goal are fixed; danger grows with distance and treasure stays within 2 of it
        Assert.Equal((0, 0, 0, 0), (points[0].dangerLv, points[0].treasureLv, points[0].areaType, points[0].mapSizeID));
        Assert.Equal((10, 10, 3, 1), (points[1].dangerLv, points[1].treasureLv, points[1].areaType, points[1].mapSizeID));
        // Building points and points carrying government danger or treasure are left out, so only
        // plain points are held to these ranges.
        foreach (var p in points.Skip(2).Where(p => p.buildingType == -1 && p.governmentDanger == 0 && p.governmentTreasure == 0))
        {
            Assert.InRange(p.dangerLv, 0, 10);
            Assert.InRange(p.treasureLv, p.dangerLv - 2, p.dangerLv + 2);
        }
        Assert.All(points, p => Assert.True(p.finishReward.num >= 1));

        // buildings and local buffs: as many as their tables allow, where the tables allow
        for (int k = 0; k < data.buildTypeData.Count; k++)
        {
            var built = points.Where(p => p.buildingType == k).ToList();
            Assert.InRange(built.Count, data.buildTypeData[k].minNum, data.buildTypeData[k].maxNum);
            // pointId >= 2 keeps buildings off the start and the goal.
            Assert.All(built, p => Assert.True(p.pointId >= 2 && p.mapSizeID >= data.buildTypeData[k].minMapSize));
            if (data.buildTypeData[k].forceAreaType.Count > 0)
                Assert.All(built, p => Assert.Contains(p.areaType, data.buildTypeData[k].forceAreaType));
        }
        for (int k = 0; k < data.reLocalBuffData.Count; k++)
        {
            var buffed = points.Where(p => p.speLocalBuffID == k).ToList();
            Assert.InRange(buffed.Count, data.reLocalBuffData[k].buffNumRange[0], data.reLocalBuffData[k].buffNumRange[1]);
            // A buffed point lies at least a tenth of the largest distance away from the start.
            Assert.All(buffed, p => Assert.True(game.PointDistance(p, points[0]) / game.GetMaxPointDistance() >= 0.1f));
        }

        // government armies: their start numbers, apart, far enough out, each raising its point's danger
        var armies = game.worldData.govArmyData;
        for (int t = 0; t < game.govArmyDataBase.Count; t++)
            Assert.Equal(game.govArmyDataBase[t].startNum, armies.Count(a => a.GovArmyTypeId == t));
        // Distinct nowPoint count equal to army count means no two armies share a point, and there
        // is one icon per army.
        Assert.Equal(armies.Count, armies.Select(a => a.nowPoint).Distinct().Count());
        Assert.Equal(armies.Count, game.GovArmyIcon.Count);
        foreach (var army in armies)
        {
            var type = game.govArmyDataBase[army.GovArmyTypeId];
            Assert.True(game.PointDistance(points[0], army.nowPoint) / game.GetMaxPointDistance() >= type.generateMinDistance);
            Assert.Equal(type.changeGovDanger, army.nowPoint.governmentDanger);
            Assert.Equal(type.lockLocalPoint, army.nowPoint.locked);
        }
    }

    [Fact]
    public void PointQueriesAnswerOnTheGeneratedWorld()
    {
        var game = NewWorld();
        var points = game.worldData.localPoints;
        var start = points[0];

        // The start-to-goal distance is sqrt(1800² + 1000²), about 2059.13, compared to 2
        // decimals. As the corners are farthest apart, it also equals the maximum distance.
        Assert.Equal(Mathf.Sqrt(1800 * 1800 + 1000 * 1000), game.PointDistance(start, points[1]), 2);
        Assert.Equal(game.PointDistance(start, points[1]), game.GetMaxPointDistance());

        var road = start.roads[0];
        Assert.Same(road, game.GetRoad(start, road.nextPointID));
        // GetRoad returns null when there is no direct road, as between start and goal here.
        Assert.Null(game.GetRoad(start, 1));

        var others = points.Skip(1).ToList();
        Assert.Equal(others.Min(p => game.PointDistance(start, p)), game.PointDistance(start, game.GetNearestPoint(others)));
        Assert.Null(game.GetNearestPoint(new List<LocalPoint>()));

        // Both bounds are inclusive, and the result keeps the order of localPoints.
        Assert.Equal(points.Where(p => game.PointDistance(start, p) >= 100 && game.PointDistance(start, p) <= 500),
            game.GetAllPointsWithPlayerDistanceLimit(100, 500));

        // a random point from the player: dangerous enough (not counting the armies), within reach
        var picked = game.GetRandomPointWithLimit(3, 500f);
        Assert.NotSame(start, picked);
        Assert.True(picked.dangerLv - picked.governmentDanger >= 3);
        Assert.True(game.PointDistance(start, picked) <= 500f);
        // by danger window and distance from the start, open points only
        picked = game.GetRandomPointWithLimit(2, 4, 300f, 900f);
        Assert.InRange(picked.dangerLv - picked.governmentDanger, 2, 4);
        Assert.InRange(game.PointDistance(start, picked), 300f, 900f);
        Assert.False(picked.locked);
        // no point that dangerous: the search widens fifty times, then gives up
        Assert.Null(game.GetRandomPointWithLimit(13, 100f));

        Assert.True(game.HaveUnpassedPoint());
        // With every point passed and the last argument true, even a 3000 radius, beyond the
        // roughly 2059 map span, yields null.
        points.ForEach(p => p.passed = true);
        Assert.False(game.HaveUnpassedPoint());
        Assert.Null(game.GetRandomPointWithLimit(0, 3000f, true));

        var army = game.worldData.govArmyData[0];
        // The army lookup returns the army standing on a point and null for the start, which holds
        // none in this world.
        Assert.Same(army, game.GetLocalPointGovArmy(army.nowPoint));
        Assert.Null(game.GetLocalPointGovArmy(start));
    }
}
