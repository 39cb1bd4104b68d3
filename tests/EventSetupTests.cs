using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static AreaPlanTests;

public class EventSetupTests
{
    internal static EventChoice Choice(string text, string handler, int effectAttri = 0, EventChoiceHardLevel hardLevel = EventChoiceHardLevel.VeryEasy, GetResource cost = null, int leftTimes = 0)
    {
        return new EventChoice { choiceText = text, callSpeFuc = handler, effectAttri = effectAttri, hardLevel = hardLevel, costResource = cost ?? new GetResource(), leftTimes = leftTimes };
    }

    /// <summary>A choice that skips the roll and hands its parameter, if any, to its handler.</summary>
    internal static EventChoice Quick(string text, string handler, string param = "")
    {
        EventChoice choice = Choice(text, handler);
        choice.quickReact = true;
        choice.callSpeFucParam = param;
        return choice;
    }

    /// <summary>A scenario as an event prefab holds it.</summary>
    internal static EventDescribeAndChoiceData Scenario(string name, params EventChoice[] choices)
    {
        return new EventDescribeAndChoiceData
        {
            eventName = name, baseDescribe = new[] { name }, eventChoices = choices, randomSprite = new Sprite[0], randomSkin = new string[0],
            meetSound = "", meetFuc = "", endFuc = "", meetPlayerSpeak = "", meetSelfSpeak = "", autoSelfSpeak = "", startAnim = "",
            randomEventObj = new GameObject[0], bindingEventObj = new GameObject[0], randomAutoSelfSpeak = new List<string>(), randomTalkText = new List<string>()
        };
    }

    /// <summary>An event prefab's point: its data is set, then it wakes as the copy enters a background.</summary>
    internal static EventPointData Point(System.Action<EventPointData> prefabData, params EventDescribeAndChoiceData[] scenarios)
    {
        var go = new GameObject("EventPoint");
        go.transform.parent = new GameObject("BackGround").transform;
        go.SetActive(false);
        var point = go.AddComponent<EventPointData>();
        point.allEventData.AddRange(scenarios);
        prefabData?.Invoke(point);
        go.SetActive(true);
        return point;
    }

    [Fact]
    public void PointBuildsItsScenarioWithOddsAndCostFromDangerDifficultyAndStanding()
    {
        GameBoot.Boot();
        var game = World(dangerLv: 2);
        game.worldData.gameDifficulty = 0;
        game.worldData.resistStrength = 40;
        Awoken<LocalEventController>();
        EventChoice search = Choice("搜索", "SearchForItem", effectAttri: 1, hardLevel: EventChoiceHardLevel.Normal, cost: new GetResource(1, 10), leftTimes: 2);
        EventChoice leave = Choice("离开", "EventEnd");
        // The second scenario asks for danger 5, so a point at danger 2 always opens the first.
        EventDescribeAndChoiceData armory = Scenario("军火库", Choice("攻击", "AttackEnemy", 1));
        armory.minDangerLv = 5;
        var point = Point(p => { p.randomEventID = new List<int> { 0, 1 }; p.ManageCostByResistStrength = true; },
            Scenario("废弃房屋", search, leave), armory);

        Assert.Same(point.allEventData[0], point.nowEventData);
        Assert.Equal(LTLocalization.GetText("搜索"), search.choiceText);
        Assert.Equal(2, search.nowLeftTimes);
        // Normal gives 20 to 29, and difficulty 0 at danger 2 adds 5; danger plus difficulty 2 gives a rate of 4 to 4.5.
        Assert.InRange(search.baseChance, 25, 34);
        Assert.InRange(search.effectRate, 4f, 4.5f);
        // 10 supply, 50% more at danger 2, times 2 - 0.4 for a standing of 40.
        Assert.Equal(1, search.realCostResource.sourceID);
        Assert.Equal(24, search.realCostResource.num);
        // A choice with no attribute keeps no odds and costs nothing.
        Assert.Equal(0, leave.baseChance);
        Assert.Equal(0, leave.realCostResource.num);
        Assert.True(point.inited);
    }

