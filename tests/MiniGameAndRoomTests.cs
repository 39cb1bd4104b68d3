using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static AreaPlanTests;
using static EventChoiceTests;
using static EventSetupTests;

public class MiniGameAndRoomTests
{
    static EventChoice Book(string name)
    {
        EventChoice choice = Choice(name, "ReadBook");
        choice.callSpeFucParam = name;
        return choice;
    }

    /// <summary>The roll's result reaches the controller as DoingStuff hands it on for the picked choice.</summary>
    static void Resolve(LocalEventController events, int choice, EventInteractResult result)
    {
        events.eventChoiceSelectedID = choice;
        EventChoice picked = events.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[choice];
        events.LocalEventResultManager(picked.callSpeFuc, result);
    }

    [Fact]
    public void ArmWrestlingMovesTheWinByTheStaminaGapUntilOneSideWins()
    {
        GameBoot.Boot();
        World();
        var events = EventScene(out _);
        var point = Point(p => p.wristData = new WristData { round = 1, winPercent = 50, playerStamina = 100, enemyStamina = 60, strHardID = 2, conHardID = 2 },
            Scenario("腕力比拼", Quick("开始比赛", "StartWrist")));
        events.EventStart(point.gameObject);

        events.EventButtonClicked(events.eventButton[0]);

        Assert.Same(point.wristEvent, point.nowEventData);
        Assert.Equal(new[] { "WristUseStr", "WristUseCon" }, point.nowEventData.eventChoices.Take(2).Select(c => c.callSpeFuc));
        // A strength push of 4 to 6 with 40 stamina more goes 120% further.
        Resolve(events, 0, EventInteractResult.Success);
        Assert.Contains(point.wristData.winPercent - 50, new[] { 9, 11, 13 });
        Assert.Equal(2, point.wristData.round);
        Assert.InRange(point.wristData.playerStamina, 94, 96);
        // With far more stamina a lost endurance round (1 or 2) is at most halved, yet always costs a point.
        for (int i = 0; i < 8; i++)
        {
            point.wristData.winPercent = 50;
            point.wristData.playerStamina = 90;
            point.wristData.enemyStamina = 10;
            Resolve(events, 1, EventInteractResult.Fail);
            Assert.Equal(49, point.wristData.winPercent);
        }
        // Past 100 the player wins the match and the event ends.
        point.wristData.winPercent = 99;
        Resolve(events, 0, EventInteractResult.Success);
        Assert.Equal(1, events.wirstTestSuccessCount);
        Assert.Null(events.nowEventObject);
    }

