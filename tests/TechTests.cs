/*
 * Tests tech upgrades: what a level costs, paying for it through the upgrade button, and what each
 * tech changes on the player's force. ClickUpgrade drives a TechUpgradeButton the way the UI does,
 * by parenting it under a row named with the tech ID and sending OnClick. GetTechCost is checked
 * on its own, and AddPlayerTechLv is called directly for the buff, car, shop and tactic techs.
 * Every check reads the player's ForceData after the call.
 */
using UnityEngine;
using Xunit;

public class TechTests
{
    /// <summary>The upgrade button of the tech's row (the row is named after the tech), clicked.</summary>
    static void ClickUpgrade(int techID)
    {
        var row = new GameObject(techID.ToString());
        var button = new GameObject("UpgradeButton");
        button.transform.parent = row.transform;
        button.AddComponent<TechUpgradeButton>();
        // SendMessage runs OnClick at once on the button's components, so the upgrade is paid
        // before the helper returns.
        button.SendMessage("OnClick");
    }

    [Fact]
    public void UpgradingATechPaysItsLevelledCostAndChangesItsRate()
    {
        // Camp sets up the player and game data, and the TechController singleton is added on top
        // so that upgrade clicks and cost queries have an instance.
        RePlayer player = ForceDataTests.Camp();
        GameBoot.Add<TechController>();
        ForceData force = player.PlayerData;
        TechData barracks = ReGameDataController.Instance.reTechData[1];

        force.techCost = 1.5f;
        var cost = TechController.Instance.GetTechCost(barracks.craftResource, 2);
        Assert.Equal(new[] { 0, 1 }, cost.ConvertAll(c => c.sourceID));
        Assert.Equal(new[] { 270f, 90f }, cost.ConvertAll(c => c.num));   // 60 and 20, times 3 levels, times 1.5

        force.techCost = 1f;
        force.money = 200;
        force.supply = 100;
        // At techCost 1 the first level of tech 1 costs 60 money and 20 supply: 200 to 140 and 100
        // to 80. Member capacity then reads 5.
        ClickUpgrade(1);
        Assert.Equal(1, force.technologyLv[1]);
        Assert.Equal(140f, force.money);
        Assert.Equal(80f, force.supply);
        Assert.Equal(5, force.maxMemberNum);
        ClickUpgrade(1);
        // The second level takes 120 money, from 140 to 20, and capacity goes up by one to 6.
        Assert.Equal(20f, force.money);                                   // the second level costs twice
        Assert.Equal(6, force.maxMemberNum);

        // A buff tech replaces its previous level's team buff: logistics lowers what each hero eats.
        HeroData hero = ReGameController.Instance.HeroGenerator(2, false, 0f);
        player.GetHero(hero);
        player.CountAllArmyInfo();
        float supRate = hero.supRate;
        string logistics = LTLocalization.GetText(ReGameDataController.Instance.reTechData[0].name);
        // Two logistics levels leave only the Lv.2 buff, which carries twice changePerLv on
        // supMulti.
        player.AddPlayerTechLv(0);
        player.AddPlayerTechLv(0);
        Assert.False(force.TeamHaveBuff(logistics + "Lv.1"));
        Assert.True(force.TeamHaveBuff(logistics + "Lv.2"));
        Assert.Single(force.teamBuff);
        Assert.Equal(2 * ReGameDataController.Instance.reTechData[0].changePerLv, force.GetTeamTotalBuff().speAddData.Get(HeroSpeAddDataType.supMulti), 4);
        // Heroes only take up the new buff on a recount, which is why supRate is compared after
        // CountAllArmyInfo.
        player.CountAllArmyInfo();
        Assert.Equal(supRate - 0.1f, hero.supRate, 4);

        float speed = force.carData.speed;
        // Tech 7 adds 0.05 to truck speed, tech 16 brings shop prices to 0.95, and each level of
        // tech 8 raises a tactic by one.
        player.AddPlayerTechLv(7);
        Assert.Equal(speed + 0.05f, force.carData.speed, 4);
        player.AddPlayerTechLv(16);
        Assert.Equal(0.95f, force.shopPriceRate, 4);
        player.AddPlayerTechLv(8);
        Assert.Equal(1, force.GetTacticLv("卡车掩护"));
        player.AddPlayerTechLv(8);
        Assert.Equal(2, force.GetTacticLv("卡车掩护"));
    }
}
