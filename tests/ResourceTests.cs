/*
 * Checks RePlayer's stock keeping on a camp from ForceDataTests.Camp: gains go to the store or,
 * with the true flag, to the temporary stock, HaveItem counts both, and CostItem draws the
 * temporary stock before the store, for plain resources and for medicine stacks that UseMed then
 * spends on the shown hero.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ResourceTests
{
    [Fact]
    public void GainsGoToStoreOrTempStockAndCostsSpendTheTempStockFirst()
    {
        RePlayer player = ForceDataTests.Camp();
        ForceData force = player.PlayerData;

        player.GetItem(new GetResource(0, 100));
        // The 20.4 gain lands in tempMoney as 20.
        player.GetItem(true, new GetResource(0, 20.4f));
        Assert.Equal(100f, force.money);
        Assert.Equal(20f, force.tempMoney);
        Assert.True(player.HaveItem(new GetResource(0, 120)));
        Assert.False(player.HaveItem(new GetResource(0, 121)));
        // The 30 takes all 20 of tempMoney first, then 10 from money: 100 - 10 = 90.
        player.CostItem(new GetResource(0, 30));
        Assert.Equal(0f, force.tempMoney);
        Assert.Equal(90f, force.money);

        player.GetItem(new GetResource(2, 10));
        player.GetItem(true, new GetResource(2, 5));
        // The 3 comes out of the 5 temporary oil, leaving 2, and the 10 stored stays.
        player.CostItem(new GetResource(2, 3));
        Assert.Equal(2f, force.tempOil);
        Assert.Equal(10f, force.oil);

        player.GetItem(new GetResource(11, 5));
        player.GetItem(true, new GetResource(11, 0.2f));
        Assert.Equal(1, force.tempWood);
        // By the asserts at the end, ids 11, 12 and 1 are wood, metal and supply; a list passes
        // HaveItem only when every entry is covered, so it fails while id 12 is missing.
        var cost = new List<GetResource> { new GetResource(11, 4), new GetResource(12, 1), new GetResource(1, 2) };
        player.GetItem(new GetResource(1, 2));
        Assert.False(player.HaveItem(cost));
        player.GetItem(new GetResource(12, 1));
        Assert.True(player.HaveItem(cost));
        // Wood 4 takes the 1 temporary first, then 3 of the 5 stored, leaving 2.
        player.CostItem(cost);
        Assert.Equal(0, force.tempWood);
        Assert.Equal(2, force.wood);
        Assert.Equal(0, force.metal);
        Assert.Equal(0f, force.supply);
    }

    [Fact]
    public void MedicinesStackTempFirstAndUsingOneHealsTheShownHero()
    {
        RePlayer player = ForceDataTests.Camp();
        ForceData force = player.PlayerData;
        ReMedicineData bandage = ReGameDataController.Instance.reMedicineData[0];

        // Id 50 is reMedicineData[0]; the store gains join one stack of 3 + 1 = 4, while the
        // template's own itemNum stays 0.
        player.GetItem(new GetResource(50, 3));
        player.GetItem(true, new GetResource(50, 2));
        player.GetItem(new GetResource(50, 1));
        Assert.Equal(4, force.meds[0].itemNum);
        Assert.Equal(2, force.tempMeds[0].itemNum);
        Assert.Equal(0, bandage.itemNum);
        Assert.True(player.HaveItem(new GetResource(50, 6)));
        Assert.False(player.HaveItem(new GetResource(50, 7)));

        // The 3 empties the 2 temporary bandages, which removes that stack from tempMeds, then
        // takes 1 of the 4 stored.
        player.CostItem(new GetResource(50, 3));
        Assert.Empty(force.tempMeds);
        Assert.Equal(3, player.GetMedNum(bandage.name));

        HeroData hero = ReGameController.Instance.HeroGenerator(2, false, 0f);
        player.GetHero(hero);
        hero.woundState.Injury = 40f;
        player.nowShowHero = hero;
        player.heroDetails = new GameObject("HeroDetails");
        var path = player.heroDetails.transform;
        foreach (string name in new[] { "RightMenu", "IllMenu", "IllBack" })
        {
            // Each new object is parented to the previous one, giving
            // heroDetails/RightMenu/IllMenu/IllBack.
            var child = new GameObject(name).transform;
            child.parent = path;
            path = child;
        }
        ReMedicineData stack = force.meds[0];
        player.UseMed(stack);
        player.UseMed(stack);
        Assert.Equal(1, stack.itemNum);
        // Each use adds bandage.recoverWound.Injury, a negative amount as the next assert shows,
        // and takes one from the stack.
        Assert.Equal(40f + 2 * bandage.recoverWound.Injury, hero.woundState.Injury);
        Assert.True(hero.woundState.Injury < 40f);
        // With 1 left, the next use empties the stack and takes it out of meds; the injury stops
        // at 0, not below.
        player.UseMed(stack);
        player.UseMed(stack);
        Assert.Empty(force.meds);
        Assert.Equal(0f, hero.woundState.Injury);
    }
}
