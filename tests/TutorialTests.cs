/*
 * Tests for the tutorial controller. Scene boots the harness, closes the overlays and builds the
 * tutorial screen, and each test calls it first. The tests then drive lessons through start,
 * advance, skip and reset. They check tutorialStarted, Time.timeScale, the screen's visibility and
 * the per-lesson "TutorialFinished" player pref keys.
 */
using static GameBoot;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TutorialTests
{


    // The overlays that MainTutorialStart looks at, closed, and the tutorial screen's own objects.
    static TutorialController Scene()
    {
        GameBoot.Boot();
        // Each panel field is set on the value Off returns, so Off must hand back the same
        // component it was given.
        Off(GameBoot.Add<ReGameController>()).sureMenu = Hidden("SureMenu");
        Off(GameBoot.Add<RePlayer>()).speShowPanel = Hidden("SpeShowPanel");
        Off(GameBoot.Add<NewspaperController>()).newspaperUI = Hidden("Newspaper");
        Off(GameBoot.Add<PlotController>()).plotUI = Hidden("PlotUI");
        Off(GameBoot.Add<LocalEventController>()).stuffUI = Hidden("StuffUI");
        var area = Hidden("Area");
        var areaGame = Off(EngineLoop.AddSceneComponent<AreaGameController>(area));
        areaGame.backGroundNow[0] = areaGame.backGroundNext[0] = new GameObject();
        area.SetActive(true);
        // This speed of 2 is the value Time.timeScale is expected to return to once a lesson
        // closes, which tells it apart from a plain 1.
        areaGame.nowTimeScale = 2;

        var tutorial = GameBoot.Add<TutorialController>();
        tutorial.tutorialUI = Hidden("TutorialUI");
        tutorial.tutorialUIText = GameBoot.Child(tutorial.tutorialUI, "Text", typeof(UILabel), typeof(TweenScale), typeof(AudioSource));
        tutorial.tutorialCover = GameBoot.Child(tutorial.tutorialUI, "Cover", typeof(UISprite)).GetComponent<UISprite>();
        tutorial.tutorialPic = GameBoot.Child(tutorial.tutorialUI, "Pic", typeof(UISprite), typeof(TweenAlpha)).GetComponent<UISprite>();
        // Only one picture is registered, so ShowTutorialPic is exercised with index 0 alone.
        tutorial.tutorialPics = new List<GameObject> { Hidden("Pic0") };
        return tutorial;
    }

    [Fact]
    public void ALessonShowsItsStepsOnceAndCanBeReset()
    {
        TutorialController tutorial = Scene();
        // Finished lessons are checked as keys made of the lesson number followed by
        // "TutorialFinished".
        PlayerPrefDictionary prefs = ReGameDataController.playerPrefData.playerPrefData;

        // Starting a lesson pauses the game at timeScale 0 and opens the screen with that lesson's
        // first text.
        tutorial.MainTutorialStart(0);
        Assert.Equal(0, tutorial.tutorialStarted);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(tutorial.tutorialUI.activeSelf);
        Assert.Equal("[000000]欢迎来到营地。\n点击建筑可以查看功能。", tutorial.tutorialUIText.GetComponent<UILabel>().text);

        tutorial.MainTutorialGo(); // too soon after the start: ignored
        Assert.Equal(0, tutorial.tutorialStarted);
        // Once the loop has run 30, the next advance is accepted, and lesson 0 closes after that
        // single accepted step.
        EngineLoop.Run(30);
        tutorial.MainTutorialGo();
        Assert.Equal(-1, tutorial.tutorialStarted);
        Assert.False(tutorial.tutorialUI.activeSelf);
        Assert.Equal(2f, Time.timeScale); // the area's own speed again
        Assert.True(prefs.ContainsKey("0TutorialFinished"));

        // A finished lesson does not start again; a story waiting to be told holds any lesson back.
        tutorial.MainTutorialStart(0);
        Assert.Equal(-1, tutorial.tutorialStarted);
        // A single entry in plotNeedHappen is enough to refuse lesson 1. Clearing it lets the same
        // lesson start just below.
        ReGameController.Instance.worldData.plotNeedHappen.Add(3);
        tutorial.MainTutorialStart(1);
        Assert.Equal(-1, tutorial.tutorialStarted);
        ReGameController.Instance.worldData.plotNeedHappen.Clear();

        // Skipping finishes the lesson as completing it does.
        tutorial.MainTutorialStart(1);
        Assert.Equal(1, tutorial.tutorialStarted);
        tutorial.SkipButtonClicked();
        Assert.Equal(-1, tutorial.tutorialStarted);
        Assert.True(prefs.ContainsKey("1TutorialFinished"));

        // The reset removes every finished key shown, and a lesson never run before then starts
        // normally.
        tutorial.ResetAllTutorial();
        Assert.False(prefs.ContainsKey("0TutorialFinished"));
        Assert.False(prefs.ContainsKey("1TutorialFinished"));
        tutorial.MainTutorialStart(2);
        Assert.Equal(2, tutorial.tutorialStarted);
    }

    [Fact]
    public void TheShowVersionTeachesOnlyItsOwnLessonsAndPicturesShowOnce()
    {
        TutorialController tutorial = Scene();
        // The first call shows the picture. After it is hidden by hand, a second call leaves it
        // hidden.
        tutorial.ShowTutorialPic(0);
        Assert.True(tutorial.tutorialPics[0].activeSelf);
        tutorial.tutorialPics[0].SetActive(false);
        tutorial.ShowTutorialPic(0);
        Assert.False(tutorial.tutorialPics[0].activeSelf);

        // Under this version, lesson 6 is refused while lesson 5 still starts.
        ReGameDataController.Instance.Version = Version.SpeShowVersion;
        tutorial.MainTutorialStart(6);
        Assert.Equal(-1, tutorial.tutorialStarted);
        tutorial.MainTutorialStart(5);
        Assert.Equal(5, tutorial.tutorialStarted);
    }
}
