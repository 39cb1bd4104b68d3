/*
 * Drives the kitchen's PotUIController through four things: cooking a known recipe for supply, the
 * cook result shaping the meal buff, recipe mastery raising the success rate, and the weekly lock
 * on changing the supply ration. Besides the pot's own layout, MakePot sets up
 * LocalEventController's stuff UI with its DoingStuff parts. The building level slot at index 8,
 * set before MakePot, decides which recipes and ration buttons are open. Game hours advanced with
 * ChangeHour count down both the meal buff and the ration lock.
 */
using UnityEngine;
using Xunit;

public class KitchenTests
{
    static PotUIController MakePot()
    {
        // LocalEventController comes first: its stuff UI carries the DoingStuff component and the
        // children that its random bar, time bar and text fields point to.
        var events = GameBoot.Add<LocalEventController>();
        events.enabled = false; // its Start wires the event menu
        events.stuffUI = CampScene.Off(CampScene.Ui(new GameObject("StuffUI"), ":DoingStuff,TweenAlpha,UIPanel", "RandomBar:AudioSource", "RandomBar/Arrow:SuccessBarArrowController",
            "RandomBar/SuccessBar", "RandomBar/BigSuccessBar", "RandomBar/FailBar", "RandomBar/BigFailBar", "TimeBar", "Text:UILabel"));
        var stuff = events.stuffUI.GetComponent<DoingStuff>();
        stuff.randomBar = events.stuffUI.transform.Find("RandomBar").gameObject;
        stuff.timeBar = events.stuffUI.transform.Find("TimeBar").gameObject;
        stuff.stuffText = events.stuffUI.transform.Find("Text").GetComponent<UILabel>();
        stuff.littleToolObj = CampScene.Prefab("LittleTool", ":UISprite,LittleTool,TweenScale");
        CampScene.Game.worldData.playerPoint = new LocalPoint(); // the camp's point on the map

        RePrefabController.Instance.foodRecipePrefab = CampScene.Prefab("FoodRecipe", ":FoodIcon", "New");
        var go = CampScene.Off(new GameObject("Pot"));
        var pot = go.AddComponent<PotUIController>();
        pot.supplyRateTab = CampScene.Ui(new GameObject("SupplyRateTab"), ":UIToggle", "Lock:UISprite");
        // Five ration buttons, each with a Lock sprite and a Describe label; at level 1 the ration
        // test expects button 1 open and button 3 locked.
        for (int i = 0; i < 5; i++)
        {
            pot.supplyRateButton.Add(CampScene.Ui(new GameObject(i.ToString()), ":UIButton", "Lock:UISprite", "Describe:UILabel"));
        }
        pot.sureChangeButton = CampScene.Ui(new GameObject("SureChange"), ":UIButton");
        pot.changeLeftTime = new GameObject("ChangeLeftTime").AddComponent<UILabel>();
        pot.checkMark = CampScene.Ui(new GameObject("CheckMark"), ":TweenScale");
        pot.tempCheckMark = new GameObject("TempCheckMark");
        pot.foodRecipeGrid = CampScene.Off(CampScene.Ui(new GameObject("RecipeList"), ":UIScrollView", "Grid:UIGrid")).transform.Find("Grid").GetComponent<UIGrid>();
        pot.targetFoodIcon = CampScene.Off(CampScene.Ui(new GameObject("Target"), ":FoodIcon", "CdCover:UISprite")).GetComponent<FoodIcon>();
        pot.cookButton = CampScene.Ui(new GameObject("Cook"), ":UIButton,UISprite", "Label:UILabel").GetComponent<UIButton>();
        pot.cookLeftTime = new GameObject("CookLeftTime").AddComponent<UILabel>();
        pot.cookCost = new GameObject("CookCost").AddComponent<UILabel>();
        pot.cookSuccessRate = CampScene.Ui(new GameObject("CookSuccessRate"), ":UILabel", "QuestionMark:SimpleDetailText").GetComponent<UILabel>();
        pot.talkUI = CampScene.Ui(new GameObject("Talk"), ":TweenScale,TweenAlpha", "TalkText:UILabel");
        // The pot is switched on last, so whatever it does on activation finds every field
        // assigned.
        go.SetActive(true);
        return pot;
    }