    [Fact]
    public void StatBookTeachesTheLeaderOnceAndABigSuccessDoublesIt()
    {
        GameBoot.Boot();
        World(dangerLv: 2);
        var events = EventScene(out HeroData hero);
        var shelf = Point(null, Scenario("书架", Book("健身并不难"), Book("旧报纸合订本")));

        events.EventStart(shelf.gameObject);
        Resolve(events, 0, EventInteractResult.BigSuccess);

        Assert.Equal(2, hero.baseSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.str]);
        Assert.Contains("健身并不难", hero.bookReaded);
        Assert.Null(events.nowEventObject);
        // Read again it teaches nothing, and the shelf stays open for another pick.
        events.EventStart(shelf.gameObject);
        Resolve(events, 0, EventInteractResult.Success);
        Assert.Equal(2, hero.baseSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.str]);
        Assert.NotNull(events.nowEventObject);
        // A plain book gives the squad the base experience of the point.
        Resolve(events, 1, EventInteractResult.Success);
        Assert.Equal(8 * hero.GetDangerExpRate(), hero.exp, 3);
    }

    [Fact]
    public void HagglingLockPicksAndPotionsChangeOddsCostsAndRewards()
    {
        GameBoot.Boot();
        World(dangerLv: 0);
        var events = EventScene(out _);
        ForceData force = RePlayer.Instance.PlayerData;

        // Haggling rescales what each choice costs: never below one, and free stays free.
        var trader = Point(null, Scenario("商人", Quick("砍价", "TalkNPCCheaper"),
            Quick("买", "BuyItem"), Quick("买", "BuyItem"), Quick("买", "BuyItem")));
        EventChoice[] wares = trader.nowEventData.eventChoices;
        wares[1].realCostResource.num = 10;
        wares[2].realCostResource.num = 3;
        wares[3].realCostResource.num = 1;
        events.EventStart(trader.gameObject);
        Resolve(events, 0, EventInteractResult.BigSuccess);
        Assert.Equal(new float[] { 0, 5, 2, 1 }, wares.Select(c => c.realCostResource.num));
        Resolve(events, 0, EventInteractResult.BigFail);
        Assert.Equal(new float[] { 0, 6, 2, 1 }, wares.Select(c => c.realCostResource.num));
        events.EventEnd();

        // Lock test: calming down eases the pick, and the prize grows with the square of the safes opened.
        var locker = Point(null, Scenario("保险柜", Choice("开锁", "LockPickTestLocker", 2), Quick("冷静", "MakeLockPickEasy"), Quick("领奖", "GetFinalResult")));
        events.EventStart(locker.gameObject);
        int chance = locker.nowEventData.eventChoices[0].baseChance;
        Resolve(events, 1, EventInteractResult.Success);
        Assert.Equal(chance + 10, locker.nowEventData.eventChoices[0].baseChance);
        Resolve(events, 0, EventInteractResult.Success);
        Resolve(events, 0, EventInteractResult.BigSuccess);
        Resolve(events, 2, EventInteractResult.Success);
        // Two safes earn a prize of nothing, which still pays the least coin; three earn the base.
        Assert.Equal(1, force.tempMoney);
        Resolve(events, 0, EventInteractResult.Success);
        Resolve(events, 2, EventInteractResult.Success);
        Assert.True(force.tempMoney > 10);
        events.EventEnd();

        // Three ingredients in the right order brew a lasting potion, then the table closes.
        var table = Point(null, Scenario("药剂台", Quick("A", "AddPotion"), Quick("B", "AddPotion"), Quick("C", "AddPotion")));
        events.EventStart(table.gameObject);
        Resolve(events, 2, EventInteractResult.Success);
        Resolve(events, 1, EventInteractResult.Success);
        Assert.NotNull(events.nowEventObject);
        Resolve(events, 0, EventInteractResult.Success);
        Assert.Equal(999, force.teamBuff.Single(b => b.name == "超级精炼").time);
        Assert.Empty(table.AddPotionList);
        Assert.Null(events.nowEventObject);
    }

    [Fact]
    public void RoomFurnitureGetsDistinctChoicesOfItsKind()
    {
        GameBoot.Boot();
        var rooms = GameBoot.Add<RoomController>();
        var target = Scenario("家具");
        for (int i = 0; i < 10; i++)
        {
            rooms.GenerateMachineToolChoice(target);
            Assert.InRange(target.eventChoices.Length, 2, 4);
            Assert.All(target.eventChoices, c => Assert.True(c.callSpeFuc == "StartMachineTool" && new[] { 1, 3, 4 }.Contains(c.effectAttri) && c.hardLevel >= EventChoiceHardLevel.Easy && c.endEventType == EndEventType.EndEvent));
            Assert.Equal(target.eventChoices.Length, target.eventChoices.Select(c => c.callSpeFucParam).Distinct().Count());

            rooms.GenerateExperimentChoice(target);
            Assert.InRange(target.eventChoices.Length, 3, 4);
            Assert.All(target.eventChoices, c => Assert.True(c.callSpeFuc == "StartExperiment" && new[] { 2, 3, 5 }.Contains(c.effectAttri) && c.hardLevel >= EventChoiceHardLevel.Easy && c.hardLevel <= EventChoiceHardLevel.Hard));
            Assert.Equal(target.eventChoices.Length, target.eventChoices.Select(c => c.callSpeFucParam).Distinct().Count());

            rooms.GenerateConsoleDeskChoice(target);
            Assert.Equal(4, target.eventChoices.Select(c => c.callSpeFucParam).Distinct().Count());
            Assert.All(target.eventChoices, c => Assert.True(c.callSpeFuc == "StartConsole" && c.simpleTimeBar && int.Parse(c.callSpeFucParam) < 8));

            // A shelf holds four different books, at least one good, one plain and one bad.
            rooms.GenerateBookChoice(target);
            List<string> books = target.eventChoices.Select(c => c.callSpeFucParam).ToList();
            Assert.Equal(4, books.Distinct().Count());
            Assert.Contains(books, ReGameDataController.Instance.reGoodBookData.Contains);
            Assert.Contains(books, ReGameDataController.Instance.reNormalBookData.Contains);
            Assert.Contains(books, ReGameDataController.Instance.reBadBookData.Contains);
            Assert.All(target.eventChoices, c => Assert.Equal("ReadBook", c.callSpeFuc));
        }
    }
}
