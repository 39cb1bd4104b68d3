using UnityEngine;
using Xunit;

public class PlotTests
{
    // The plot screen's objects that PlotRealHappen and PlotGo look up by name; PlotController sits with
    // the scene's ReGameController (and MissionController) on the object tagged "GameController".
    internal static PlotController MakePlot()
    {
        var game = ReGameController.Instance;
        game.gameObject.tag = "GameController";
        game.blackBack = new GameObject("BlackBack");
        game.blackBack.AddComponent<TweenAlpha>();
        var bgm = GameBoot.Add<ReBGMController>();
        bgm.enabled = false;
        bgm.gameBGM = bgm.gameObject.AddComponent<AudioSource>();
        var plot = EngineLoop.AddSceneComponent<PlotController>(game.gameObject);
        plot.enabled = false;
        GameObject ui = plot.plotUI = new GameObject("PlotUI");
        GameBoot.Child(ui, "ScreenBlack", typeof(UISprite), typeof(TweenAlpha));
        GameBoot.Child(ui, "BackPic", typeof(UISprite), typeof(TweenAlpha));
        GameBoot.Child(ui, "TalkBack", typeof(UISprite));
        foreach (string n in new[] { "Name", "Name1", "Arrow", "Arrow1", "Next" }) GameBoot.Child(ui, "TalkBack/" + n, typeof(UILabel));
        GameBoot.Child(ui, "SpeakAside", typeof(TweenAlpha), typeof(TweenPosition));
        GameBoot.Child(ui, "SpeakAside/TalkText", typeof(UILabel), typeof(TypewriterEffect), typeof(AudioSource));
        GameBoot.Child(ui, "SpeakAside/Next");
        GameBoot.Child(ui, "TextBox", typeof(TweenAlpha), typeof(TweenPosition));
        plot.plotText = GameBoot.Child(ui, "TextBox/PlotText", typeof(UILabel), typeof(TypewriterEffect), typeof(AudioSource));
        plot.skipButton = new GameObject("Skip");
        plot.skipButton.AddComponent<UIButton>();
        plot.LeftScreen = new GameObject("LeftScreen");
        plot.RightScreen = new GameObject("RightScreen");
        ui.SetActive(false);
        return plot;
    }

    [Fact]
    public void QueuedPlotPlaysEachLineAndEnds()
    {
        GameBoot.Boot();
        GameBoot.Add<ReGameController>().enabled = false;
        PlotController plot = MakePlot();
        WorldData world = ReGameController.Instance.worldData;

        plot.PlotHappen("3");
        plot.PlotHappen(3);
        Assert.Equal(new[] { 3 }, world.plotNeedHappen);

        plot.PlotRealHappen(world.plotNeedHappen[0]);
        Assert.True(plot.plotUI.activeSelf);
        Assert.Equal(0.02f, Time.timeScale);
        Assert.False(plot.skipButton.activeSelf);
        UILabel aside = plot.plotUI.transform.Find("SpeakAside/TalkText").GetComponent<UILabel>();
        Assert.Equal("剧情3：事情有了新的进展。", aside.text);

        plot.PlotGo(); // finishes the typing of the first line
        Assert.Equal("剧情3：事情有了新的进展。", aside.text);
        plot.PlotGo(); // the last line
        Assert.Equal("队伍继续前进。", aside.text);
        plot.PlotGo(); // its typing
        Assert.True(plot.plotUI.activeSelf);
        plot.PlotGo(); // the end
        Assert.False(plot.plotUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { 3 }, world.plotHappened);
        Assert.True(ReGameDataController.playerPrefData.playerPrefData.ContainsKey("PlotSeen3"));
        Assert.Null(ReBGMController.Instance.plotBgm);

        // A plot seen before offers the skip button; the special show version queues none.
        plot.PlotRealHappen(3);
        Assert.True(plot.skipButton.activeSelf);
        ReGameDataController.Instance.Version = Version.SpeShowVersion;
        plot.PlotHappen(4);
        Assert.DoesNotContain(4, world.plotNeedHappen);
    }

    [Fact]
    public void ACampPlotPlayedToItsEndOpensItsBuilding()
    {
        CampScene.Make();
        CampBuildingTests.MakeBuildings();
        PlotController plot = MakePlot();
        ForceData player = CampScene.Player.PlayerData;
        int heroes = player.maxMemberNum;
        Assert.Equal(-1, CampScene.Game.worldData.campBuildingLv[2]);

        plot.PlotHappen(17); // the camp queues it once three areas are passed
        plot.PlotRealHappen(17);
        for (int i = 0; i < 4; i++) plot.PlotGo(); // the typing, the last line, its typing, the end
        Assert.Equal(0, CampScene.Game.worldData.campBuildingLv[2]); // the hospital, with a place for a hero
        Assert.Equal(heroes + 1, player.maxMemberNum);
        Assert.Empty(GameBoot.Errors);
    }
}
