/*
 * Builds a camp scene through Camp, which EquipmentMakerTests also uses, and checks ForceData. The
 * test hires heroes into the backup and the formation and stacks a team buff. It then reads the
 * buff's effect on a hero's total after CountAllArmyInfo. It also checks repeated recipes and the
 * daily supply cost.
 */
using UnityEngine;
using Xunit;

public class ForceDataTests
{
    /// <summary>
    /// The player's force in camp: the tables, ReGameController and RePlayer as the main scene wakes
    /// them (their Start, which builds the map and the screens, is not run), and the plain scene
    /// objects that the force's methods touch.
    /// </summary>
    internal static RePlayer Camp()
    {
        GameBoot.Boot();
        var game = GameBoot.Add<ReGameController>();
        game.campObj = new GameObject("Camp");
        game.localMap = new GameObject("LocalMap");
        game.localMap.SetActive(false);
        GameBoot.Add<FightController>();
        GameBoot.Add<LocalEventController>();
        GameBoot.Add<TutorialController>();
        GameBoot.Add<CampPlayerArmy>();
        // The prefab controller gets a bare UIAtlas for faces.
        GameBoot.Add<RePrefabController>().faceAtlas = new GameObject("FaceAtlas").AddComponent<UIAtlas>();
        var medList = GameBoot.Add<MedList>();
        medList.grid = new GameObject("MedGrid");
        medList.medIconPrefab = new GameObject("MedIcon");
        medList.medIconPrefab.AddComponent<MedIcon>();
        var player = GameBoot.Add<RePlayer>();
        // An open panel, so the tutorial that a first gain would start waits.
        player.speShowPanel = new GameObject("SpeShowPanel");

        // The resource bar: the camera, the top panel, the HUD's counters, and the prefabs of the
        // flying item icon (a sprite with its "num" label) and of the change text.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        game.MostTopPanel = new GameObject("MostTopPanel");
        game.AbovePanel = new GameObject("AbovePanel");
        var hud = GameBoot.Add<HudController>();
        hud.moneyNum = new GameObject("Money").AddComponent<UILabel>();
        hud.supplyNum = new GameObject("Supply").AddComponent<UILabel>();
        hud.oilNum = new GameObject("Oil").AddComponent<UILabel>();
        var icon = new GameObject("GetItemUI");
        icon.AddComponent<UISprite>();
        icon.AddComponent<GetItemUI>();
        new GameObject("num").AddComponent<UILabel>().transform.parent = icon.transform;
        RePrefabController.Instance.getitemUIPrefab = icon;
        var text = new GameObject("SimpleText");
        text.AddComponent<UILabel>();
        text.AddComponent<AdjustPos>();
        text.AddComponent<DestroyAfterTimeOld>();
        text.AddComponent<TweenAlpha>();
        text.AddComponent<TweenScale>();
        RePrefabController.Instance.simpleTextPrefab = text;
        return player;
    }

    [Fact]
    public void HeroJoinsBuffIsSummedRecipeLearnedAndDailySupplyCounted()
    {
        RePlayer player = Camp();
        ForceData force = player.PlayerData;

        // GetHero puts the new hero into the backup, so it is moved to the formation by hand to
        // make it the only formation member.
        HeroData hero = ReGameController.Instance.HeroGenerator(3, false);
        player.GetHero(hero);
        force.backup.Remove(hero);
        force.formation.Add(hero);
        HeroData second = ReGameController.Instance.HeroGenerator(2, false);
        player.GetHero(second);
        Assert.Same(hero, force.GetHeroData(hero.name));
        // The backup holds just the second hero, which shows that GetHero appends there.
        Assert.Equal(new[] { second }, force.backup);

        var buff = new HeroBuffData { name = "Drill", time = 999 };
        buff.speAddData.Set(HeroSpeAddDataType.atkAdd, 2f);
        // Adding the same buff twice stacks it: atkAdd 2 twice sums to 4 in the team total.
        force.TeamAddBuff(buff);
        force.TeamAddBuff(buff);
        Assert.True(force.TeamHaveBuff("Drill"));
        Assert.Equal(4f, force.GetTeamTotalBuff().speAddData.Get(HeroSpeAddDataType.atkAdd));

        // CountAllArmyInfo recalculates the army, making the only formation hero the leader at
        // index 0.
        player.CountAllArmyInfo();
        Assert.True(hero.teamLeader);
        Assert.Equal(0, force.GetTeamLeaderID());
        // The buffed total is kept so that the drop of 4 after removal proves both stacks reached
        // the hero.
        float drilled = hero.totalSpeAddData.Get(HeroSpeAddDataType.atkAdd);

        // Removal by name clears both stacked entries, since the team total falls to 0.
        force.TeamRemoveBuff("Drill");
        Assert.False(force.TeamHaveBuff("Drill"));
        Assert.Equal(0f, force.GetTeamTotalBuff().speAddData.Get(HeroSpeAddDataType.atkAdd));
        player.CountAllArmyInfo();
        Assert.Equal(drilled - 4f, hero.totalSpeAddData.Get(HeroSpeAddDataType.atkAdd), 4);

        string food = ReGameDataController.Instance.reFoodData[0].name;
        // A food recipe added twice stays one entry, while a car part recipe added twice counts
        // num 2. Car weapon recipes are looked up apart, so the same key finds none there.
        force.AddFoodRecipe(food, true);
        force.AddFoodRecipe(food, true);
        Assert.True(force.HaveFoodRecipe(food));
        Assert.Single(force.foodRecipes);
        force.GetCarPartRecipe("1:2", false, false);
        force.GetCarPartRecipe("1:2", false, false);
        Assert.Equal(2, force.FindCarPartRecipe("1:2").num);
        Assert.Null(force.FindCarWeaponRecipe("1:2"));

        // The cost is (BaseSupplyCost plus the truncated product of total attributes and the rate)
        // times supRate; the int cast makes a product of 7.9 count as 7.
        Assert.Equal((ArmyStateData.BaseSupplyCost + (int)(hero.GetTotalAttri() * ArmyStateData.AttriChangeSupplyCostRate)) * hero.supRate, hero.supplyCost, 4);
        // The daily cost sums the costs of the formation hero and the backup hero.
        Assert.Equal(hero.supplyCost + second.supplyCost, force.SupplyCostPerDay, 4);
    }
}
