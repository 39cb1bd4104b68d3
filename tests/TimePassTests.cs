/*
 * Tests how time passes in the world. ChangeHour advances the clock and runs everything measured
 * in hours or days: incomes and supply use, morale, dismissed heroes, weekly and fortnightly
 * refreshes, and all the hour-based timers. The trip test opens the move confirmation from a point
 * click, confirms it, then calls the private per-frame move method by reflection to compare the
 * hours driven with the hours the menu showed. The last test runs the QuickPassTime coroutine over
 * EngineLoop frames. Every test works on the shared RePlayer and world singletons that MakeWorld
 * or NewWorld set up.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameBoot;
using static WorldMapTests;

public class TimePassTests
{
    [Fact]
    public void ChangeHourRollsTheDayPaysIncomesEatsSupplyAndRefreshesWeekly()
    {
        var game = NewWorld();
        var w = game.worldData;
        var pd = RePlayer.Instance.PlayerData;
        pd.moneyPerDay = 10; pd.supplyPerDay = 6; pd.oilPerDay = 2;
        pd.SupplyCostPerDay = 8; pd.supply = 20;
        w.resistStrength = 70; // incomes x1.2
        pd.buildingResistStrengthPerDay = 1; pd.heroResistStrengthPerDay = 0.5f;
        var doomed = new HeroData { name = "D", StrengthPerDayAfterDismiss = 0.5f };
        doomed.woundState.Injury = doomed.woundState.Infect = doomed.woundState.Fracture = 99.9f;
        pd.dismissedHeros.Add(doomed);
        w.freeGambleTime = 0;
        w.day = 6; w.hour = 20;

        // Six hours from day 6, 20:00 cross midnight into day 7, 02:00. Crossing into day 7 also
        // runs the weekly refresh.
        game.ChangeHour(6);

        Assert.Equal((7, 2f), (w.day, w.hour));
        // At x1.2, incomes of 10, 6 and 2 become 12, 7.2 and 2.4, asserted as the whole amounts
        // 12, 7 and 2. Supply also pays the day's 8: 20 + 7 - 8 = 19.
        Assert.Equal((12f, 20 + 7 - 8f, 2f), (pd.money, pd.supply, pd.oil));
        // the dismissed hero dies at the front and his daily morale goes with him
        Assert.True(doomed.dead);
        Assert.Contains(doomed, pd.deadHeros);
        Assert.Empty(pd.dismissedHeros);
        Assert.Equal(71f, w.resistStrength, 3);
        // the weekly refresh
        Assert.True(w.govArmyCanMove);
        Assert.Equal(1, w.freeGambleTime);
        // Each slot up to maxSimpleMissionCount must hold a named mission with time left.
        Assert.All(w.SimpleMissions.GetRange(0, w.maxSimpleMissionCount), m => Assert.True(m.name != string.Empty && m.leftHours > 0f)); // the open slots
        Assert.InRange(w.localPoints.Count(p => p.speCampEventID == 0), 50, 69);
        Assert.InRange(w.localPoints.Count(p => p.haveCaravan), 20, 24);
        Assert.Equal(1, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData3"));

        // a day short of supply: morale pays 5% of the lack and the stock is emptied
        pd.moneyPerDay = pd.supplyPerDay = pd.oilPerDay = 0;
        pd.supply = 2;
        game.ChangeHour(24);
        Assert.Equal(8, w.day);
        Assert.Equal(0f, pd.supply);
        // Supply of 2 against a cost of 8 lacks 6, and 5% of that is 0.3 off morale. Building
        // morale adds 1: 71 + 1 - 0.3.
        Assert.Equal(71f + 1f - 0.3f, w.resistStrength, 3);

        // every second week the government raises the lowest danger
        w.day = 13; w.hour = 23;
        // 23:00 on day 13 plus one hour rolls into day 14, which raises the danger floor to 1 and
        // posts a newspaper entry.
        game.ChangeHour(1);
        Assert.Equal(1, w.minDangerLv);
        Assert.Contains(w.newspaperEventTimeLine, n => n.title == "政府军加强戒备");
    }

    [Fact]
    public void ChangeHourRunsTheTimersOfMissionsHospitalPracticeBuffsAndUpgrades()
    {
        var game = MakeWorld();
        var w = game.worldData;
        var pd = RePlayer.Instance.PlayerData;
        w.hour = 8;
        var worker = new HeroData { name = "W" };
        w.SimpleMissions[0] = new ReSimpleMissionData { name = "收集补给", leftHours = 3, workingHero = worker };
        var patient = new HeroData { name = "P", locked = true };
        patient.woundState.Injury = 4;
        pd.medCureHero[1] = patient;
        var trainee = new HeroData { name = "T", locked = true };
        pd.practiceHero = trainee; pd.practiceSpeID = 0; pd.practiceLeftTime = 0.2f;
        var shortBuff = new HeroBuffData { name = "短", time = 4 };
        var longBuff = new HeroBuffData { name = "长", time = 999 };
        pd.teamBuff.Add(shortBuff); pd.teamBuff.Add(longBuff);
        w.campBuildingUpgradeLeftTime[1] = 5;
        w.carSkillData.cd = 10;
        var sent = new HeroData { name = "S", locked = true, lockLeftTime = 0.1f, lockReason = "派遣中" };
        var idle = new HeroData { name = "I", lockLeftTime = 2 };
        pd.heros.Add(sent); pd.heros.Add(idle);
        game.AddNewspaperEventTimeLine("革命进行时", 3);

        // Five hours pass from 08:00. Each timer set above is chosen to finish within them or to
        // outlast them.
        game.ChangeHour(5);

        Assert.Equal(13f, w.hour);
        // The simple mission's 3 hours run out and stop at 0.
        Assert.Equal(0f, w.SimpleMissions[0].leftHours);
        // 5 hours in hospital heal 5 x HospitalCureRate 2 = 10 wound: cured, bed freed
        Assert.Equal(0f, patient.woundState.CountTotalWound());
        Assert.False(patient.locked);
        Assert.Null(pd.medCureHero[1]);
        // 0.2 days of practice are over: the trained value is added
        Assert.Equal(ReGameDataController.Instance.heroSpeDataBase[0].speValue, trainee.baseSpeAddData.heroSpeAddData[0]);
        Assert.False(trainee.locked);
        Assert.Null(pd.practiceHero);
        Assert.Equal(-1, pd.practiceSpeID);
        // A buff with 4 hours left expires, and one with 999 stays.
        Assert.DoesNotContain(shortBuff, pd.teamBuff);
        Assert.Contains(longBuff, pd.teamBuff);
        // The upgrade with 5 hours left completes and its timer is set to -99. The car skill
        // cooldown goes from 10 to 5.
        Assert.Equal(-99f, w.campBuildingUpgradeLeftTime[1]);
        Assert.Equal(5f, w.carSkillData.cd);
        // A locked hero whose lock ends is left at 0 with the finished dispatch reason. An idle
        // hero's 2 hours stop at 0 rather than -3.
        Assert.Equal((0f, "派遣完成"), (sent.lockLeftTime, sent.lockReason));
        Assert.Equal(0f, idle.lockLeftTime);
        // Newspaper time is not clamped: 3 - 5 = -2.
        Assert.Equal(-2f, w.newspaperEventTimeLine[0].leftTime);
    }

    [Fact]
    public void TripTakesTheHoursItWasEstimatedAtAndBurnsOil()
    {
        var game = NewWorld();
        var w = game.worldData;
        var pd = RePlayer.Instance.PlayerData;
        // the scene objects that a trip works through; nothing else is up over the map
        game.sureMenu = new GameObject("SureMenu", typeof(ClickCallFunction), typeof(TweenScale));
        Child(game.sureMenu, "Text", typeof(UILabel));
        Child(game.sureMenu, "AddInfoGrid", typeof(UIGrid));
        Child(game.sureMenu, "Pic", typeof(UISprite));
        Child(game.sureMenu, "ButtonGrid", typeof(UIGrid));
        Child(game.sureMenu, "ButtonGrid/Cancel");
        RePrefabController.Instance.sureMenuAddInfo = Prefab("SureMenuAddInfo", typeof(UILabel));
        game.playerIcon = new GameObject("PlayerIcon", typeof(AudioSource), typeof(TweenScale));
        game.moveTargetIcon = new GameObject("MoveTargetIcon");
        game.mapButton = new GameObject("MapButton", typeof(UIButton));
        for (int i = 0; i < 3; i++)
        {
            game.backGroundNow[i] = new GameObject("BackGroundNow" + i);
            game.backGroundNext[i] = new GameObject("BackGroundNext" + i);
        }
        RePlayer.Instance.speShowPanel.SetActive(false);
        var news = GameBoot.Add<NewspaperController>();
        news.newspaperUI = new GameObject("NewspaperUI"); news.newspaperUI.SetActive(false);
        news.campeventUI = new GameObject("CampEventUI"); news.campeventUI.SetActive(false);
        var plot = GameBoot.Add<PlotController>();
        plot.plotUI = new GameObject("PlotUI"); plot.plotUI.SetActive(false);
        LocalEventController.Instance.stuffUI = new GameObject("StuffUI"); LocalEventController.Instance.stuffUI.SetActive(false);
        news.enabled = plot.enabled = false;

        pd.carData.speed = 1; pd.carData.oilCost = 1; pd.oil = 10;
        w.hour = 0; w.nextTravelCostOil = 1;
        var start = w.playerPoint;
        game.playerIcon.transform.localPosition = game.localPointsFull[start.pointId].icon.transform.localPosition;
        // The target is the neighbour that PointDistance finds nearest, which keeps the trip
        // short.
        int target = start.roads.OrderBy(r => game.PointDistance(start, w.localPoints[r.nextPointID])).First().nextPointID;

        game.LocalIconClicked(target);
        var text = game.sureMenu.transform.Find("Text").GetComponent<UILabel>().text;
        // The menu text shows the estimated hours after "[b]" and before the localized hour word.
        var shown = float.Parse(text.Substring(text.IndexOf("[b]") + 3).Split(LTLocalization.GetText("小时"))[0]);
        Assert.Equal(("LocalIconClickedSured", target.ToString()), (game.sureMenu.GetComponent<ClickCallFunction>().fucName, game.sureMenu.GetComponent<ClickCallFunction>().fucParam));

        // Confirming starts the trip: the player has no current point, and targetPoint is the
        // chosen one.
        game.LocalIconClickedSured(target.ToString());
        Assert.Null(w.playerPoint);
        Assert.Same(game.localPointsFull[target], game.targetPoint);

        // drive as LateUpdate does, frame by frame, up to the frame before arrival (this trip has had
        // its road event: no car fight stops it)
        game.middleRoadEventHappened = true;
        var drive = typeof(ReGameController).GetMethod("ManagePlayerMoveOnBigMap", BindingFlags.NonPublic | BindingFlags.Instance);
        var to = game.targetPoint.icon.transform.localPosition;
        // Distance covered per frame, the pace the travelled hours are measured against.
        float step = Time.deltaTime * GlobalData.BaseTravelSpeed * game.RoadTypeData[game.nowRoad.roadType].speedRate;
        int frames = 0;
        // Frames are driven until the icon is within 20 units of the target, so the arrival frame
        // itself never runs.
        while (Vector3.Distance(game.playerIcon.transform.localPosition, to) > 20f)
        {
            drive.Invoke(game, null);
            frames++;
            Assert.True(game.playerMoving);
        }
        // the hours on the road are the hours the sure menu told (to its rounding) at the same pace
        float hoursPerFrame = Time.deltaTime * GlobalData.BaseTravelTimeScale[0];
        Assert.Equal(frames * hoursPerFrame, w.hour, 3);
        // The hours still left are the remaining distance in frames times hours per frame. With
        // those added, the total must be within half an hour of the estimate shown.
        float left = Vector3.Distance(game.playerIcon.transform.localPosition, to) / step * hoursPerFrame;
        Assert.InRange(w.hour + left, shown - 0.5f, shown + 0.5f);
        // the first unit of oil goes after 1 second of driving, the next each 1.5 seconds
        float driven = frames * Time.deltaTime;
        // For example, 2.8 s of driving burns 1 + (int)(1.8 / 1.5) = 2 units, leaving 8.
        Assert.Equal(10 - (driven < 1 ? 0 : 1 + (int)((driven - 1) / 1.5f)), pd.oil);

        // out of oil the truck crawls at a fifth of the speed
        pd.oil = 0;
        var from = game.playerIcon.transform.localPosition;
        drive.Invoke(game, null);
        // With no oil a frame covers a fifth of the normal step, and oil stays at 0 instead of
        // going negative.
        Assert.Equal(step * 0.2f, Vector3.Distance(from, game.playerIcon.transform.localPosition), 3);
        Assert.Equal(0f, pd.oil);
    }

    [Fact]
    public void QuickPassTimeRunsTheHoursOverFrames()
    {
        var game = MakeWorld();
        game.worldData.hour = 8;

        // QuickPassTime runs as a coroutine, so the hours advance frame by frame rather than in
        // one call.
        LocalEventController.Instance.StartCoroutine(game.QuickPassTime(6f));
        EngineLoop.Run(30);
        // After 30 frames only part of the 6 hours has passed.
        Assert.InRange(game.worldData.hour, 9f, 13f);
        EngineLoop.Run(40);
        // After 40 more frames the full 6 hours have passed: 8 + 6 = 14.
        Assert.Equal(14f, game.worldData.hour, 3);
    }
}
