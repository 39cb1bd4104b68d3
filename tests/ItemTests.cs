/*
 * Checks how RePlayer moves gear and heroes in and out of the force's ForceData: gaining items and
 * recruits, equipping and unequipping, selling with buy-back, and a shop price. Each test starts
 * from ForceDataTests.Camp and uses ReGameController's generators for gear and heroes. Whether the
 * local map object is active decides the path. While it is active, looted weapons wait
 * unidentified in tempWeapons and unequipping leaves gear on. While it is inactive, items go to
 * the bag lists. Prefab and Child build only the icon prefabs and named transforms these calls
 * reach for.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// An icon prefab: a new GameObject carrying the given component and a TweenAlpha.
    /// </summary>
    static GameObject Prefab<T>(string name) where T : Component
    {
        var prefab = new GameObject(name);
        prefab.AddComponent<T>();
        prefab.AddComponent<TweenAlpha>();
        return prefab;
    }

    /// <summary>
    /// Makes a named child transform under parent, for calls that look slots up by name.
    /// </summary>
    static Transform Child(Transform parent, string name)
    {
        var child = new GameObject(name).transform;
        child.parent = parent;
        return child;
    }

    [Fact]
    public void GainedItemsAndRecruitsJoinTheForceAndLootWaitsInTheTempLists()
    {
        RePlayer player = ForceDataTests.Camp();
        ForceData force = player.PlayerData;
        ReGameController game = ReGameController.Instance;

        ReWeaponData weapon = game.WeaponGenerator(3, 0);
        player.GetWeapon(weapon);
        player.GetArmor(game.ArmorGenerator(3, 1));
        player.GetDecoration(game.DecorationGenerator(3));
        Assert.Equal(new[] { weapon }, force.weapons);
        Assert.True(weapon.identified && weapon.isNew);
        // Gaining a weapon also marks it identified and new, and writes "1" under
        // WeaponCollectionID plus its ID in the player prefs.
        Assert.Equal("1", ReGameDataController.playerPrefData.playerPrefData.GetString("WeaponCollectionID" + weapon.weaponID));
        Assert.Single(force.armors);
        Assert.Single(force.decorations);

        HeroData recruit = game.HeroGenerator(2, true, 0f);
        recruit.weapon = game.WeaponGenerator(3, 0);
        recruit.armor = game.ArmorGenerator(3, 1);
        recruit.decoration[1] = game.DecorationGenerator(3);
        recruit.dead = true;
        // The recruit joins both heros and backup with isNPC and dead both false. The weapon,
        // armor and decoration it brought go into the force's lists, so each list now holds two.
        player.GetHero(recruit);
        Assert.Equal(new[] { recruit }, force.heros);
        Assert.Equal(new[] { recruit }, force.backup);
        Assert.False(recruit.isNPC || recruit.dead);
        Assert.Null(recruit.weapon);
        Assert.Null(recruit.armor);
        Assert.Null(recruit.decoration[1]);
        Assert.Equal(2, force.weapons.Count);
        Assert.Equal(2, force.armors.Count);
        Assert.Equal(2, force.decorations.Count);

        // Loot picked up while exploring waits, unidentified, in the temp lists.
        var tempList = GameBoot.Add<TempListController>();
        // TempListController needs a table with a UITable and the weapon icon prefab before loot
        // can be listed.
        tempList.table = new GameObject("TempTable");
        tempList.table.AddComponent<UITable>();
        RePrefabController.Instance.weaponIconPrefab = Prefab<WeaponIcon>("WeaponIcon");
        game.localMap.SetActive(true);
        ReWeaponData loot = game.WeaponGenerator(3, 0);
        player.GetWeapon(loot);
        Assert.Equal(new[] { loot }, force.tempWeapons);
        Assert.Equal(2, force.weapons.Count);
        Assert.False(loot.identified);

        // A shop's price: value with its add rate, the force's shop rate and the discount.
        weapon.value = 200;
        weapon.valueAddRate = 0.5f;
        weapon.discount = 0.25f;
        force.shopPriceRate = 0.8f;
        // 180 = 200 × (1 + 0.5) × 0.8 × (1 - 0.25).
        Assert.Equal(180, weapon.GetFinalValue());
    }

    [Fact]
    public void EquipMovesAnItemBetweenHeroesAndTheFormationExchangesPlaces()
    {
        RePlayer player = ForceDataTests.Camp();
        ForceData force = player.PlayerData;
        ReGameController game = ReGameController.Instance;
        RePrefabController.Instance.weaponIconPrefab = Prefab<WeaponIcon>("WeaponIcon");
        RePrefabController.Instance.decorationIconPrefab = Prefab<DecorationIcon>("DecorationIcon");
        player.heroDetails = new GameObject("HeroDetails");
        // The Weapon, Armor, Decoration0 and Decoration1 children give the equip calls their named
        // slots under HeroDetails/Equipment.
        Transform equipment = Child(player.heroDetails.transform, "Equipment");
        foreach (string slot in new[] { "Weapon", "Armor", "Decoration0", "Decoration1" })
        {
            Child(equipment, slot);
        }

        HeroData first = game.HeroGenerator(2, false, 0f);
        HeroData second = game.HeroGenerator(2, false, 0f);
        foreach (HeroData hero in new[] { first, second })
        {
            player.GetHero(hero);
            // Each hero is moved from backup to formation so ExchangeFormation later has two
            // places to swap.
            force.backup.Remove(hero);
            force.formation.Add(hero);
        }
        ReWeaponData weapon = game.WeaponGenerator(3, 0);
        player.GetWeapon(weapon);

        player.nowShowHero = first;
        // EquipItem puts the item on nowShowHero, and equipHero follows the wearer's name.
        // Equipping a weapon worn by another hero takes it off that hero.
        player.EquipItem(weapon, Vector3.zero);
        Assert.Same(weapon, first.weapon);
        Assert.Equal(first.name, weapon.equipHero);

        player.nowShowHero = second;
        player.EquipItem(weapon, Vector3.zero);
        Assert.Null(first.weapon);
        Assert.Same(weapon, second.weapon);
        Assert.Equal(second.name, weapon.equipHero);

        // Two decorations of one type are refused.
        ReDecorationData ring = game.DecorationGenerator(3);
        ReDecorationData sameType = game.DecorationGenerator(3);
        sameType.decorationType = ring.decorationType;
        player.GetDecoration(ring);
        player.GetDecoration(sameType);
        // The second decoration shares the first's type, so it is refused: slot 1 stays empty and
        // its equipHero stays null.
        player.EquipItem(ring, Vector3.zero);
        player.EquipItem(sameType, Vector3.zero);
        Assert.Same(ring, second.decoration[0]);
        Assert.Null(second.decoration[1]);
        Assert.Null(sameType.equipHero);

        // Exploring, gear stays on; in camp it goes back to the bag, which opens on its tab.
        game.localMap.SetActive(true);
        player.UnEquipItem(weapon, Vector3.zero);
        Assert.Same(weapon, second.weapon);
        game.localMap.SetActive(false);
        // In camp, UnEquipItem opens the bag, so the bag controller, its UI object with three
        // tweens and three tab toggles are supplied. Afterwards tab 0 is on and equipHero is an
        // empty string.
        player.totalListTab = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            player.totalListTab.Add(new GameObject("Tab" + i));
            player.totalListTab[i].AddComponent<UIToggle>();
        }
        player.bagUIController = new GameObject("Bag").AddComponent<BuildingController>();
        player.bagUIController.buildingButton = new GameObject("BagButton");
        player.bagUIController.buildingUI = Child(new GameObject("Panel").transform, "BagUI").gameObject;
        player.bagUIController.buildingUI.AddComponent<TweenAlpha>();
        player.bagUIController.buildingUI.AddComponent<TweenScale>();
        player.bagUIController.buildingUI.AddComponent<TweenPosition>();
        player.UnEquipItem(weapon, Vector3.zero);
        Assert.Null(second.weapon);
        Assert.Equal(string.Empty, weapon.equipHero);
        Assert.Contains(weapon, force.weapons);
        Assert.True(player.bagUIController.buildingUIActive);
        Assert.True(player.totalListTab[0].GetComponent<UIToggle>().value);

        player.ExchangeFormation(0, 1);
        Assert.Equal(new[] { second, first }, force.formation);
    }

    [Fact]
    public void SellingUnequipsAndPaysAQuarterAndBuyBackCostsItAgain()
    {
        RePlayer player = ForceDataTests.Camp();
        ForceData force = player.PlayerData;
        ReGameController game = ReGameController.Instance;
        // With the cursor in sell mode, AbandonItem sells the armor and takes it off its wearer.
        GameBoot.Add<CursorManager>().cursorType = CursorType.sell;

        HeroData hero = game.HeroGenerator(2, false, 0f);
        player.GetHero(hero);
        ReArmorData armor = game.ArmorGenerator(3, 1);
        armor.value = 203;
        player.GetArmor(armor);
        hero.armor = armor;
        armor.equipHero = hero.name;

        player.AbandonItem(armor);
        Assert.Null(hero.armor);
        Assert.Empty(force.armors);
        // The sale pays a quarter of the value rounded down: 203 / 4 = 50.75 gives 50. The same
        // amount is kept in tempSellMoney, with the armor in tempSellArmor as the buy-back offer.
        Assert.Equal(50f, force.money);
        Assert.Same(armor, game.tempSellArmor);
        Assert.Equal(50f, game.tempSellMoney);

        // The bag's buy-back button.
        var bag = new GameObject("TotalList");
        // TotalList is added while its object is inactive, so Unity runs none of its Awake,
        // OnEnable or Start, and only the buy-back handler is used.
        bag.SetActive(false);
        var list = bag.AddComponent<TotalList>();
        force.money = 49;
        // Buy-back costs the sale price again. With 49 money it is refused and nothing changes.
        // With 60 the armor returns, 10 money is left and the offer is cleared.
        list.RecoverSellButtonClicked();
        Assert.Empty(force.armors);
        Assert.Equal(49f, force.money);

        force.money = 60;
        list.RecoverSellButtonClicked();
        Assert.Equal(new[] { armor }, force.armors);
        Assert.Equal(10f, force.money);
        Assert.Null(game.tempSellArmor);
    }
}