    [Fact]
    public void DamagedBurningOrRaidedPointShowsItsStateBeforeTheScenario()
    {
        GameBoot.Boot();
        var game = World(dangerLv: 2);
        Awoken<LocalEventController>();

        // Damage is rolled first and rules out fire and raiders.
        var broken = Point(p => { p.brokenRate = 1; p.canOnFire = true; p.robberAttackRate = 1; }, Scenario("仓库", Choice("搜索", "SearchForItem", 1)));
        Assert.True(broken.isBroken && !broken.isOnFire && !broken.haveRobberAttack);
        Assert.Same(broken.brokenEvent, broken.nowEventData);
        Assert.Equal(new[] { "FixBrokenEvent", "FixBrokenEvent", "FixBrokenEvent", "TearBrokenEvent" }, broken.nowEventData.eventChoices.Select(c => c.callSpeFuc));
        Assert.Equal(new[] { EventChoiceHardLevel.VeryHard, EventChoiceHardLevel.Normal, EventChoiceHardLevel.VeryEasy, EventChoiceHardLevel.Easy }, broken.nowEventData.eventChoices.Select(c => c.hardLevel));
        // Repairs cost 5, 10 and 15 supply, half as much again at danger 2.
        Assert.Equal(new float[] { 8, 15, 22, 0 }, broken.nowEventData.eventChoices.Select(c => c.realCostResource.num));

        // Without a hangar the fire offers salvage and putting it out, which leads back to the scenario.
        var burning = Point(p => { p.canOnFire = true; p.isOnFire = true; }, Scenario("仓库", Choice("搜索", "SearchForItem", 1)));
        Assert.Same(burning.putoutFireEvent, burning.nowEventData);
        Assert.Equal(new[] { "SearchOnFire", "PutOutFire" }, burning.nowEventData.eventChoices.Select(c => c.callSpeFuc));
        Assert.Equal(-1, burning.nowEventData.eventChoices[1].successEventID);
        Assert.NotNull(burning.eventFire);
        game.worldData.campBuildingLv[5] = 0;
        burning.SetNowEvent(0);
        Assert.Equal("AirplaneHelpPutOutFire", burning.nowEventData.eventChoices[2].callSpeFuc);
        Assert.Equal(2, burning.nowEventData.eventChoices[2].realCostResource.num);

        // Losing to raiders jumps back to the scenario; once they are gone it shows plainly.
        var raided = Point(p => p.robberAttackRate = 1, Scenario("仓库", Choice("搜索", "SearchForItem", 1)));
        Assert.Same(raided.robberAttackEvent, raided.nowEventData);
        Assert.Equal(new[] { "FightRobberAttack", "SneakFightRobberAttack", "ThreatenRobberAttack", "LeaveRobberAttack" }, raided.nowEventData.eventChoices.Select(c => c.callSpeFuc));
        Assert.Equal(0, raided.enemyLoseForceJumpEventID);
        raided.haveRobberAttack = false;
        raided.SetNowEvent(0);
        Assert.Same(raided.allEventData[0], raided.nowEventData);
    }

    [Fact]
    public void GodPointPricesItsSacrificesByItsGod()
    {
        GameBoot.Boot();
        var game = World(dangerLv: 0);
        Awoken<LocalEventController>();

        var shrine = Point(p => p.GodRelated = true, Scenario("神坛", Choice("献祭", "SacrificeForGod"), Choice("大献祭", "SacrificeForGodBig")));

        GetResource price = game.godData[shrine.GodID].sacCostResource;
        Assert.Equal(price.sourceID, shrine.nowEventData.eventChoices[0].realCostResource.sourceID);
        Assert.Equal(price.num, shrine.nowEventData.eventChoices[0].realCostResource.num);
        Assert.Equal(price.num * 2, shrine.nowEventData.eventChoices[1].realCostResource.num);
    }
}
