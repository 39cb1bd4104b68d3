using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AreaPlanTests
{
    /// <summary>ReGameController with its scene data and a world whose player stands on point 2.</summary>
    internal static ReGameController World(int buildingType = -1, int mapSizeID = 1, int dangerLv = 2, int treasureLv = 2)
    {
        var game = GameBoot.Add<ReGameController>();
        // Start builds the map screen from scene objects; the world is given here instead.
        game.enabled = false;
        game.worldData.localPoints = new List<LocalPoint>();
        for (int i = 0; i < 3; i++)
        {
            game.worldData.localPoints.Add(new LocalPoint { pointId = i, areaType = 0, mapSizeID = mapSizeID, buildingType = i == 2 ? buildingType : -1, dangerLv = dangerLv, treasureLv = treasureLv, speLocalBuffID = -1, speLocalEventID = -1, speCampEventID = -1, localPointSpeAdd = new LocalPointSpeAddData() });
        }
        game.worldData.playerPoint = game.worldData.localPoints[2];
        game.worldData.lastPoint = game.worldData.playerPoint;
        game.worldData.playerPointID = 2;
        return game;
    }

    /// <summary>A prefab as Resources gives one: outside the scene, with the components the copies need.</summary>
    internal static GameObject Prefab<T>(params System.Type[] more) where T : Component
    {
        GameObject prefab = ((Component)Resources.Load("TestPrefab/" + typeof(T).Name, typeof(T))).gameObject;
        foreach (System.Type t in more) prefab.AddComponent(t);
        return prefab;
    }

    static GameObject Background(Sprite sprite)
    {
        var go = new GameObject("BackGround");
        go.AddComponent<SpriteRenderer>().sprite = sprite;
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>AreaGameController as the scene holds it: disabled until the walk starts, with its backgrounds and prefabs.</summary>
    internal static AreaGameController AreaGame()
    {
        var prefabs = GameBoot.Add<RePrefabController>();
        prefabs.pickupPrefab = Prefab<PickUp>(typeof(SpriteRenderer), typeof(BoxCollider), typeof(UI2DSpriteAnimation));
        prefabs.missionPackagePrefab = Prefab<PickUp>(typeof(SpriteRenderer), typeof(BoxCollider));

        // Turning the walk off (OnDisable) turns these two off as well.
        Awoken<AreaGameStartController>();
        Awoken<EnvironmentController>();
        var go = new GameObject("AreaGameController");
        go.SetActive(false);
        var area = EngineLoop.AddSceneComponent<AreaGameController>(go);
        area.enabled = false;
        var sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(20, 10, 0)) };
        for (int i = 0; i < 3; i++)
        {
            area.backGroundNow[i] = Background(sprite);
            area.backGroundNext[i] = Background(sprite);
        }
        area.mostNearDecoration = new GameObject("MostNear");
        area.goButton = new GameObject("GoButton");
        NGUITools.AddChild(area.goButton).AddComponent<UISprite>().name = "Icon";
        area.enemyPrefabData.ForEach(d => d.eventPrefab = Prefab<NpcArmy>());
        area.indoorPrefabData.ForEach(d => d.eventPrefab = Prefab<EventPointData>());
        area.NPCPrefabData.ForEach(d => d.eventPrefab = Prefab<Transform>());
        area.RevolutionArmyPrefabData.eventPrefab = Prefab<Transform>();
        area.govSupplyArmyPrefabData.eventPrefab = Prefab<EventPointData>();
        go.SetActive(true);
        return area;
    }

    /// <summary>A scene controller that has woken (its Instance is set) but is not running.</summary>
    internal static T Awoken<T>() where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T component = EngineLoop.AddSceneComponent<T>(go);
        component.enabled = false;
        go.SetActive(true);
        return component;
    }

    internal static GameObject With<T>(string name = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.AddComponent<T>();
        return go;
    }

    [Fact]
    public void WalkStartPlansEventsEnemiesAndPickupsOfThePoint()
    {
        GameBoot.Boot();
        // A military base: one special event guarded by a keeper, and one event and enemy more.
        var game = World(buildingType: 6);
        var fight = new ReMissionData { missionType = MissionType.fight, targetPoint = game.worldData.playerPoint };
        var find = new ReMissionData { missionType = MissionType.finditem, targetPoint = game.worldData.playerPoint };
        game.worldData.Missions.Add(fight);
        game.worldData.Missions.Add(find);
        GameBoot.Add<RePlayer>();
        var area = AreaGame();
        var errors = new List<string>();
        Application.LogCallback log = (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg + trace); };
        Application.logMessageReceived += log;

        area.enabled = true;

        Application.logMessageReceived -= log;

        Assert.Empty(errors);
        Assert.Equal(5 + 1, area.totalMapPanelCount);
        // The keeper stands on the base's special event panel, which random events then avoid.
        LocalEvent keeper = area.enemyEvent.Single(e => e.forceBossLv == 2);
        LocalEvent special = area.localEvent.Single(e => area.noRandomEventPanelID.Contains(e.mapPanelID));
        Assert.Equal(keeper.mapPanelID, special.mapPanelID);
        Assert.Equal(0, special.eventPrefabID);
        List<LocalEvent> random = area.localEvent.Where(e => e != special).ToList();
        // 2 to 3 events for a middle map, one more for the base, on free panels of their own.
        Assert.InRange(random.Sum(e => e.littleEvent ? 0.5f : 1f), 3, 4.5f);
        Assert.All(random, e => Assert.InRange(e.mapPanelID, 0, area.totalMapPanelCount - 1));
        Assert.DoesNotContain(random, e => e.mapPanelID == special.mapPanelID && !e.littleEvent);
        Assert.Equal(random.Where(e => !e.littleEvent).Count(), random.Where(e => !e.littleEvent).Select(e => e.mapPanelID).Distinct().Count());
        // 2 to 3 enemies and one for the base, besides the keeper; the fight mission rides on one of them.
        Assert.InRange(area.enemyEvent.Count - 1, 3, 4);
        Assert.Single(area.enemyEvent, e => e.missionTarget.Contains(fight));
        // The mission item lies on a panel past the first.
        Assert.InRange(area.spePickupEvent.Single(e => e.missionTarget.Contains(find)).mapPanelID, 1, area.totalMapPanelCount - 1);
        // The first panels are dressed: pickups lie on the two near backgrounds.
        Assert.NotEmpty(area.backGroundNow[0].GetComponentsInChildren<PickUp>());
        Assert.NotEmpty(area.backGroundNext[0].GetComponentsInChildren<PickUp>());
    }

    [Fact]
    public void WinningTheAreaConquersTheBuildingAndAddsItsIncomesAndRates()
    {
        GameBoot.Boot();
        // A bank: ten money a day and shops 5% cheaper.
        var game = World(buildingType: 2);
        var player = GameBoot.Add<RePlayer>();
        player.gameObject.AddComponent<AudioListener>();
        MissionTests.SpeShowPanel(player);
        var area = AreaGame();
        var events = Awoken<LocalEventController>();
        events.eventName = With<TweenScale>();
        events.eventMenu = new GameObject("EventMenu");
        events.eventButton = new[] { With<TweenScale>(), With<TweenScale>(), With<TweenScale>(), With<TweenScale>() };
        Awoken<FightController>();
        Awoken<AirBombController>();
        var sky = Awoken<SkyController>();
        sky.gameObject.AddComponent<SpriteRenderer>();
        sky.baseCloud = With<SpriteRenderer>();
        RePrefabController.Instance.water = new GameObject("Water");
        RePrefabController.Instance.speBonus = GameBoot.Hidden("SpeBonus");
        NewspaperTests.Hud();
        HudController.Instance.resistStrength = new GameObject("ResistStrength");
        GameBoot.Child(HudController.Instance.resistStrength, "Label");
        GameBoot.AddPopInfo();
        GameBoot.Add<MissionController>().missionTable = new GameObject("MissionTable", typeof(UITable));
        game.backGroundNow = area.backGroundNow;
        game.backGroundNext = area.backGroundNext;
        game.localMap = new GameObject();
        game.localMapUI = new GameObject();
        game.mainMapPanel = With<UIPanel>();
        game.campObj = new GameObject();
        game.campButtonUI = new GameObject();
        game.mapButton = new GameObject();
        game.blackBack = With<TweenAlpha>();
        game.retreatButton = new GameObject();
        Awoken<HeroList>().showBackupButton = new GameObject();
        AreaGameStartController.Instance.localStartBlack = With<TweenAlpha>();
        GameBoot.Add<PlayerArmy>();
        Awoken<TempListController>().table = new GameObject();
        ForceData force = player.PlayerData;
        float moneyPerDay = force.moneyPerDay, shopPriceRate = force.shopPriceRate;
        game.nowLocalPoint = new GameObject("NowLocalPoint");
        GameBoot.Child(game.nowLocalPoint, "Lock");
        foreach (var point in game.worldData.localPoints)
            game.localPointsFull.Add(new LocalPointFull { localPoint = point, icon = MissionTests.PointIcon("Point" + point.pointId) });
        game.worldData.playerPoint.finishReward = new GetResource(1, 40);   // 40 supply, as the map gives each point
        force.tempMoney = 30;                                                 // what the walk found
        float money = force.money, supply = force.supply;

        area.enabled = true;                                                  // the walk is planned
        Assert.NotEmpty(area.localEvent);

        // The sure menu calls it by name; the finish screen shows what was won.
        area.gameObject.SendMessage("WorldEnd", "true");

        Assert.Equal(1, game.worldData.playerPoint.conquerLv);
        Assert.Equal(moneyPerDay + 10, force.moneyPerDay);
        Assert.Equal(shopPriceRate - 0.05f, force.shopPriceRate, 5);
        Assert.Equal((true, 1), (game.worldData.playerPoint.passed, game.worldData.playerPoint.passedTime));
        Assert.Equal((money + 30, supply + 40), (force.money, force.supply));
        Assert.Equal((0f, 0f), (force.tempMoney, force.tempSupply));
        Assert.True(player.speShowPanel.transform.Find("FinishSearchObj/FinishReward").gameObject.activeSelf);
        Assert.Empty(area.localEvent);
        Assert.Empty(area.enemyEvent);
        Assert.Empty(GameBoot.Errors);

        // A building is conquered once and its reward paid once: winning there again adds nothing.
        area.gameObject.SendMessage("WorldEnd", "true");
        Assert.Equal(moneyPerDay + 10, force.moneyPerDay);
        Assert.Equal(supply + 40, force.supply);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void EndPointHoldsOnlyItsMissionEnemyAndNoRandomPickups()
    {
        GameBoot.Boot();
        var game = World();
        game.worldData.playerPoint = game.worldData.localPoints[1];
        game.worldData.playerPointID = 1;
        var boss = new ReMissionData { missionType = MissionType.fightBoss, targetPoint = game.worldData.playerPoint };
        game.worldData.Missions.Add(boss);
        GameBoot.Add<RePlayer>();
        var area = AreaGame();

        area.enabled = true;

        Assert.Empty(area.localEvent);
        Assert.Same(boss, area.enemyEvent.Single().missionTarget.Single());
        Assert.Empty(area.backGroundNow[0].GetComponentsInChildren<PickUp>());
    }
}
