/*
 * Covers how a hero's condition and growth are bounded: damage and healing against shields and
 * invincibility, morale and wound limits, experience turning into levels, attribute points and
 * skill openings, and the talent, attribute and skill buttons. Each test starts a camp through
 * ForceDataTests.Camp and a recruit from Recruit with fixed attributes and no special effects, so
 * every expected number follows from those values. CountAllArmyInfo is run again after hand edits
 * so that derived values follow them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HeroGrowthTests
{
    /// <summary>
    /// The order of baseAttri is the attribute index: index 1 is agility, so a talent of +1 agility
    /// makes totalAttri[1] 6.
    /// </summary>
    static HeroData Recruit(RePlayer player)
    {
        HeroData hero = ReGameController.Instance.HeroGenerator(2, false, "突击兵", 0f);
        player.GetHero(hero);
        hero.baseAttri = new List<int> { 5, 5, 0, 4, 3 };
        hero.baseSpeAddData = new HeroSpeAddData();
        hero.hobby = "射击";
        hero.age = 30;
        hero.height = 170;
        hero.weight = 60;
        hero.exp = 0;
        player.CountAllArmyInfo();
        return hero;
    }

    [Fact]
    public void DamageHitsShieldsFirstAndWoundsWhileMoraleAndWoundsChangeWithinTheirBounds()
    {
        RePlayer player = ForceDataTests.Camp();
        HeroData hero = Recruit(player);
        // With the camp inactive, hp is not refilled, so damage stays on the hero.
        ReGameController.Instance.campObj.SetActive(false);
        float resist = hero.woundResist;
        Assert.True(resist > 0f);

        var guard = new HeroBuffData { name = "Guard", time = 30, shield = 6 };
        hero.AddBuff(guard);
        float hp = hero.hp;
        // A fixed seed makes any random draw in the hit repeat from run to run.
        UnityEngine.Random.InitState(7);
        // The shield of 6 takes the first 6 of the 10 damage, and only the remaining 4 reach hp.
        // Wounds then grow by half of that 4, reduced by woundResist.
        hero.ChangeHp(-10f);
        Assert.Equal(hp - 4f, hero.hp, 3);
        Assert.Equal(0f, hero.heroBuff[0].leftShield);
        Assert.Equal(0.5f * 4f * (1 - resist), hero.woundState.CountTotalWound(), 3);

        hero.AddBuff(new HeroBuffData { name = "Untouchable", time = 30, invincible = true });
        // Buffs are managed before the hit. Under invincibility, 20 damage leaves hp where it was,
        // while healing of 2 still applies.
        player.ManageArmyBuff(hero);
        hero.ChangeHp(-20f);
        Assert.Equal(hp - 4f, hero.hp, 3);
        hero.ChangeHp(2f);
        Assert.Equal(hp - 2f, hero.hp, 3);
        hero.heroBuff.Clear();
        hero.ResetTotalBuff();
        hero.ChangeHp(-1000f);
        Assert.Equal(1f, hero.hp);               // out of a fight no one falls

        hero.morale = 50f;
        // A gain is scaled by moraleRecover, while the drop of 100 is simply clamped at 0 and the
        // gain of 500 at maxMorale.
        hero.ChangeMorale(10f);
        Assert.Equal(50f + 10f * hero.moraleRecover, hero.morale, 3);
        hero.ChangeMorale(-100f);
        Assert.Equal(0f, hero.morale);
        hero.ChangeMorale(500f);
        Assert.Equal(hero.maxMorale, hero.morale);

        hero.RecoverWound();
        hero.ChangeWound(10f);
        Assert.Equal(10f * (1 - resist), hero.woundState.Infect, 3);
        hero.woundState.Infect = 30f;
        hero.woundState.Injury = 10f;
        hero.woundState.Fracture = 0f;
        // Curing 8 lowers infection from 30 to 24 and injury from 10 to 8: a fifth off each, 8
        // points in all, split 30:10.
        hero.CureWound(8f);
        Assert.Equal(24f, hero.woundState.Infect, 3);
        Assert.Equal(8f, hero.woundState.Injury, 3);
        hero.woundState.Fracture = 100f;
        hero.dead = true;
        // Reviving caps a full fracture of 100 at 99 and clears dead.
        hero.ForceAlive();
        Assert.Equal(99f, hero.woundState.Fracture);
        Assert.False(hero.dead);
        hero.RecoverWound();
        Assert.Equal(0f, hero.woundState.CountTotalWound());
    }

    [Fact]
    public void ExperienceLevelsUpWithPointsAndSkillsAndFollowsTheDanger()
    {
        RePlayer player = ForceDataTests.Camp();
        // The last point's danger level of 0 is the one the experience rate is compared with.
        ReGameController.Instance.worldData.lastPoint = new LocalPoint { dangerLv = 0 };
        HeroData hero = Recruit(player);
        hero.lv = 2;
        hero.leftAttri = 0;
        player.CountAllArmyInfo();
        Assert.Equal(1f, hero.expRate);

        player.GetExp(hero, 100);                // two levels above the danger: 40%
        Assert.Equal(2, hero.lv);
        Assert.Equal(40f, hero.exp, 3);

        // 40 + 400 = 440. Levels 3 to 6 take 360, leaving 80 toward the next maxExp of 140. Four
        // levels at 2 points each give 8 points, and the player prefs record level 6.
        player.GetExp(hero, 400, false, false);  // 440: levels 3, 4, 5 and 6 take 60 + 80 + 100 + 120
        Assert.Equal(6, hero.lv);
        Assert.Equal(80f, hero.exp, 3);
        Assert.Equal(140f, hero.maxExp);
        Assert.Equal(8, hero.leftAttri);
        Assert.Equal(0, hero.skillLevel[1]);     // opened at level 5
        Assert.Equal(-1, hero.skillLevel[2]);
        Assert.Equal(6, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData10"));

        // Experience cannot fall below 0, and at MaxLv no experience is kept.
        player.GetExp(hero, -500, false, false);
        Assert.Equal(0f, hero.exp);
        hero.lv = GlobalData.MaxLv;
        player.GetExp(hero, 500, false, false);
        Assert.Equal(0f, hero.exp);

        // An enemy spends its points at once and takes a talent every fifth level.
        HeroData enemy = ReGameController.Instance.HeroGenerator(2, true, "突击兵", 0f);
        enemy.lv = 4;
        int points = enemy.CountAllBaseAttri();
        // The enemy's level-up spends its 2 new points at once. Reaching level 5 adds one talent.
        player.LevelUp(enemy, 0, false);
        Assert.Equal(0, enemy.leftAttri);
        Assert.Equal(points + 2, enemy.CountAllBaseAttri());
        Assert.Single(enemy.talentAdded);
    }

    [Fact]
    public void TalentsSkillsAndAttributePointsRaiseTheHero()
    {
        RePlayer player = ForceDataTests.Camp();
        HeroData hero = Recruit(player);
        hero.lv = 1;
        hero.leftAttri = 2;

        hero.AddTalent(1);                       // the second choice of the first tier: agility
        Assert.Equal(new[] { 1 }, hero.talentAdded);
        Assert.Equal(1f, hero.baseSpeAddData.Get(HeroSpeAddDataType.agl));
        player.CountAllArmyInfo();
        Assert.Equal(6, hero.totalAttri[1]);

        player.nowShowHero = hero;
        // The object's name "2" is the index of the attribute raised, and one point is spent on
        // it.
        player.AddAttriButtonClicked(new GameObject("2"));
        Assert.Equal(1, hero.baseAttri[2]);
        Assert.Equal(1, hero.leftAttri);

        // The skill button looks for RightMenu/JobMenu/0/Lv under heroDetails by name and plays
        // its TweenScale, so the path is built here.
        player.heroDetails = new GameObject("HeroDetails");
        var path = player.heroDetails.transform;
        foreach (string name in new[] { "RightMenu", "JobMenu", "0", "Lv" })
        {
            var child = new GameObject(name).transform;
            child.parent = path;
            path = child;
        }
        path.gameObject.AddComponent<TweenScale>();
        float damage = hero.skillData[0].baseDamage;
        float perLevel = ReGameDataController.Instance.GetJobData("突击兵").skillPerlevel[0].baseDamage;
        var skill = new GameObject("0");
        player.PlayerData.supply = 4;            // a level costs 5
        // With 4 supply the level costs 5 and is refused, so skillLevel stays 0.
        player.AddSkillButtonClicked(skill);
        Assert.Equal(0, hero.skillLevel[0]);
        player.PlayerData.supply = 20;
        player.AddSkillButtonClicked(skill);
        // The second click is refused because the skill would go above the hero's level 1, so
        // supply ends at 20 - 5 = 15.
        player.AddSkillButtonClicked(skill);     // not above the hero's level
        Assert.Equal(1, hero.skillLevel[0]);
        Assert.Equal(15f, player.PlayerData.supply);
        Assert.Equal(damage + perLevel, hero.skillData[0].baseDamage, 3);
        Assert.True(perLevel > 0f);
    }
}
