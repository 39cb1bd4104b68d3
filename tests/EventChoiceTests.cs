using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static AreaPlanTests;
using static EventSetupTests;

public class EventChoiceTests
{
    static GameObject Node(string name, GameObject parent, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// The event window's objects that LocalEventController, DoingStuff and PopInfoManager reach, and
    /// the player's squad of one hero on the map. The world is built first (World).
    /// </summary>
    internal static LocalEventController EventScene(out HeroData hero)
    {
        var player = Awoken<RePlayer>();
        player.speShowPanel = Node("SpeShowPanel", null);
        player.speShowPanel.SetActive(false);
        hero = new HeroData { name = "阿蓝", lv = 1, hp = 100, maxExp = 1000, expRate = 1, baseSpeAddData = new HeroSpeAddData(), heroBuff = new List<HeroBuffData>() };
        player.PlayerData.heros.Add(hero);
        player.PlayerData.formation.Add(hero);
        var army = Awoken<PlayerArmy>();
        var figure = Node("Hero", army.gameObject, typeof(Spine.Unity.SkeletonAnimation));
        figure.SetActive(false);
        var heroScript = figure.AddComponent<Hero>();
        heroScript.enabled = false;
        figure.SetActive(true);
        heroScript.heroData = hero;
        heroScript.heroTalkUI = Node("TalkUI", null, typeof(UISprite), typeof(HeroTalkUI), typeof(TweenScale), typeof(TweenAlpha), typeof(AudioSource));
        heroScript.heroTalkUI.GetComponent<HeroTalkUI>().followTarget = figure;
        Node("TalkText", heroScript.heroTalkUI, typeof(UILabel));
        army.heroSkeleton.Add(figure.GetComponent<Spine.Unity.SkeletonAnimation>());
        Awoken<FightController>();
        Awoken<NewspaperController>().newspaperUI = Node("NewspaperUI", null);
        // The plots are run from the world's controller object, where the points' triggers send.
        var plots = EngineLoop.AddSceneComponent<PlotController>(ReGameController.Instance.gameObject);
        plots.enabled = false;
        plots.plotUI = Node("PlotUI", null);
        Awoken<TutorialController>();
        // The player has been through the lessons of the event window and of the first find before.
        ReGameDataController.playerPrefData.playerPrefData.SetKey("2TutorialFinished", 1);
        ReGameDataController.playerPrefData.playerPrefData.SetKey("35TutorialFinished", 1);
        var area = AreaGame();
        area.noGoIcon = new GameObject("NoGo");
        Node("UICamera", null, typeof(Camera), typeof(UICamera));
        ReGameController.Instance.MostTopPanel = new GameObject("MostTopPanel");
        ReGameController.Instance.localMap = new GameObject("LocalMap");
        RePrefabController.Instance.getitemUIPrefab = Node("GetItemUI", null, typeof(UISprite), typeof(GetItemUI));
        Node("num", RePrefabController.Instance.getitemUIPrefab, typeof(UILabel));
        RePrefabController.Instance.getitemUIPrefab.SetActive(false);
        ReGameController.Instance.sureMenu = new GameObject("SureMenu");
        ReGameController.Instance.sureMenu.SetActive(false);
        RePrefabController.Instance.impactLegendSpePrefab = Prefab<Transform>();
        RePrefabController.Instance.blackSmokePuffPrefab = Prefab<Transform>();
        RePrefabController.Instance.simpleTextPrefab = Prefab<UILabel>(typeof(DamageTextSource), typeof(AdjustPos), typeof(DestroyAfterTimeOld), typeof(TweenScale), typeof(TweenAlpha));
        var shop = Awoken<TempShopUIController>();
        shop.gameObject.AddComponent<TweenScale>();
        shop.gameObject.AddComponent<TweenAlpha>();
        var hud = Awoken<HudController>();
        hud.moneyNum = Node("Money", null, typeof(UILabel)).GetComponent<UILabel>();
        hud.supplyNum = Node("Supply", null, typeof(UILabel)).GetComponent<UILabel>();
        hud.oilNum = Node("Oil", null, typeof(UILabel)).GetComponent<UILabel>();
        var pop = Awoken<PopInfoManager>();
        pop.infoList = Node("InfoList", null, typeof(UIGrid));
        pop.infoTabPrefab = Node("InfoTab", null, typeof(TweenAlpha));
        Node("InfoPic", pop.infoTabPrefab, typeof(UISprite));
        Node("InfoLabel", pop.infoTabPrefab, typeof(UILabel));
        pop.infoTabPrefab.SetActive(false);

        var events = Awoken<LocalEventController>();
        events.eventMenu = Node("EventMenu", null);
        events.eventName = Node("EventName", null, typeof(TweenScale));
        Node("EventName", events.eventName, typeof(UILabel));
        Node("EventDescribe", events.eventName, typeof(UILabel));
        events.eventButton = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            events.eventButton[i] = Node(i.ToString(), events.eventMenu, typeof(UIButton), typeof(TweenScale), typeof(TweenAlpha));
            Node("Time", events.eventButton[i], typeof(UILabel));
        }
        events.successText = Node("SuccessText", null, typeof(UILabel), typeof(TweenAlpha), typeof(TweenScale));
        events.stuffUI = Node("StuffUI", null, typeof(TweenAlpha), typeof(DoingStuff));
        var stuff = events.stuffUI.GetComponent<DoingStuff>();
        stuff.stuffText = Node("Text", events.stuffUI, typeof(UILabel)).GetComponent<UILabel>();
        stuff.timeBar = Node("TimeBar", events.stuffUI);
        stuff.randomBar = Node("RandomBar", events.stuffUI, typeof(AudioSource));
        Node("Arrow", stuff.randomBar, typeof(SuccessBarArrowController));
        foreach (string bar in new[] { "SuccessBar", "BigSuccessBar", "FailBar", "BigFailBar" }) Node(bar, stuff.randomBar);
        stuff.littleToolObj = Prefab<LittleTool>(typeof(UISprite), typeof(TweenScale));
        // The controller's Update copies the levels of the point being explored.
        events.dangerLv = ReGameController.Instance.worldData.lastPoint.dangerLv;
        events.treasureLv = ReGameController.Instance.worldData.lastPoint.treasureLv;
        return events;
    }

