/*
 * Checks ReGameController's item makers against table data. Weapons, armor and decorations are
 * rolled over twenty seeds and checked for level, rarity and effect names through a shared helper.
 * Medicines and car parts are checked as scaled copies of their templates. Heroes are made both as
 * enemies and as recruits that join the force. ForceDataTests.Camp builds the scene and must run
 * first in each test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipmentMakerTests
{
    /// <summary>Each special name is the name of one of the item's effects, up to three of them.</summary>
    static void AssertNamedEffects(List<string> speName, HeroSpeAddData effects)
    {
        // Each nonzero effect adds one name: a positive value gives the table entry's positiveName
        // and a negative one its negativeName, so -0.2 at index 3 adds
        // heroSpeDataBase[3].negativeName.
        var names = new List<string>();
        for (int i = 0; i < effects.heroSpeAddData.Count; i++)
        {
            if (effects.heroSpeAddData[i] != 0)
            {
                HeroSpeAddDataBase spe = ReGameDataController.Instance.heroSpeDataBase[i];
                names.Add(effects.heroSpeAddData[i] > 0 ? spe.positiveName : spe.negativeName);
            }
        }
        // The count is capped at three, so five nonzero effects expect three names and no effects
        // expect none.
        Assert.Equal(System.Math.Min(3, names.Count), speName.Count);
        Assert.All(speName, name => Assert.Contains(name, names));
    }

    [Fact]
    public void WeaponsArmorsAndDecorationsComeAtTheAskedLevelAndRarityWithNamedEffects()
    {
        RePlayer player = ForceDataTests.Camp();
        ReGameController game = ReGameController.Instance;
        // Counts the rare weapons' named effects across every seed, for the check after the loop.
        int effects = 0;
        for (int seed = 1; seed <= 20; seed++)
        {
            // Seeding UnityEngine.Random makes each of the twenty rolls repeatable.
            UnityEngine.Random.InitState(seed);

            // The one-entry list pins the weapon type to 4, as asserted below.
            ReWeaponData rare = game.WeaponGenerator(12, 3, new List<int> { 4 }, true);
            Assert.Equal(6, rare.rareLv);        // a level-3 boss always drops the rarest
            Assert.Equal(10, rare.lv);           // treasure level held to 10
            Assert.Equal(4, rare.weaponType);
            Assert.Contains(rare.star, new[] { 2, 3 });
            Assert.True(rare.identified);
            AssertNamedEffects(rare.speName, rare.speAddData);
            effects += rare.speName.Count;

            // Without level or type, the rarity falls anywhere from 0 to 5 and never reaches the 6
            // that the boss level 3 call forces.
            ReWeaponData plain = game.WeaponGenerator(0, 0);
            Assert.InRange(plain.rareLv, 0, 5);
            Assert.Equal(0, plain.star);
            Assert.False(plain.identified);
            AssertNamedEffects(plain.speName, plain.speAddData);

            // The one-entry list sets heavyLv to 2, just as the weapon's list sets its type.
            ReArmorData armor = game.ArmorGenerator(9, 1, new List<int> { 2 });
            Assert.Equal(6, armor.rareLv);
            Assert.Equal(1, armor.lv);
            Assert.Equal(2, armor.heavyLv);
            Assert.Equal(armor.baseDef, armor.def);
            AssertNamedEffects(armor.speName, armor.speAddData);

            ReDecorationData decoration = game.DecorationGenerator(1, true);
            Assert.Equal(2, decoration.rareLv);  // decorations start at rarity 2
            // The decoration's name is looked up in GlobalData.DecorationTypeName by its type.
            Assert.Equal(GlobalData.DecorationTypeName[decoration.decorationType], decoration.name);
            Assert.InRange(decoration.decorationType, 0, 3);
            AssertNamedEffects(decoration.speName, decoration.speAddData);
        }
        // A maker that never adds effects would pass every helper check, since zero names match
        // zero effects; this check catches that.
        Assert.True(effects > 0);
        // The tables' templates are not changed by the makers.
        Assert.Equal(0, ReGameDataController.Instance.reWeaponData[0].rareLv);
    }

    [Fact]
    public void MedicinesAndCarPartsScaleFromTheirTemplatesByLevel()
    {
        RePlayer player = ForceDataTests.Camp();
        ReGameController game = ReGameController.Instance;

        // The result must not be an entry of the table list itself.
        ReMedicineData med = game.MedGenerator(1);
        Assert.Equal(1, med.lv);
        Assert.DoesNotContain(med, ReGameDataController.Instance.reMedicineData);

        // The recipe string is "template:level". At level 2 the hp and cost are tripled and the
        // speed doubled. For the gun at "1:3", the cost is multiplied by 4 and the damage by 1.6,
        // so the cost factor is the level plus one in both cases.
        CarPartData template = ReGameDataController.Instance.reCarPartDataBase[1];
        CarPartData part = game.CarPartGenerator(1, 2);
        Assert.Equal(2, part.lv);
        Assert.Equal("1:2", part.recipe);
        Assert.Equal(template.carPartHp * 3, part.carPartHp, 3);
        Assert.Equal(template.speed * 2, part.speed, 3);
        Assert.Equal(template.costMoney * 3, part.costMoney);
        // The string overload parses the same recipe, so both calls must give equal parts.
        CarPartData again = game.CarPartGenerator("1:2");
        Assert.Equal(part.carPartHp, again.carPartHp);
        // The template's level stays 0, so the maker scaled a separate object.
        Assert.Equal(0, template.lv);

        CarWeaponData gun = game.CarWeaponGenerator("1:3");
        CarWeaponData gunTemplate = ReGameDataController.Instance.reCarWeaponDataBase[1];
        Assert.Equal(3, gun.lv);
        Assert.Equal(gunTemplate.dam * 1.6f, gun.dam, 3);
        Assert.Equal(gunTemplate.costMoney * 4, gun.costMoney);
    }

    [Fact]
    public void HeroesComeWithTheirStarsJobFreeNamesAndRecruitsWithLevels()
    {
        RePlayer player = ForceDataTests.Camp();
        ReGameController game = ReGameController.Instance;
        JobData job = ReGameDataController.Instance.GetJobData("突击兵");

        // The enemy comes at star 5 and level 0, with one skill per skill of its job.
        HeroData enemy = game.HeroGenerator(9, true, "突击兵", 400f);
        Assert.Equal(5, enemy.star);
        Assert.True(enemy.isNPC);
        Assert.Equal(0, enemy.lv);
        Assert.Equal(job.skill.Count, enemy.skillData.Count);
        Assert.InRange(enemy.baseAttri.Sum(), 25, 30);      // 1 each and 20 to 25 more
        // Each wound value must stay at or below 99.
        Assert.True(enemy.woundState.Infect <= 99 && enemy.woundState.Injury <= 99 && enemy.woundState.Fracture <= 99);
        Assert.Equal(enemy.realmaxhp, enemy.hp);
        Assert.False(enemy.baseSpeAddData.isEmpty());

        // The point's treasure level 4 sets the recruits' levels to 4 through 6 below.
        game.worldData.playerPoint = new LocalPoint { treasureLv = 4 };
        var names = new HashSet<string>();
        for (int i = 0; i < 6; i++)
        {
            HeroData recruit = game.HeroGenerator(1, false);
            Assert.False(recruit.isNPC);
            Assert.InRange(recruit.lv, 4, 6);
            // Spent plus unspent attribute points come to 5 to 10 plus 2 per level, so a level 5
            // recruit holds 15 to 20.
            Assert.InRange(recruit.baseAttri.Sum() + recruit.leftAttri, 5 + 2 * recruit.lv, 10 + 2 * recruit.lv);
            Assert.False(ReGameDataController.Instance.GetJobData(recruit.jobName).hide);
            // Each recruit joins the force before the next is made, and HashSet.Add returning true
            // shows that no two of the six share a name.
            player.GetHero(recruit);
            Assert.True(names.Add(recruit.name));
        }
    }
}
