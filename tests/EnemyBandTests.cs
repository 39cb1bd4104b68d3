using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyBandTests
{
    static NpcArmy Band(int armyTypeID, int bossLv, int heroNum = 0)
    {
        var band = GameBoot.Add<NpcArmy>();
        band.armyTypeID = armyTypeID;
        band.bossLv = bossLv;
        band.heroNum = heroNum;
        return band;
    }

    [Fact]
    public void BandIsBuiltFromThePointAndItsArmyTypeOnItsFirstFrame()
    {
        SquadFightTests.Scene(); // danger 4
        var game = ReGameController.Instance;
        NpcArmy band = Band(-1, 1);
        Random.InitState(7);
        EngineLoop.Frame();

        Assert.True(band.inited);
        // A random army type among those allowed to be rolled, and its name.
        Assert.False(ReGameDataController.Instance.reEnemyArmyData[band.armyTypeID].noRandomGenerate);
        Assert.Equal(ReGameDataController.Instance.reEnemyArmyData[band.armyTypeID].name, band.armyName);
        // Danger 4 and boss level 1 give 3 or 4 members (one fewer on the 30% shrink roll), each on
        // its own skeleton in line order.
        Assert.InRange(band.heroNum, 2, 4);
        Assert.Equal(band.heroNum, band.npcFormation.Count);
        Assert.Equal(band.npcFormation, band.heroSkeleton.Select(s => s.GetComponent<Hero>().heroData));
        // Boss level 1 hands two rank-1 members out (a boss level rise at danger 4 would give 2 and 1).
        Assert.True(band.npcFormation.Count(h => h.bossLv >= 1) >= 2);
        for (int i = 0; i < band.heroNum; i++)
        {
            HeroData h = band.npcFormation[i];
            Assert.True(h.isNPC);
            // Gear suits the place in the line; 11 to 13 levels at danger 4, plus the rank.
            Assert.True(game.reWeaponTypeData[h.weapon.weaponType].suitPos[i]);
            Assert.NotNull(h.armor);
            Assert.InRange(h.lv, 11 + h.bossLv, 13 + h.bossLv);
        }
        // One leader, among the highest ranks.
        HeroData leader = Assert.Single(band.npcFormation, h => h.teamLeader);
        Assert.Equal(band.npcFormation.Max(h => h.bossLv), leader.bossLv);
    }

    [Fact]
    public void NamedBossesKeepTheirPlaceAndEventsShrinkOrCapTheBand()
    {
        SquadFightTests.Scene();
        var game = ReGameController.Instance;

        // The nest's cannon guard (-2) at boss level 3: the commander, cloned, holds place 2 at rank
        // 3 and leads; the band takes its name and danger (4) from the boss table.
        NpcArmy nest = Band(-2, 3);
        Random.InitState(3);
        nest.InitNpcArmy();
        Assert.Equal(game.reEnemyBossData[0].name, nest.armyName);
        HeroData commander = nest.npcFormation[1];
        Assert.Equal(game.reBossData[0].name, commander.name);
        Assert.NotSame(game.reBossData[0], commander);
        Assert.Equal(3, commander.bossLv);
        Assert.True(commander.teamLeader);
        Assert.Equal(ReGameDataController.Instance.GetJobData(commander.jobName).skill.Count, commander.skillData.Count);
        Assert.InRange(commander.lv, game.reBossData[0].lv + 14, game.reBossData[0].lv + 16);
        Assert.Empty(game.reBossData[0].skillData);

        // Event 17 cuts a band of 4 without bosses to 2 and ranks both up; event 18 caps any band at 3.
        game.worldData.playerPoint.speLocalEventID = 17;
        NpcArmy cut = Band(0, 0, 4);
        cut.InitNpcArmy();
        Assert.Equal(2, cut.npcFormation.Count);
        Assert.All(cut.npcFormation, h => Assert.Equal(1, h.bossLv));
        game.worldData.playerPoint.speLocalEventID = 18;
        NpcArmy capped = Band(0, 3, 4);
        capped.InitNpcArmy();
        Assert.Equal(3, capped.npcFormation.Count);
    }
}