    [Fact]
    public void PickedChoiceRollsItsOddsAndRunsTheHandlerItNames()
    {
        GameBoot.Boot();
        var game = World(dangerLv: 2, treasureLv: 2);
        var events = EventScene(out HeroData hero);
        RePlayer.Instance.PlayerData.armyAttri[2] = 30;
        EventChoice spy = Choice("侦察地形", "SpyLocal", effectAttri: 3);
        spy.endEventType = EndEventType.EndEvent;
        var point = Point(null, Scenario("高地", spy));
        // Two neighbouring Finish triggers of the point both fire as the event ends.
        point.plotTriggers.AddRange(new[] { "5", "6" }.Select(id => new PlotTrigger { plotTriggerType = PlotTriggerType.Finish, callFuc = "PlotHappen", callFucParam = id }));
        events.EventStart(point.gameObject);

        events.EventButtonClicked(events.eventButton[0]);

        var stuff = events.stuffUI.GetComponent<DoingStuff>();
        // The odds are the choice's base chance plus intelligence times its rate.
        Assert.Equal(Mathf.RoundToInt(spy.baseChance + 30 * spy.effectRate), stuff.successRate);
        Assert.True(stuff.successRate >= 100);
        bool bigSuccess = stuff.randomNum <= stuff.successRate * 0.1f;
        for (int i = 0; i < 500 && stuff.totalTime > 0; i++) EngineLoop.Frame();

        // The spy finds a richer road, and a big success a safer one too.
        Assert.Equal(3, game.worldData.playerPoint.treasureLv);
        Assert.Equal(bigSuccess ? 1 : 2, game.worldData.playerPoint.dangerLv);
        // A very easy choice gives 0.6 of the base 8 experience (twice on a big success), at the
        // hero's rate of 1.75 for a danger-2 point.
        Assert.Equal((bigSuccess ? 10 : 5) * 1.75f, hero.exp, 3);
        Assert.Null(events.nowEventObject);
        Assert.Equal(new[] { 5, 6 }, game.worldData.plotNeedHappen);
        Assert.Empty(point.plotTriggers);
    }

