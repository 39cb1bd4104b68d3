/*
 * Tests the truck's two timed skills and the plane's part upgrades against a small world built by
 * helper methods. The first test presses the scan and turbo buttons and checks which points get
 * revealed, the cooldowns and durations those skills store, and the texts built from them. The
 * second drives the plane screen's upgrade button and checks the prices, the hangar's level cap
 * and the rates an upgrade raises. Both tests read their results straight from the shared world
 * data and player data after each call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarSkillTests
{
    [Fact]
    public void ScanRevealsPointsInRangeAndTurboSpeedsTheTruck()
    {
        // Builds a world of five points. The asserts below pair the points at 150 and 199 with
        // being seen, and the points at 250 and 800 with staying hidden.
        var game = MissionTests.World((0, 0, 0), (800, 0, 12), (150, 0, 0), (199, 0, 12), (250, 0, 0));
        GameBoot.Add<MapController>().enabled = false;
        game.playerIcon = new GameObject("PlayerIcon");
        // Gives the player icon a named child with a sprite and tweens, and gives each point icon
        // a TweenAlpha, so the scan has these components to animate.
        GameBoot.Child(game.playerIcon, "ScanSpe", typeof(UISprite), typeof(TweenScale), typeof(TweenAlpha));
        foreach (var p in game.localPointsFull) p.icon.AddComponent<TweenAlpha>();
        var w = game.worldData;
        // Level 10 on plane part 1 is what takes 10% off the scan cooldown checked below.
        w.planeSkillData.partLv[1] = 10;

        game.ScanButtonClicked();
        var points = w.localPoints;
        // Within 200: danger 0 is always spied out (0.5 x 2), danger 12 never (2 - 0.18 x 12 < 0).
        Assert.True(points[2].seen && points[2].dangerLvSeen && points[2].treasureLvSeen && points[2].buildingTypeSeen && points[2].speLocalBuffSeen);
        Assert.True(points[3].seen);
        Assert.False(points[3].dangerLvSeen || points[3].treasureLvSeen || points[3].buildingTypeSeen || points[3].speLocalBuffSeen);
        Assert.False(points[4].seen || points[1].seen);
        Assert.Equal(7 * 24 * 0.9f, w.planeSkillData.cd, 3);        // 7 days less 1% a level of part 1
        // The 151.2 hours stored are shown as 6.3 days, so the scan text turns hours into days
        // with one decimal.
        Assert.Equal(LTLocalization.GetText("冷却时间") + "6.3" + LTLocalization.GetText("天"), game.GetScanCDText(false));

        // At level 50 on car part 0 the turbo lasts 12 × 1.5 = 18 hours. The two add rates set
        // next are copied into the car's temporary speed and oil changes.
        w.carSkillData.partLv[0] = 50;
        RePlayer.Instance.PlayerData.turboSpeedAddRate = 0.3f;
        RePlayer.Instance.PlayerData.turboOilCostAddRate = 0.5f;
        game.TurboButtonClicked();
        Assert.Equal(18f, w.carSkillData.leftTime);                    // 12 hours + 1% a level of part 0
        Assert.Equal(7 * 24f, w.carSkillData.cd);
        Assert.Equal((0.3f, 0.5f), (RePlayer.Instance.PlayerData.carData.tempSpeedChange, RePlayer.Instance.PlayerData.carData.tempOilCostChange));
        // The popup gives the 18 hours as 0.75 days, shown as 0.8.
        Assert.EndsWith("0.8" + LTLocalization.GetText("天"), PopInfoManager.Instance.infoList.GetComponentInChildren<UILabel>().text);
        var describe = game.GetTurboDescribe(false);
        Assert.StartsWith("(" + LTLocalization.GetText("冷却") + " 7" + LTLocalization.GetText("天") + ")", describe);
        // A speed rate of 0.3 is written as +30km/h and an oil rate of 0.5 as +50%.
        Assert.Contains(LTLocalization.GetText("卡车速度") + "+30km/h", describe);
        Assert.Contains(LTLocalization.GetText("卡车油耗") + "+50%", describe);
        Assert.EndsWith(LTLocalization.GetText("持续时间") + "18" + LTLocalization.GetText("小时"), describe);
        w.carSkillData.cd = 5;
        // With 5 hours left the turbo text stays in hours, while the scan's 151.2 hours were shown
        // in days.
        Assert.Equal(LTLocalization.GetText("冷却时间") + "5" + LTLocalization.GetText("小时"), game.GetTurboCDText(false));
    }

    [Fact]
    public void PlaneUpgradeCostsFivePlusTheLevelUpToTheHangarCap()
    {
        GameBoot.Boot();
        var game = GameBoot.Add<ReGameController>();
        game.enabled = false;
        var player = GameBoot.Add<RePlayer>();
        player.enabled = false;
        var data = player.PlayerData;
        NewspaperTests.Hud();
        var plane = GameBoot.Add<PlaneUIController>();
        plane.parts = new GameObject("Parts");
        GameBoot.Child(plane.parts, "Skill", typeof(SimpleDetailText));
        GameBoot.Child(plane.parts, "Skill/State", typeof(UILabel));
        GameBoot.Child(plane.parts, "Skill/CdCover", typeof(UISprite));
        GameBoot.Child(plane.parts, "Skill/HighLight", typeof(UISprite));
        // Each of the four part rows gets a level label, an effect label, an upgrade button and a
        // cost label named 10 plus the row index, which is the path the local Cost helper reads
        // back.
        for (int i = 0; i < 4; i++)
        {
            GameBoot.Child(plane.parts, i + "/Lv", typeof(UILabel));
            GameBoot.Child(plane.parts, i + "/Effect", typeof(UILabel));
            GameBoot.Child(plane.parts, i + "/Upgrade", typeof(UIButton));
            GameBoot.Child(plane.parts, i + "/Upgrade/Label", typeof(UILabel));
            GameBoot.Child(plane.parts, i + "/Upgrade/Resource/" + (10 + i), typeof(UILabel));
        }
        UILabel Cost(int i) => plane.parts.transform.Find(i + "/Upgrade/Resource/" + (10 + i)).GetComponent<UILabel>();
        var w = game.worldData;
        w.campBuildingLv[5] = 0;                 // the hangar caps parts at level 10
        w.planeSkillData.partLv[2] = 8;
        data.money = 50;

        EngineLoop.Frame();
        // Level 0 costs x5 and level 8 costs x13, which is the five-plus-level price in the test
        // name.
        Assert.Equal("x5", Cost(0).text);
        Assert.Equal("x13", Cost(2).text);
        Assert.True(plane.parts.transform.Find("2/Upgrade").GetComponent<UIButton>().isEnabled);

        // Shift tries five times: levels 8 and 9 cost 13 + 14, then the cap stops it.
        Input.SetKey(KeyCode.LeftShift, true);
        plane.UpgradeButtonClicked(plane.parts.transform.Find("2/Upgrade").gameObject);
        Input.SetKey(KeyCode.LeftShift, false);
        Assert.Equal(10, w.planeSkillData.partLv[2]);
        // 50 less 13 and 14 leaves 23.
        Assert.Equal(23f, data.money);
        Assert.Equal(1.04f, data.scanRate, 4);
        EngineLoop.Frame();
        // At the cap the label shows the building-level text and the button turns off, even with
        // money left.
        Assert.Equal(LTLocalization.GetText("建筑等级不足"), plane.parts.transform.Find("2/Upgrade/Label").GetComponent<UILabel>().text);
        Assert.False(plane.parts.transform.Find("2/Upgrade").GetComponent<UIButton>().isEnabled);

        // Part 3 raises the spy rate; then the money for level 5 (9) is lacking.
        w.planeSkillData.partLv[3] = 3;
        data.money = 16;
        plane.UpgradeButtonClicked(plane.parts.transform.Find("3/Upgrade").gameObject);
        plane.UpgradeButtonClicked(plane.parts.transform.Find("3/Upgrade").gameObject);
        // 16 less 8 leaves 8, below the 9 that level 5 costs, so the second click changes nothing.
        Assert.Equal((8f, 4, 1.02f), (data.money, w.planeSkillData.partLv[3], data.spyRate));
        EngineLoop.Frame();
        // The cost label turns red because the 8 held is below the 9 asked.
        Assert.Equal(Color.red, Cost(3).color);
    }
}
