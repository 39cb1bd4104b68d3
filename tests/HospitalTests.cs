/*
 * Exercises the hospital screen against a scene built in code: crafting a medicine from ingredient
 * items, putting a wounded hero in a bed, paying supply and healing over game hours, and giving a
 * cure up. Each test calls CampScene.Make and sets the building level slot at index 2 and the
 * force's data. It then builds the controller with MakeHospital and drives it only through its
 * public handlers. EngineLoop.Frame runs before assertions that read labels or button states, and
 * every test ends by checking that GameBoot.Errors stayed empty.
 */
using UnityEngine;
using Xunit;

public class HospitalTests
{
    /// <summary>
    /// Wires a HospitalUIController to a hand-built layout. Each spec string after the object names
    /// a child path and the components it gets, with nothing before the colon meaning the object
    /// itself. The tests later reach those children through Find by the same paths.
    /// </summary>
    static HospitalUIController MakeHospital()
    {
        RePrefabController.Instance.medIconPrefab = CampScene.Prefab("MedIcon", ":MedIcon", "Num:UILabel");
        RePrefabController.Instance.heroIconPrefab = CampScene.Prefab("HeroIcon", ":HeroIcon");
        var go = CampScene.Off(new GameObject("Hospital"));
        var hospital = go.AddComponent<HospitalUIController>();
        hospital.med = CampScene.Off(CampScene.Ui(new GameObject("Med"), "CraftOut:MedIcon", "0:MedIcon", "0/Num:UILabel", "1:MedIcon", "1/Num:UILabel", "2:MedIcon", "2/Num:UILabel", "CraftButton:UIButton"));
        hospital.medRecipeGrid = CampScene.Off(CampScene.Ui(new GameObject("MedRecipeGrid"), ":UIGrid"));
        hospital.medHeroTab = CampScene.Ui(new GameObject("MedHeroTab"), ":UIToggle", "Lock:UISprite");
        hospital.medHeroGrid = CampScene.Off(CampScene.Ui(new GameObject("MedHeroGrid"), ":UIGrid"));
        // One slot per bed, matching the three beds made below; a test expects slot 1 to stay
        // empty when a second hero finds no open bed.
        hospital.medCureHeroTemp = new System.Collections.Generic.List<HeroData> { null, null, null };
        var beds = CampScene.Off(new GameObject("Beds"));
        for (int i = 0; i < 3; i++)
        {
            var bed = CampScene.Ui(new GameObject(i.ToString()), ":UISprite", "Lock", "MedHeroIcon:HeroIcon", "CureLock", "CureButton:UIButton,UISprite", "CureButton/Label:UILabel", "cost:UILabel", "time:UILabel");
            bed.transform.parent = beds.transform;
            hospital.medCureBed.Add(bed);
        }
        // The controller's object is switched on only after every field is set, so anything it
        // runs on activation sees the full layout.
        go.SetActive(true);
        return hospital;
    }