    [Fact]
    public void ChoiceThatCannotBePaidIsRefusedAndAQuickOneHandsOnItsParameter()
    {
        GameBoot.Boot();
        var game = World(dangerLv: 0);
        var events = EventScene(out _);
        ForceData force = RePlayer.Instance.PlayerData;
        EventChoice bribe = Choice("贿赂", "SpyLocal", effectAttri: 3, cost: new GetResource(0, 10), leftTimes: 1);
        var guard = Point(null, Scenario("哨卡", bribe, Quick("翻看日记", "StartPlot", "19")));
        events.EventStart(guard.gameObject);

        events.EventButtonClicked(events.eventButton[0]);
        Assert.Equal(1, bribe.nowLeftTimes);
        Assert.Equal(0, events.stuffUI.GetComponent<DoingStuff>().totalTime);
        force.money = 30;
        events.EventButtonClicked(events.eventButton[0]);
        Assert.Equal(20, force.money);
        Assert.Equal(0, bribe.nowLeftTimes);
        Assert.Equal("SpyLocal", events.stuffUI.GetComponent<DoingStuff>().finishFuc);

        events.EventButtonClicked(events.eventButton[1]);
        Assert.Contains(19, game.worldData.plotNeedHappen);
        Assert.Null(events.nowEventObject);
    }

    [Fact]
    public void RewardAndExperienceBasesFollowTheLevelsAndThePoint()
    {
        GameBoot.Boot();
        var game = World();
        var events = EventScene(out _);
        RePlayer.Instance.PlayerData.armyTrophieRate = 1.5f;

        for (int i = 0; i < 50; i++)
        {
            // 18 to 32 at treasure 2, times the trophy rate when asked for.
            Assert.InRange(events.GetBaseRewardValue(), 27, 48);
            Assert.InRange(events.GetBaseRewardValue(2, false), 18, 32);
        }
        events.dangerLv = 3;
        Assert.Equal(10, events.GetBaseExpReward());
        game.worldData.playerPoint.speLocalEventID = 19;
        Assert.Equal(20, events.GetBaseExpReward());
        // A tenth of the experience, but never less than one.
        game.worldData.playerPoint.speLocalEventID = 24;
        events.dangerLv = 0;
        Assert.Equal(1, events.GetBaseExpReward());
    }

    [Fact]
    public void LootPickersOfferOnlyWhatThePlayerLacksUpToThePointsLevel()
    {
        GameBoot.Boot();
        var game = World(treasureLv: 6);
        var events = EventScene(out _);
        ForceData force = RePlayer.Instance.PlayerData;

        // Treasure 6 offers cooking recipes up to level 4; owned ones and those that need no recipe never.
        force.AddFoodRecipe("鱼肉浓汤", false);
        for (int i = 0; i < 20; i++)
        {
            List<ReFoodData> foods = events.GetRandomFoodRecipe(3, 1);
            Assert.Contains(foods, f => f.name == "咖喱羊肉饭");
            Assert.All(foods, f => Assert.True(f.needRecipe && f.name != "鱼肉浓汤"));
            Assert.Equal(foods.Count, foods.Distinct().Count());
        }
        // Car part blueprints: one level below, at (3) and sometimes above the point's level, and
        // other levels once those run out; never one the player holds, never twice.
        force.GetCarPartRecipe("0:3", true, true);
        List<string> parts = events.GetRandomCarPartRecipe(20, 1);
        // Other levels make up the whole count asked for while enough are left.
        Assert.Equal(12, events.GetRandomCarPartRecipe(12, 1).Count);
        Assert.DoesNotContain("0:3", parts);
        Assert.Equal(parts.Count, parts.Distinct().Count());
        Assert.Contains("1:3", parts);
        Assert.Contains("1:0", parts);
        // Car weapon blueprints ignore what is held: one level below, at or above the point's.
        Assert.All(events.GetRandomCarWeaponRecipe(5, 1), w => Assert.InRange(int.Parse(w.Split(':')[1]), 2, 4));

        // Tactics that drop at random rise while at or below half the treasure level, then no more.
        int learned = 0;
        while (events.GetRandomTactic()) learned++;
        Assert.Equal(2 * 4, learned);
        Assert.Equal(4, force.GetTacticLv("燃烧弹"));
        Assert.Contains(19, game.worldData.plotNeedHappen);
        // Only factions past the first two can be met by chance.
        Assert.True(events.GetRandomDiplomacy());
        Assert.False(events.GetRandomDiplomacy());
        Assert.True(game.worldData.diplomacyForceData[2].unlocked);
        Assert.False(game.worldData.diplomacyForceData[1].unlocked);
    }