    [Fact]
    public void CooksARecipeForSupplyAndFeedsTheTeamForItsDays()
    {
        CampScene.Make();
        CampScene.Game.worldData.campBuildingLv[8] = 0;
        var player = CampScene.Player.PlayerData;
        player.supply = 100;
        var pot = MakePot();
        var potato = ReGameDataController.Instance.reFoodData[0];
        Assert.True(player.HaveFoodRecipe(potato.name)); // level-0 recipes come with the kitchen
        Assert.False(player.HaveFoodRecipe(ReGameDataController.Instance.reFoodData[2].name));

        // Selecting the recipe and running a frame enables the cook button. At level 0 the
        // potato's success rate is 30, and cooking takes 5 of the 100 supply.
        pot.FoodRecipeClicked(potato);
        EngineLoop.Frame();
        Assert.True(pot.cookButton.isEnabled);
        Assert.Equal(30f, pot.GetCookSuccessRate(potato));
        pot.CookButtonClicked();
        Assert.Equal(95, player.supply);
        EngineLoop.Run(150); // the 2.75 s of cooking

        // A finished cook does four things: it sets cookFood, adds cookBuff to the team buffs for
        // 24 hours, gives the recipe experience and sets its FoodCollectionID pref to 1.
        Assert.Same(potato, player.cookFood);
        Assert.Equal(24f, player.cookBuff.time);
        Assert.Contains(player.cookBuff, player.teamBuff);
        Assert.True(pot.GetFoodExp(potato) > 0);
        Assert.Equal(1, ReGameDataController.playerPrefData.playerPrefData.GetInt("FoodCollectionID" + potato.name));
        Assert.False(pot.cookButton.isEnabled); // one meal at a time

        // After 24 game hours the meal runs out: cookFood is cleared and its buff leaves teamBuff.
        CampScene.Game.ChangeHour(24);
        Assert.Null(player.cookFood);
        Assert.DoesNotContain(player.cookBuff, player.teamBuff);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void CookResultScalesTheMealAndMasteringARecipeRaisesTheRate()
    {
        CampScene.Make();
        CampScene.Game.worldData.campBuildingLv[8] = 1;
        var player = CampScene.Player.PlayerData;
        var pot = MakePot();
        var sandwich = ReGameDataController.Instance.reFoodData[2]; // level 1, strength and constitution +1
        Assert.True(player.HaveFoodRecipe(sandwich.name));
        Assert.Equal(25f, pot.GetCookSuccessRate(sandwich)); // 30 + 5 for the kitchen's level - 10 for the dish's

        // CookFinished reads the dish from targetFoodIcon, so the dish is set directly and a
        // result is given without running a cook.
        pot.targetFoodIcon.foodData = sandwich;
        pot.CookFinished(EventInteractResult.BigFail);
        Assert.True(player.cookBuff.speAddData.heroSpeAddData[0] < 0); // a spoilt meal turns its effects round
        Assert.Equal(36f, player.cookBuff.time);
        player.TeamRemoveBuff(player.cookBuff);
        // The spoilt meal's buff is removed first; a big success then raises the first modifier
        // from its +1 to at least 1.5.
        pot.CookFinished(EventInteractResult.BigSuccess);
        Assert.True(player.cookBuff.speAddData.heroSpeAddData[0] >= 1.5f);

        // 100 experience masters the recipe: foodRecipeFinished goes to 1 and cookSuccessRateAdd
        // to 2.
        pot.AddFoodExp(sandwich.name, 100, sandwich.lv);
        Assert.Equal(100, pot.GetFoodExp(sandwich));
        Assert.Equal(1, player.foodRecipeFinished);
        Assert.Equal(2f, player.cookSuccessRateAdd);
        pot.AddFoodExp(sandwich.name, 100, sandwich.lv); // a mastered recipe counts once
        // 77 = 25 base + 100 / 2 from experience + 2 from mastery.
        Assert.Equal(1, player.foodRecipeFinished);
        Assert.Equal(77f, pot.GetCookSuccessRate(sandwich)); // + half the exp + the mastery bonus
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void SupplyRationChangesTheTeamBuffAndWaitsAWeek()
    {
        CampScene.Make();
        CampScene.Game.worldData.campBuildingLv[8] = 1;
        var player = CampScene.Player.PlayerData;
        var pot = MakePot();
        EngineLoop.Frame();
        // Ration buttons open by kitchen level: at level 1, button 1 is enabled and button 3 is
        // not.
        Assert.True(pot.supplyRateButton[1].GetComponent<UIButton>().isEnabled);
        Assert.False(pot.supplyRateButton[3].GetComponent<UIButton>().isEnabled); // opens at level 2

        // Choosing a button only enables the confirm button. ChangeSupplyRateSured then applies
        // it: supplyRateID takes the button's index and a 168-hour lock (7 × 24) starts.
        pot.ChangeSupplyRate(pot.supplyRateButton[1]);
        EngineLoop.Frame();
        Assert.True(pot.sureChangeButton.GetComponent<UIButton>().isEnabled);
        pot.ChangeSupplyRateSured();
        Assert.Equal(1, player.supplyRateID);
        Assert.Equal(168f, player.supplyRateChangeLeftTime);
        // The ration's team buff is found by its localized name with the percentage appended; its
        // modifiers at indices 8 and 24 are -0.1 and -0.25.
        var ration = player.teamBuff.Find(b => b.name == LTLocalization.GetText("配给率") + "75%");
        Assert.Equal(-0.1f, ration.speAddData.heroSpeAddData[8], 4);
        Assert.Equal(-0.25f, ration.speAddData.heroSpeAddData[24], 4);

        pot.ChangeSupplyRate(pot.supplyRateButton[2]); // refused while the week runs
        EngineLoop.Frame();
        Assert.False(pot.sureChangeButton.GetComponent<UIButton>().isEnabled);
        // The lock counts down with game hours: 168 - 12 = 156. From 1, one more hour lets the
        // next change through, and the new ration replaces the old buff.
        CampScene.Game.ChangeHour(12);
        Assert.Equal(156f, player.supplyRateChangeLeftTime);
        player.supplyRateChangeLeftTime = 1; // the week's last hour
        CampScene.Game.ChangeHour(1);
        pot.ChangeSupplyRate(pot.supplyRateButton[2]);
        pot.ChangeSupplyRateSured();
        Assert.Equal(2, player.supplyRateID);
        Assert.DoesNotContain(ration, player.teamBuff);
        Assert.Empty(GameBoot.Errors);
    }
}
