/*
 * Tests for the workshop controller's forging and enhancing on the camp scene. CampScene.Make must
 * run before MakeWorkshop, because MakeWorkshop reads CampScene.Player. Each test sets the
 * player's resources, picks a recipe or item and presses the button. It then checks the resources
 * spent, the items made, their rarity, proficiency and enhance level, and ends with no logged
 * errors.
 */
using UnityEngine;
using Xunit;

public class WorkshopTests
{
    static WorkShopUIController MakeWorkshop()
    {
        // Pads armorExp to one entry per armor record, so armorExp[cloth.armorID] can be read and
        // written below.
        while (CampScene.Player.PlayerData.armorExp.Count < ReGameDataController.Instance.reArmorData.Count)
        {
            CampScene.Player.PlayerData.armorExp.Add(0); // as the game's Start pads it
        }
        var workshop = GameBoot.Add<WorkShopUIController>();
        // The spec names a "CraftOut" child carrying ArmorIcon and DecorationIcon, and the test
        // later finds that child by name. The enhance target's WeaponIcon is read from the object
        // itself.
        workshop.armor = CampScene.Off(CampScene.Ui(new GameObject("Armor"), "CraftOut:ArmorIcon,DecorationIcon"));
        workshop.enhanceTarget = CampScene.Off(CampScene.Ui(new GameObject("EnhanceTarget"), ":WeaponIcon,ArmorIcon"));
        return workshop;
    }

    [Fact]
    public void ForgesTheChosenRecipeForItsResourcesAndGainsProficiency()
    {
        CampScene.Make();
        var player = CampScene.Player.PlayerData;
        var workshop = MakeWorkshop();
        var cloth = ReGameDataController.Instance.reArmorData[0]; // 2 stone, 2 wood
        // With a cost of 2 stone and 2 wood, 3 stone and 2 wood leave 1 and 0. The second forge
        // then fails on wood and leaves the stone at 1.
        player.stone = 3;
        player.wood = 2;

        workshop.ShowArmorRecipe(cloth);
        workshop.CraftButtonClicked();
        Assert.Single(player.armors);
        Assert.Equal(cloth.name, player.armors[0].name);
        Assert.Equal(2, player.armors[0].rareLv); // no proficiency and no success rate: the recipe's rarity
        Assert.Equal(1, player.stone);
        Assert.Equal(0, player.wood);
        // One forge with no prior proficiency adds 10.
        Assert.Equal(10, player.armorExp[cloth.armorID]);

        workshop.CraftButtonClicked(); // short of wood: nothing is taken or made
        Assert.Single(player.armors);
        Assert.Equal(1, player.stone);

        // The watch costs the 2 metal and 2 electricity given here, so both end at 0.
        var watch = CampScene.Game.reDecorationCraftResource[1];
        player.metal = 2;
        player.elec = 2;
        workshop.ShowDecorationRecipe(watch);
        // Showing a decoration recipe clears the armor recipe from the output icon.
        Assert.Null(workshop.armor.transform.Find("CraftOut").GetComponent<ArmorIcon>().armorData);
        workshop.CraftButtonClicked();
        Assert.Equal(watch.name, player.decorations[0].name);
        Assert.Equal(watch.decorationType, player.decorations[0].decorationType);
        Assert.Equal(0, player.metal + player.elec);
        Assert.Equal(10, player.decorationExp[0]);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void ForgeRatesSetTheCostAndTheRarity()
    {
        CampScene.Make();
        var player = CampScene.Player.PlayerData;
        var workshop = MakeWorkshop();
        var cloth = ReGameDataController.Instance.reArmorData[0];
        // Five levels of tech 11 at -10% each halve the cost, so 2 stone and 2 wood drop to 1 of
        // each, exactly what is given.
        for (int i = 0; i < 5; i++)
        {
            CampScene.Player.AddPlayerTechLv(11); // material saving: -10% a level
        }
        // The proficiency starts at 95. The usual 10 would make 105, yet 100 is expected after the
        // forge.
        player.armorExp[cloth.armorID] = 95;
        player.forgeSuccessRate += 0.05f; // the workshop's first level
        workshop.ShowArmorRecipe(cloth);
        player.stone = player.wood = 1;

        workshop.CraftButtonClicked();
        Assert.Equal(0, player.stone + player.wood); // half the cost
        // With 95 proficiency and the extra 0.05 rate, the forge succeeds and rarity rises from
        // the recipe's 2 to 3.
        Assert.Equal(3, player.armors[0].rareLv); // a sure success: one rarity up
        Assert.Equal(100, player.armorExp[cloth.armorID]);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void EnhanceRaisesTheLevelForMetalWhileTheChanceHolds()
    {
        CampScene.Make();
        var player = CampScene.Player.PlayerData;
        var workshop = MakeWorkshop();
        var weapon = CampScene.Game.WeaponGenerator(3, 1, true);
        CampScene.Player.GetWeapon(weapon);
        float baseDam = weapon.maxDam;
        // The metal is 15. The first level costs 5, leaving 10, and the second costs 10, leaving
        // 0. The third press then changes nothing.
        player.metal = 15;

        workshop.EnhanceIconClicked(weapon);
        workshop.EnhanceButtonClicked();
        Assert.Equal(1, weapon.enhanceLv);
        Assert.True(weapon.maxDam > baseDam);
        Assert.Equal(10, player.metal);
        workshop.EnhanceButtonClicked(); // 10 metal for the second level
        Assert.Equal(0, player.metal);
        int lv = weapon.enhanceLv;
        workshop.EnhanceButtonClicked(); // no metal left
        Assert.Equal(lv, weapon.enhanceLv);

        var armor = CampScene.Game.ArmorGenerator(2, 0, true);
        // At +10, pressing spends all 55 metal yet the level stays at 10.
        armor.enhanceLv = 10;
        player.metal = 55;
        workshop.EnhanceIconClicked(armor);
        // Selecting an armor clears the weapon previously shown on the enhance target.
        Assert.Null(workshop.enhanceTarget.GetComponent<WeaponIcon>().weaponData);
        workshop.EnhanceButtonClicked(); // no chance left at +10: the metal is spent for nothing
        Assert.Equal(10, armor.enhanceLv);
        Assert.Equal(0, player.metal);
        Assert.Empty(GameBoot.Errors);
    }
}
