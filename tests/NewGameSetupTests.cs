using System.Reflection;
using UnityEngine;
using Xunit;

public class NewGameSetupTests
{
    // The title scene's NewGameData, under the name that the game scene looks for, started by the loop.
    static NewGameData StartTitleScene()
    {
        var newGame = EngineLoop.AddSceneComponent<NewGameData>(new GameObject("NewStart"));
        EngineLoop.Frame();
        return newGame;
    }

    [Fact]
    public void StartHeroesBecomeTheSquadWithTheLegacyGear()
    {
        var data = GameBoot.Boot();
        var prefs = ReGameDataController.playerPrefData.playerPrefData;
        prefs.SetKey("LegacyLevel0", 3);
        prefs.SetKey("LegacyLevel2", 1);
        prefs.SetKey("LegacyLevel3", 2);
        prefs.SetKey("LegacyLevel4", 5);
        prefs.SetKey("LegacyLevel5", 6);
        prefs.SetKey("LegacyLevel6", 5);
        prefs.SetKey("LegacyLevel7", 7);
        var newGame = StartTitleScene();
        HeroData first = newGame.StartHero[0], second = newGame.StartHero[1];
        Assert.Equal(data.GetLoadingText(first.name).describe, first.baseLifeDescribe.describeList[0].describe[0]);

        // The title screen's own setup: points left from the legacy level, nicknames, a special effect.
        var menu = GameBoot.Add<StartMenu>();
        menu.ResetPlayerLeftAttri();
        Assert.Equal(new[] { 2, 1 }, new[] { first.leftAttri, second.leftAttri });
        for (int i = 0; i < 2; i++)
        {
            menu.NowHeroID = i;
            menu.RandomPlayerNickname();
            menu.RandomPlayerSpe();
            Assert.Contains(newGame.StartHero[i].nickNameAfter, data.nickNameData.after);
            Assert.EndsWith(newGame.StartHero[i].nickNameAfter, newGame.StartHero[i].GetNickName());
        }

        // The game scene builds the squad from them.
        var player = GameBoot.Add<RePlayer>();
        var game = GameBoot.Add<ReGameController>();
        GameBoot.Add<PlotController>();
        var medList = GameBoot.Add<MedList>();
        medList.grid = new GameObject("MedGrid");
        medList.medIconPrefab = new GameObject("MedIcon");
        medList.medIconPrefab.AddComponent<MedIcon>();
        game.localMap = new GameObject("LocalMap");
        game.localMap.SetActive(false);
        Random.InitState(3);
        typeof(ReGameController).GetMethod("NormalBuildPlayerArmy", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, null);

        ForceData force = player.PlayerData;
        Assert.Equal(new[] { first, second }, force.formation);
        Assert.Empty(force.backup);
        // Star: the attribute points, spent or not, over 5.
        Assert.Equal(new[] { 12 / 5, 16 / 5 }, new[] { first.star, second.star });
        Assert.Equal(data.GetJobData(first.jobName).skill, first.skillData);
        Assert.Equal(data.GetJobData(second.jobName).skill, second.skillData);
        // Legacy gear: two weapons of the types 1, 2 and 4; with level 5 one armor of rarity 5 % 4 and armor level 5 / 4; with
        // level 7, 1 + 7 % 5 decorations of rarity 2 + 7 / 5; with level 5, medicines 50..53 and 50 again, two each.
        Assert.Equal(2, force.weapons.Count);
        Assert.All(force.weapons, w => Assert.Contains(w.weaponType, new[] { 1, 2, 4 }));
        Assert.Equal(new[] { (1, 1) }, force.armors.ConvertAll(a => (a.rareLv, a.lv)));
        Assert.Equal(new[] { 3, 3, 3 }, force.decorations.ConvertAll(d => d.rareLv));
        Assert.Equal(new[] { 4, 2, 2, 2 }, force.meds.ConvertAll(m => m.itemNum));
        Assert.InRange(force.money, 110, 129);
        Assert.InRange(force.supply, 110, 129);
        Assert.InRange(force.oil, 6, 10);
        Assert.Equal(2, force.wood);
        Assert.Equal(new[] { 0 }, game.worldData.plotNeedHappen);
    }

    [Fact]
    public void BodyHobbyAndLegacyRulesOfTheStartHeroes()
    {
        var data = GameBoot.Boot();
        var newGame = StartTitleScene();
        var menu = GameBoot.Add<StartMenu>();
        HeroData hero = newGame.StartHero[0];

        // Effects of height, weight and age by their bands, as the title screen shows them; none gives no text.
        hero.height = 168; hero.weight = 55; hero.age = 30;
        Assert.Equal(string.Empty, data.GetSpeDescribeText(hero.GetHeightSpeAdd()));
        Assert.Equal(string.Empty, data.GetSpeDescribeText(hero.GetWeightSpeAdd()));
        Assert.Equal(string.Empty, data.GetSpeDescribeText(hero.GetAgeSpeAdd()));
        string plus = GlobalData.LabelPositiveColor, minus = GlobalData.LabelNegativeColor;
        hero.height = 180;
        Assert.Equal(plus + "力量+1[-]\n" + minus + "敏捷-2[-]\n" + plus + "意志+1[-]", data.GetSpeDescribeText(hero.GetHeightSpeAdd()));
        hero.weight = 40;
        Assert.Equal(minus + "力量-1[-] " + plus + "敏捷+3[-] " + minus + "意志-2[-]", data.GetSpeDescribeText(hero.GetWeightSpeAdd(), false));
        hero.age = 19;
        Assert.Equal(plus + "智力+2[-]\n" + minus + "体质-2[-]", data.GetSpeDescribeText(hero.GetAgeSpeAdd()));
        // A hobby's effect from its table; a share is shown as a percentage.
        Assert.Equal(plus + "命中+5%[-]", data.GetSpeDescribeText(hero.GetHobbySpeAddData()));
        hero.hobby = "没有的爱好";
        Assert.Null(hero.GetHobbySpeAddData());
        Assert.Equal(string.Empty, data.GetSpeDescribeText(hero.GetHobbySpeAddData()));
        // The five attributes alike read as one.
        var all = new HeroSpeAddData();
        for (int i = 0; i < 5; i++) all.heroSpeAddData[i] = 2;
        Assert.Equal("全属性" + plus + "+2", data.GetSpeDescribeText(all));

        // Without legacy levels no points are left; points spent stay within the hero's.
        menu.ResetPlayerLeftAttri();
        Assert.Equal(new[] { 0, 0 }, new[] { newGame.StartHero[0].leftAttri, newGame.StartHero[1].leftAttri });
        ReGameDataController.playerPrefData.playerPrefData.SetKey("LegacyLevel0", 8);
        menu.ResetPlayerLeftAttri();
        var plusButton = new GameObject("+");
        plusButton.transform.parent = new GameObject("1").transform;
        Input.SetKey(KeyCode.LeftShift, true);
        menu.ChangeAttriButtonClicked(plusButton);
        Assert.Equal(new[] { 2, 6, 2, 2, 2 }, hero.baseAttri);
        Assert.Equal(0, hero.leftAttri);

        // The special effect's parts add up to the value rolled, each part scaled by its effect's unit.
        for (int seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            menu.RandomHeroSpe(0);
            Assert.InRange(hero.baseSpeAddValue, -2, 2);
            float sum = 0;
            for (int i = 0; i < data.heroSpeDataBase.Count; i++) sum += hero.baseSpeAddData.heroSpeAddData[i] / data.heroSpeDataBase[i].speValue;
            Assert.Equal(hero.baseSpeAddValue, sum, 3);
        }
    }
}
