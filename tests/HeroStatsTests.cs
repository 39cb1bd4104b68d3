/*
 * Covers how CountAllArmyInfo derives a hero's combat numbers from attributes, level, hobby, place
 * in the formation, gear, wound level, buffs and team buffs, and how ManageAllArmyBuff runs buff
 * timers down and heals over time. Leader puts a recruit first in the formation with fixed values,
 * so each expected number can be traced from the inline factors.
 */
using UnityEngine;
using Xunit;

public class HeroStatsTests
{
    /// <summary>A recruit in the first place of the formation, with plain attributes and no traits.</summary>
    static HeroData Leader(RePlayer player)
    {
        HeroData hero = ReGameController.Instance.HeroGenerator(2, false, 0f);
        player.GetHero(hero);
        // Moving the hero from backup into the formation gives it the first place, whose factors
        // scale accuracy by 1.2 and evade by 0.6.
        player.PlayerData.backup.Remove(hero);
        player.PlayerData.formation.Add(hero);
        hero.age = 30;
        hero.height = 170;
        hero.weight = 60;
        hero.hobby = "射击"; // accuracy +0.05
        hero.lv = 2;
        hero.baseAttri = new System.Collections.Generic.List<int> { 10, 5, 0, 4, 3 };
        hero.baseSpeAddData = new HeroSpeAddData();
        return hero;
    }

    [Fact]
    public void StatsComeFromAttributesGearWoundsBuffsAndTeamBuffs()
    {
        RePlayer player = ForceDataTests.Camp();
        HeroData hero = Leader(player);

        player.CountAllArmyInfo();
        Assert.Equal(new[] { 10, 5, 0, 4, 3 }, hero.totalAttri);
        Assert.Equal(70f, hero.maxhp, 3);        // 60 + con 4 + 2 levels * 3
        Assert.Equal(70f, hero.hp, 3);           // in camp the hp is full
        Assert.Equal(1.1f, hero.minDam, 3);      // bare hands 1, str 10: +10%
        Assert.Equal(2.2f, hero.maxDam, 3);
        Assert.Equal(0f, hero.def, 3);
        Assert.Equal(2.1f, hero.speed, 3);       // bare hands 2, agl 5: +5%
        Assert.Equal(1.02f, hero.acc, 3);        // (0.75 + agl 0.05 + hobby 0.05) * first place 1.2
        Assert.Equal(0.018f, hero.evade, 4);     // wil 0.03 * first place 0.6
        Assert.Equal(0.1f, hero.critRate, 3);
        Assert.Equal(1.6f, hero.critDam, 3);
        // 22 is the sum of the attributes 10 + 5 + 0 + 4 + 3, and (int)(22 * 0.25) is 5.
        Assert.Equal(7f, hero.supplyCost, 3);    // 2 + (int)(22 * 0.25)
        Assert.Equal(7f, player.PlayerData.SupplyCostPerDay, 3);

        ReWeaponData weapon = ReGameController.Instance.WeaponGenerator(3, 0);
        // Fresh special effect data and set values replace whatever the generator rolled, so only
        // the numbers written here count.
        weapon.speAddData = new HeroSpeAddData();
        weapon.minDam = 10; weapon.maxDam = 20; weapon.def = 1; weapon.speed = 1;
        weapon.acc = 0.8f; weapon.critRate = 0.05f; weapon.critDam = 2f; weapon.antiDef = 3;
        ReArmorData armor = ReGameController.Instance.ArmorGenerator(3, 1);
        armor.speAddData = new HeroSpeAddData();
        armor.def = 5; armor.speed = -0.5f; armor.evade = 10;
        hero.weapon = weapon;
        hero.armor = armor;
        hero.woundState.Infect = 25f;            // disable level 2
        var fury = new HeroBuffData { name = "Fury", time = 30 };
        fury.speAddData.Set(HeroSpeAddDataType.atkAdd, 2f);
        hero.AddBuff(fury);
        var cover = new HeroBuffData { name = "Cover", time = 999 };
        cover.speAddData.Set(HeroSpeAddDataType.defAdd, 1f);
        player.PlayerData.TeamAddBuff(cover);

        player.CountAllArmyInfo();
        // The wound lowers the maximum by 5%, and in camp hp follows it down.
        Assert.Equal(66.5f, hero.realmaxhp, 3);  // 70 * (1 - 0.025 * 2)
        Assert.Equal(66.5f, hero.hp, 3);
        Assert.Equal(11.88f, hero.minDam, 3);    // (10 + 2) * 1.1 * (1 - 0.05 * 2)
        Assert.Equal(21.78f, hero.maxDam, 3);     // (20 + 2) * 1.1 * 0.9
        Assert.Equal(3f, hero.antiDef, 3);
        Assert.Equal(7.56f, hero.def, 3);        // (5 + 1 + 1) * (1 + con 0.08)
        Assert.Equal(0.525f, hero.speed, 3);     // (1 - 0.5) * 1.05
        Assert.Equal(1.08f, hero.acc, 3);        // (0.8 + 0.1) * 1.2
        Assert.Equal(0.078f, hero.evade, 4);     // (0.1 + 0.03) * 0.6
        Assert.Equal(0.15f, hero.critRate, 3);
        Assert.Equal(2.1f, hero.critDam, 3);

        // Out of camp the hp is only held within the wounded maximum; a hero off the formation has
        // no place factor.
        ReGameController.Instance.campObj.SetActive(false);
        hero.hp = 30f;
        player.PlayerData.formation.Remove(hero);
        // Marks the hero so that the next count redoes its details after the change of formation.
        hero.heroDetailDirty = true;
        player.CountAllArmyInfo();
        // Out of camp the 30 hp is kept because it is below the maximum. Accuracy 0.9 and evade
        // 0.13 are the earlier values without the first place's 1.2 and 0.6.
        Assert.Equal(30f, hero.hp, 3);
        Assert.Equal(0.9f, hero.acc, 3);
        Assert.Equal(0.13f, hero.evade, 4);
    }

