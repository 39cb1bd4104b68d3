/*
 * Tests the camp's trading. ReGameController restocks the vending machine and the telephone from
 * the camp building levels and the danger level, and rolls discounts; FreeTradeController turns
 * button clicks into buy and sell amounts priced on the danger level and held within money or
 * stock; RetreatButtonController prices a retreat from the danger level and the fight state and
 * opens the sure menu once money and supply cover it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// A camp with the controllers the restock and trade code use, and one point of the given
    /// danger level serving as both the current and the last point.
    /// </summary>
    static ReGameController Camp(int dangerLv)
    {
        GameBoot.Boot();
        var game = GameBoot.Add<ReGameController>();
        game.campObj = new GameObject("Camp");
        GameBoot.Add<RePlayer>();
        GameBoot.Add<FightController>();
        GameBoot.Add<CampPlayerArmy>();
        GameBoot.AddPopInfo();
        GameBoot.Add<RePrefabController>().faceAtlas = new GameObject("FaceAtlas").AddComponent<UIAtlas>();
        game.worldData.playerPoint = game.worldData.lastPoint = new LocalPoint { dangerLv = dangerLv, treasureLv = 2 };
        return game;
    }

    [Fact]
    public void VendingMachineStocksOneOfEachPerLevelAndTelephoneOffersHeroes()
    {
        var game = Camp(8);
        // ShopItemLv 1 and two restocks, with campBuildingLv[4] at 1 and then at 2.
        RePlayer.Instance.PlayerData.shopItemLv = 1;
        game.worldData.campBuildingLv[4] = 1;
        game.RegenerateShopitem();
        game.worldData.campBuildingLv[4] = 2;
        game.RegenerateShopitem();

        // After the second restock each kind holds 3 items.
        Assert.Equal(3, game.worldData.weaponShopItem.Count);
        Assert.Equal(3, game.worldData.armorShopItem.Count);
        Assert.Equal(3, game.worldData.decorationShopItem.Count);
        Assert.Equal(3, game.worldData.medShopItem.Count);
        // With shopItemLv 1, the medicine levels stay within 0 to 1.
        Assert.All(game.worldData.medShopItem, m => Assert.InRange(m.lv, 0, 1));
        var tabs = PopInfoManager.Instance.infoList.GetComponentsInChildren<UILabel>();
        // Each restock posts one pop-up label, so two restocks leave two, the first the refresh
        // message.
        Assert.Equal(2, tabs.Length);
        Assert.Equal(LTLocalization.GetText("自动贩卖机商品已刷新"), tabs[0].text);

        // Telephone level 3 offers 0 to 2 heroes; danger 8 gives stars 2 to 4.
        game.worldData.campBuildingLv[6] = 3;
        // 40 restocks collect which hero counts occur; 0, 1 and 2 must all show up.
        var counts = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 40; i++)
        {
            game.RegenerateTelephoneItem();
            counts.Add(game.worldData.heroShopItem.Count);
            Assert.All(game.worldData.heroShopItem, h => Assert.InRange(h.star, 2, 4));
        }
        Assert.Equal(new[] { 0, 1, 2 }, counts.OrderBy(c => c));
    }

    [Fact]
    public void DiscountIsUsuallyNoneAndAtMostHalf()
    {
        GameBoot.Boot();
        var d = Enumerable.Range(0, 4000).Select(_ => ReGameController.GetRandomDiscount()).ToList();
        // A discount is either 0 or between 0.01 and 0.5.
        Assert.All(d, x => Assert.True(x == 0f || (x >= 0.01f && x <= 0.5f)));
        // 3000 to 3400 zeros in 4000 draws: about 80 percent give no discount.
        Assert.InRange(d.Count(x => x == 0f), 3000, 3400);
        // 120 to 280 draws above 0.25: about 5 percent.
        Assert.InRange(d.Count(x => x > 0.25f), 120, 280);
    }

    /// <summary>
    /// A + or - button under a parent named after the resource, the shape the trade's click handler
    /// is given.
    /// </summary>
    static GameObject Button(string resource, string name)
    {
        var parent = new GameObject(resource);
        var button = new GameObject(name);
        button.transform.parent = parent.transform;
        return button;
    }

    [Fact]
    public void FreeTradeBuysAtTwentyPlusDangerAndSellsAtFiveWithinStock()
    {
        Camp(3);
        var trade = GameBoot.Add<FreeTradeController>();
        // Danger 3 makes a buying step cost 20 + 3 = 23.
        RePlayer.Instance.PlayerData.money = 100;
        RePlayer.Instance.PlayerData.oil = 2;
        var oilPlus = Button("Oil", "+");
        var supplyPlus = Button("Supply", "+");

        trade.BuySellButtonClicked(new GameObject("BuyTab"));
        trade.ChangeButtonClicked(supplyPlus);
        // One supply step is 10 supply for 23 money.
        Assert.Equal((10, 23), (trade.supplyNum, trade.moneyNum));
        // Holding Shift makes a click ask for five steps at once.
        Input.SetKey(KeyCode.LeftShift, true);
        trade.ChangeButtonClicked(oilPlus);          // 23 + 5 x 23 > 100: refused
        Input.SetKey(KeyCode.LeftShift, false);
        // The refused click changes nothing: no oil, still 23.
        Assert.Equal((0, 23), (trade.oilNum, trade.moneyNum));
        for (int i = 0; i < 4; i++)
            trade.ChangeButtonClicked(oilPlus);      // the fourth would cost 92 + 23 > 100
        // Three oil steps on top of the supply: 23 + 3 x 23 = 92.
        Assert.Equal((3, 92), (trade.oilNum, trade.moneyNum));
        trade.ChangeButtonClicked(Button("Oil", "-"));
        // A minus step gives back 23: one oil less, 92 - 23 = 69.
        Assert.Equal((2, 69), (trade.oilNum, trade.moneyNum));

        trade.BuySellButtonClicked(new GameObject("SellTab"));
        // Switching to selling clears every amount.
        Assert.Equal((0, 0, 0), (trade.supplyNum, trade.oilNum, trade.moneyNum));
        trade.ChangeButtonClicked(oilPlus);
        trade.ChangeButtonClicked(oilPlus);
        trade.ChangeButtonClicked(oilPlus);          // only 2 oil to sell
        // Selling pays 5 per oil, 2 x 5 = 10, and stops at the 2 oil held.
        Assert.Equal((2, 10), (trade.oilNum, trade.moneyNum));
    }

    [Fact]
    public void RetreatCostsTwentyPerTwoDangerLevelsAndHalfMoreInAFight()
    {
        GameBoot.Boot();
        var game = GameBoot.Add<ReGameController>();
        game.enabled = false;
        game.worldData.playerPoint = new LocalPoint { dangerLv = 6 };
        GameBoot.Add<RePlayer>().enabled = false;
        var fight = GameBoot.Add<FightController>();
        fight.enabled = false;
        GameBoot.Add<LocalEventController>().enabled = false;
        NewspaperTests.Hud();
        // The sure menu gets the Text, Pic, AddInfoGrid and ButtonGrid/Cancel children and starts
        // inactive, so activeSelf shows whether a click opened it.
        game.sureMenu = new GameObject("SureMenu");
        game.sureMenu.AddComponent<TweenScale>();
        game.sureMenu.AddComponent<ClickCallFunction>();
        GameBoot.Child(game.sureMenu, "Text", typeof(UILabel));
        GameBoot.Child(game.sureMenu, "Pic", typeof(UISprite));
        GameBoot.Child(game.sureMenu, "AddInfoGrid");
        GameBoot.Child(game.sureMenu, "ButtonGrid/Cancel");
        game.sureMenu.transform.Find("ButtonGrid").gameObject.AddComponent<UIGrid>();
        game.sureMenu.SetActive(false);
        var button = new GameObject("RetreatButton");
        button.AddComponent<UISprite>();
        button.AddComponent<SimpleDetailText>();
        var retreat = button.AddComponent<RetreatButtonController>();

        EngineLoop.Frame();
        // Danger 6 gives 6 / 2 x 20 = 60.
        Assert.Equal(60, retreat.costMoneyAndSupply);
        fight.fightState = FightState.fightStarted;
        EngineLoop.Frame();
        // A started fight adds half: 60 x 1.5 = 90.
        Assert.Equal(90, retreat.costMoneyAndSupply);
        // During the fight the button's sprite is fully transparent.
        Assert.Equal(0f, button.GetComponent<UISprite>().alpha);
        // The detail text ends with the supply cost, -90.
        Assert.EndsWith(LTLocalization.GetText("补给") + "-90", button.GetComponent<SimpleDetailText>().text);
        fight.fightState = FightState.notFighting;
        game.worldData.playerPoint.dangerLv = 1;
        EngineLoop.Frame();
        // Danger 1 would give 1 / 2 x 20 = 10 by the rule, which is raised to 20.
        Assert.Equal(20, retreat.costMoneyAndSupply);     // never under 20

        var data = RePlayer.Instance.PlayerData;
        data.money = 20;
        // Money meets the 20, but supply is one short.
        data.supply = 19;
        retreat.RetreatButtonClicked();
        // Short supply keeps the sure menu closed and puts the shortage message in MostTopPanel.
        Assert.False(game.sureMenu.activeSelf);
        Assert.Equal(LTLocalization.GetText("撤退所需资源不足！"), game.MostTopPanel.GetComponentInChildren<UILabel>(true).text);
        data.supply = 20;
        retreat.RetreatButtonClicked();
        // With 20 of each the sure menu opens, set to call RetreatButtonSured, with the cost 20 in
        // its text.
        Assert.True(game.sureMenu.activeSelf);
        Assert.Equal("RetreatButtonSured", game.sureMenu.GetComponent<ClickCallFunction>().fucName);
        Assert.Contains("20", game.sureMenu.transform.Find("Text").GetComponent<UILabel>().text);
    }
}