    [Fact]
    public void CraftsAFirstAidKitFromItsIngredients()
    {
        CampScene.Make();
        CampScene.Game.worldData.campBuildingLv[2] = 0;
        var player = CampScene.Player;
        player.GetItem(new GetResource(50, 1)); // a bandage and antibiotics
        player.GetItem(new GetResource(51, 1));
        var hospital = MakeHospital();
        Assert.NotNull(hospital.medRecipeGrid.transform.Find("03")); // the kit's recipe is listed at level 0

        hospital.SetShowRecipeID(3);
        Assert.False(hospital.med.transform.Find("CraftButton").GetComponent<UIButton>().isEnabled); // no splint
        hospital.SetShowRecipeID(3); // the same recipe again clears it
        Assert.Null(hospital.med.transform.Find("CraftOut").GetComponent<MedIcon>().medData);
        // With the third ingredient the kit can be made, so selecting its recipe enables the craft
        // button. Crafting uses up one each of items 50, 51 and 52, yields one of 53 and leaves
        // the button off again.
        player.GetItem(new GetResource(52, 1));
        hospital.SetShowRecipeID(3);
        Assert.True(hospital.med.transform.Find("CraftButton").GetComponent<UIButton>().isEnabled);
        hospital.CraftButtonClicked();
        Assert.Equal(1, player.GetMedNum(53));
        Assert.Equal(0, player.GetMedNum(50) + player.GetMedNum(51) + player.GetMedNum(52));
        Assert.False(hospital.med.transform.Find("CraftButton").GetComponent<UIButton>().isEnabled);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void CureTakesSupplyAndHealsTheHeroInItsCureTime()
    {
        CampScene.Make();
        var game = CampScene.Game;
        var player = CampScene.Player;
        game.worldData.campBuildingLv[2] = 1;
        // Only one bed can hold a hero, so the second MedHeroIconClicked below is ignored.
        player.PlayerData.maxMedCureHeroCount = 1;
        player.PlayerData.supply = 100;
        var hero = new HeroData { name = "Anna" };
        player.PlayerData.heros.Add(hero);
        player.PlayerData.backup.Add(hero);
        hero.woundState.Infect = 30;
        hero.woundState.Injury = 30;
        hero.woundState.Fracture = 36;
        var hospital = MakeHospital();
        EngineLoop.Frame();

        Assert.Equal(2f, hero.GetCureTime(), 4); // 96 wound at 2 an hour
        hospital.MedHeroIconClicked(hero);
        hospital.MedHeroIconClicked(new HeroData { name = "Bert" }); // the only open bed is taken
        Assert.Equal(hero, hospital.medCureHeroTemp[0]);
        Assert.Null(hospital.medCureHeroTemp[1]);
        EngineLoop.Frame();
        // The wound total is 30 + 30 + 36 = 96 and the bed asks 48 supply for it, so paying leaves
        // 100 - 48 = 52.
        Assert.Equal("48", hospital.medCureBed[0].transform.Find("cost").GetComponent<UILabel>().text);

        hospital.CureButtonClicked(hospital.medCureBed[0].transform.Find("CureButton").gameObject);
        Assert.Equal(52, player.PlayerData.supply);
        Assert.Same(hero, player.PlayerData.medCureHero[0]);
        Assert.True(hero.locked);
        Assert.Equal(2f, hero.lockTotalTime, 4);

        // Healing runs with game hours. After 24 hours half the wound (48) remains and the hero
        // stays locked; after another 24 it reaches 0, the lock lifts and the bed slot is cleared.
        game.ChangeHour(24);
        Assert.Equal(48f, hero.woundState.CountTotalWound(), 3);
        Assert.True(hero.locked);
        game.ChangeHour(24);
        Assert.Equal(0f, hero.woundState.CountTotalWound(), 3);
        Assert.False(hero.locked);
        Assert.Null(player.PlayerData.medCureHero[0]);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void CureWaitsForTheSupplyAndGivingUpFreesTheBedWithoutRefund()
    {
        CampScene.Make();
        var player = CampScene.Player.PlayerData;
        CampScene.Game.worldData.campBuildingLv[2] = 1;
        player.maxMedCureHeroCount = 1;
        player.supply = 10;
        var hero = new HeroData { name = "Anna" };
        hero.woundState.Injury = 40;
        player.heros.Add(hero);
        var hospital = MakeHospital();
        var button = hospital.medCureBed[0].transform.Find("CureButton").gameObject;

        hospital.MedHeroIconClicked(hero);
        EngineLoop.Frame();
        Assert.False(button.GetComponent<UIButton>().isEnabled); // 20 supply needed
        // Exactly 20 supply is enough once the next frame refreshes the button, and paying it
        // leaves 0.
        player.supply = 20;
        EngineLoop.Frame();
        Assert.True(button.GetComponent<UIButton>().isEnabled);
        hospital.CureButtonClicked(button);
        Assert.Equal(0, player.supply);

        // A second click on the same bed's button gives the cure up: the bed empties and the hero
        // is unlocked, but the wound is untouched and the 20 supply is not returned.
        hospital.CureButtonClicked(button);
        Assert.Null(player.medCureHero[0]);
        Assert.False(hero.locked);
        Assert.Equal(40f, hero.woundState.Injury);
        Assert.Equal(0, player.supply);
        Assert.Empty(GameBoot.Errors);
    }
}