    [Fact]
    public void BigFailurePunishesWithOneOfItsKindsScaledByTheRate()
    {
        GameBoot.Boot();
        var game = World(dangerLv: 5, treasureLv: 3);
        var events = EventScene(out _);
        ForceData force = RePlayer.Instance.PlayerData;
        force.money = force.supply = 100;

        BigFailPunishmentType kind = events.BigFailPunishment(BigFailPunishmentType.LoseMoney | BigFailPunishmentType.LoseSupply, 2);

        // 20 to 39 at danger 5, doubled, from the one kind picked.
        float lost = kind == BigFailPunishmentType.LoseMoney ? 100 - force.money : 100 - force.supply;
        Assert.InRange(lost, 40, 78);
        Assert.Equal(200 - lost, force.money + force.supply);
        // Level punishments take at least one level, and the rate rounded.
        Assert.Equal(BigFailPunishmentType.LoseTreasureLv, events.BigFailPunishment(BigFailPunishmentType.LoseTreasureLv, 0.4f));
        Assert.Equal(2, game.worldData.playerPoint.treasureLv);
        events.BigFailPunishment(BigFailPunishmentType.AddDangerLv, 2.6f);
        Assert.Equal(8, game.worldData.playerPoint.dangerLv);
        // A call that names no punishment has none to pick.
        Assert.ThrowsAny<System.ArgumentOutOfRangeException>(() => events.BigFailPunishment(0));
    }

    [Fact]
    public void EventBuffsJoinTheTeamWithTheirEffectsAndRunOutWithTheHours()
    {
        GameBoot.Boot();
        var game = World();
        var events = EventScene(out _);
        ForceData force = RePlayer.Instance.PlayerData;

        // Machine tool choice 5 on a success: strong ammunition for 12 hours.
        HeroBuffData ammo = events.EventAddBuffManager("强力弹药", 12);
        Assert.Contains(ammo, force.teamBuff);
        Assert.Equal(0.1f, ammo.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.atkMulti], 5);
        // Without hours the data's own time holds; a level multiplies the effect.
        Assert.Equal(12, events.EventAddBuffManager("惊悚").time);
        Assert.Equal(0.15f, events.EventAddBuffManager("战神", 24, 3).speAddData.heroSpeAddData[(int)HeroSpeAddDataType.atkMulti], 5);
        HeroBuffData forever = events.EventAddBuffManager("机体自愈", 999);

        game.ChangeHour(6);
        Assert.Equal(6, ammo.time, 3);
        game.ChangeHour(7);
        Assert.DoesNotContain(ammo, force.teamBuff);
        Assert.Contains(forever, force.teamBuff);
        // Every buff that an event names is in the scene's data.
        foreach (string name in new[] { "强酸弹药", "隐形药剂", "陈年佳酿", "精力充沛", "振奋", "校准枪械", "修补护甲", "轻量护具", "超级精炼", "镇静止痛", "肾上腺素", "嗜血狂暴" })
            Assert.Contains(events.eventBuffData, b => b.name == name);
    }
}