    [Fact]
    public void BuffTimersRunOutAndHealOverTimeButPermanentOnesStay()
    {
        RePlayer player = ForceDataTests.Camp();
        HeroData hero = Leader(player);
        player.CountAllArmyInfo();
        ReGameController.Instance.campObj.SetActive(false);
        hero.hp = 40f;

        var bandage = new HeroBuffData { name = "Bandage", time = 0.05f, changeHp = 50f };
        bandage.speAddData.Set(HeroSpeAddDataType.atkAdd, 3f);
        hero.AddBuff(bandage);
        var badge = new HeroBuffData { name = "Badge", time = 999 };
        hero.AddBuff(badge);

        for (int i = 0; i < 3; i++)
        {
            // Three frames make 0.06 s, past the bandage's 0.05. Healing is 50 * 0.06 = 3, taking
            // hp from 40 to 43, and the bandage's attack bonus leaves the total with it.
            player.ManageAllArmyBuff();          // each frame: 0.02 s
        }
        Assert.Single(hero.heroBuff);
        Assert.Equal("Badge", hero.heroBuff[0].name);
        Assert.Equal(999f, hero.heroBuff[0].time);
        Assert.Equal(43f, hero.hp, 3);           // 50 hp a second for three frames
        Assert.Equal(0f, hero.GetTotalBuff().speAddData.Get(HeroSpeAddDataType.atkAdd), 3);

        // A fallen hero's buffs are frozen.
        var shock = new HeroBuffData { name = "Shock", time = 0.01f };
        hero.AddBuff(shock);
        hero.hp = 0f;
        // At 0 hp no timer runs, so Shock, at 0.01 s, survives a 0.02 s frame.
        player.ManageAllArmyBuff();
        Assert.Equal(2, hero.heroBuff.Count);
    }
}
