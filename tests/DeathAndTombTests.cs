/*
 * Tests what happens when heroes die and when a game ends, against a hand-built main scene. Scene
 * adds the game, player, fight, prefab and hero-list controllers, along with the panels and
 * children their code looks up by name. Hero puts a new hero both in the roster and in the
 * formation. One test follows a hero dying of wounds into the tomb screen. The other two lose the
 * game through a plot hero's death and finish it through the last plot, checking the texts shown
 * and the points, counters and scene change written to player prefs.
 */
using static GameBoot;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DeathAndTombTests
{


    // The main scene's controllers that a death, a defeat and the end of the game reach, with the objects they find by name.
    static RePlayer Scene()
    {
        GameBoot.Boot();
        var game = Off(GameBoot.Add<ReGameController>());
        game.localMap = Hidden("LocalMap");
        game.gameLosePanel = Hidden("GameLosePanel");
        // The lose panel and the end screen get the label children whose text the later asserts
        // read.
        foreach (string n in new[] { "LoseReason", "LegacyPoint", "LoseLabel" }) GameBoot.Child(game.gameLosePanel, n, typeof(UILabel));
        GameBoot.Child(game.gameLosePanel, "GiveUp");
        GameBoot.Child(game.gameLosePanel, "Load");
        game.gameEndBlack = Hidden("GameEndBlack");
        GameBoot.Child(game.gameEndBlack, "GameEndInfo", typeof(UILabel));
        GameBoot.Child(game.gameEndBlack, "LegacyPoint", typeof(UILabel));
        GameBoot.Child(game.gameEndBlack, "DeadHeroList/Grid", typeof(UIGrid));
        Off(GameBoot.Add<FightController>());

        var player = Off(GameBoot.Add<RePlayer>());
        GameObject panel = player.speShowPanel = Hidden("SpeShowPanel");
        panel.AddComponent<TweenScale>();
        GameBoot.Child(panel, "GetItem", typeof(UISprite));
        GameBoot.Child(panel, "GetItem/SureButton", typeof(UISprite), typeof(TweenScale));
        GameBoot.Child(panel, "GetItem/Title", typeof(UILabel));
        GameBoot.Child(panel, "GetItem/Icon", typeof(TweenScale));
        GameBoot.Child(panel, "FinishSearchObj/MedView/MedTable");
        GameBoot.Child(panel, "FinishSearchObj/EquipView/EquipTable");
        GameBoot.Child(panel, "PicAndText");
        GameBoot.Child(panel, "MissionObj/MissionBag", typeof(UIButton), typeof(TweenPosition));

        // Hero icons come from a loaded resource with a HeroIcon added and turned off. The prefab
        // controller and the hero list share it.
        var heroIcon = Resources.Load<GameObject>("Test/HeroIcon");
        heroIcon.AddComponent<HeroIcon>().enabled = false;
        var prefabs = Off(GameBoot.Add<RePrefabController>());
        prefabs.heroIconPrefab = heroIcon;
        prefabs.speBonus = Resources.Load<GameObject>("Test/SpeBonus");
        Off(GameBoot.Add<HeroList>()).heroPrefab = heroIcon;
        return player;
    }

    /// <summary>
    /// The hero goes into both lists because the death asserts check that it leaves both.
    /// </summary>
    static HeroData Hero(string name)
    {
        var hero = new HeroData { name = name };
        RePlayer.Instance.PlayerData.heros.Add(hero);
        RePlayer.Instance.PlayerData.formation.Add(hero);
        return hero;
    }

    [Fact]
    public void AHeroDiesOfWoundsAndLiesInTheTomb()
    {
        RePlayer player = Scene();
        ForceData data = player.PlayerData;
        HeroData hero = Hero("老兵");
        // Injury at 100 kills while 99 does not, so death here needs the full 100.
        hero.woundState.Injury = 100;
        HeroData hurt = Hero("伤员");
        hurt.woundState.Injury = 99;

        player.ManagePlayerHeroDeath();
        Assert.True(hero.dead);
        // The reason starts with a space, and the popup title keeps that space when it joins the
        // reason on.
        Assert.Equal(" 外伤", hero.deadReason);
        Assert.Equal(new[] { hero }, data.deadHeros);
        Assert.Equal(new[] { hurt }, data.heros);
        Assert.Equal(new[] { hurt }, data.formation);
        Assert.True(player.speShowPanel.activeSelf);
        Assert.Equal("队员伤重不治！原因 外伤", player.speShowPanel.transform.Find("GetItem/Title").GetComponent<UILabel>().text);
        Assert.Same(hero, player.speShowPanel.transform.Find("GetItem/Icon").GetChild(0).GetComponent<HeroIcon>().heroData);

        // The tomb lists the dead and the dismissed.
        var dismissed = new HeroData { name = "退伍兵" };
        data.dismissedHeros.Add(dismissed);
        data.heroResistStrengthPerDay = 1.5f;
        GameObject tomb = Hidden("TombUI");
        var tombUI = tomb.AddComponent<TombUIController>();
        tombUI.deadHeroGrid = GameBoot.Child(tomb, "Dead", typeof(UIGrid)).GetComponent<UIGrid>();
        tombUI.dismissedHeroGrid = GameBoot.Child(tomb, "Dismissed", typeof(UIGrid)).GetComponent<UIGrid>();
        GameBoot.Child(tomb, "StrengthPerDayText", typeof(UILabel));
        tomb.SetActive(true);
        // Turning the tomb on is what fills both grids.
        Assert.Equal(1, tombUI.deadHeroGrid.transform.childCount);
        Assert.Same(hero, tombUI.deadHeroGrid.transform.GetChild(0).GetComponent<HeroIcon>().heroData);
        Assert.Same(dismissed, tombUI.dismissedHeroGrid.transform.GetChild(0).GetComponent<HeroIcon>().heroData);
        // The rate of 1.5 is shown with two decimals and a plus sign.
        Assert.Equal("每日革命士气 +1.50", tomb.transform.Find("StrengthPerDayText").GetComponent<UILabel>().text);

        // A dismissed hero who falls at the front moves to the dead; the tomb follows on its next frame.
        data.dismissedHeros.Remove(dismissed);
        data.deadHeros.Add(dismissed);
        // After two frames the redrawn dead grid names the new icon after its index, "1".
        EngineLoop.Run(2);
        Assert.Equal(0, tombUI.dismissedHeroGrid.transform.childCount);
        Assert.Equal(2, tombUI.deadHeroGrid.transform.childCount);
        Assert.Equal("1", tombUI.deadHeroGrid.transform.GetChild(1).name);
        Assert.Same(dismissed, tombUI.deadHeroGrid.transform.GetChild(1).GetComponent<HeroIcon>().heroData);
    }

    [Fact]
    public void APlotHerosDeathLosesTheGameAndBanksItsLegacyPoints()
    {
        RePlayer player = Scene();
        HeroData leader = Hero("王子");
        leader.isPlotHero = true;
        // Both wounds are at 100, and both show up in the lose reason below.
        leader.woundState.Infect = 100;
        leader.woundState.Fracture = 100;
        ReGameController game = ReGameController.Instance;
        // 12.7 points are gained, but the lose panel shows 12, so the fraction is dropped.
        game.GetLegacyPoint(12.7f);

        player.ManagePlayerHeroDeath();
        Assert.False(game.gameLosePanel.activeSelf); // the death is shown first
        player.speShowPanel.SetActive(false);
        // The second call, made with the death panel hidden, is the one that opens the lose panel.
        player.ManagePlayerHeroDeath();
        Assert.True(game.gameLosePanel.activeSelf);
        Assert.Equal("原因 王子伤重不治！原因 感染 骨折", game.gameLosePanel.transform.Find("LoseReason").GetComponent<UILabel>().text);
        Assert.Equal("12", game.gameLosePanel.transform.Find("LegacyPoint").GetComponent<UILabel>().text);
        Assert.False(game.gameLosePanel.transform.Find("Load").gameObject.activeSelf); // there is no save to load

        ReGameDataController.playerPrefData.playerPrefData.SetKey("LegacyPointWaitToCollect", 3);
        game.GiveUpGame();
        // Giving up adds the 12 shown to the 3 already waiting, making 15. It also counts a round
        // and loads the Menu scene.
        Assert.Equal(15, ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPointWaitToCollect"));
        Assert.Equal(1, ReGameDataController.playerPrefData.playerPrefData.GetInt("GameRound"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheLastPlotEndsTheGameAndBanksItsLegacyPoints()
    {
        Scene();
        PlotController plot = PlotTests.MakePlot();
        ReGameController game = ReGameController.Instance;
        game.worldData.gameDifficulty = 1;
        game.worldData.day = 40;
        game.GetLegacyPoint(20.5f);
        RePlayer.Instance.PlayerData.deadHeros.Add(new HeroData { name = "老兵" });

        // Plot 14 is queued and then played from plotNeedHappen.
        plot.PlotHappen(14);
        plot.PlotRealHappen(game.worldData.plotNeedHappen[0]);
        for (int i = 0; i < 3; i++) plot.PlotGo(); // the typing, the last line, its typing
        Assert.False(game.gameEndBlack.activeSelf);
        plot.PlotGo(); // the plot's end call
        Assert.True(game.gameEndBlack.activeSelf);
        Assert.True(plot.plotUI.activeSelf); // the plot screen stays up behind the end
        // The time scale is back at 1 when the end screen opens.
        Assert.Equal(1f, Time.timeScale);
        // The final day shown is one more than the stored day of 40.
        Assert.Contains("最终天数：41", game.gameEndBlack.transform.Find("GameEndInfo").GetComponent<UILabel>().text);
        // 20.5 points are shown as 20, with the fraction dropped as on the lose panel.
        Assert.Equal("20", game.gameEndBlack.transform.Find("LegacyPoint").GetComponent<UILabel>().text);
        // The grid holds one icon for the one dead hero added.
        Assert.Equal(1, game.gameEndBlack.transform.Find("DeadHeroList/Grid").childCount);
        PlayerPrefDictionary prefs = ReGameDataController.playerPrefData.playerPrefData;
        Assert.Equal(1, prefs.GetInt("AchData22")); // finished on the second difficulty
        Assert.Equal(1, prefs.GetInt("FinishGameTime"));

        // The real end banks the 20 points and records the round and a finish keyed by difficulty
        // 1, then loads the Menu scene.
        game.GameRealEnd();
        Assert.Equal(20, prefs.GetInt("LegacyPointWaitToCollect"));
        Assert.Equal(1, prefs.GetInt("GameRound"));
        Assert.Equal(1, prefs.GetInt("GameHardLvFinished1"));
        Assert.Equal(1, prefs.GetInt("GameFinished"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
