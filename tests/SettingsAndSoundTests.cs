/*
 * Drives the settings menu, the music and the weather through the engine loop. SettingMenu reads
 * and writes the player-pref data, AudioListener, Screen and PlayerPrefs; ReBGMController picks
 * its track from frame to frame from the plot screen and the fight state, and GetRandomBGM weighs
 * tracks by kind and area; EnvironmentController rolls a new weather when its change time has run
 * out. The helpers build the objects each controller reads, with the controllers around it passed
 * through Off.
 */
using static GameBoot;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SettingsAndSoundTests
{

    // The settings panel with the widgets it reads, woken as the scene would once they are set.
    static SettingMenu Menu()
    {
        // The object starts inactive so the menu added to it is not woken before its widget fields
        // are filled in.
        var go = new GameObject("SettingMenu");
        go.SetActive(false);
        var menu = go.AddComponent<SettingMenu>();
        menu.soundSlider = GameBoot.Child(go, "Slider", typeof(UISlider)).GetComponent<UISlider>();
        // The thumb gets a BoxCollider because muting locks the slider through that collider,
        // which ThumbDraggable reads.
        menu.soundSlider.thumb = GameBoot.Child(go, "Slider/Thumb", typeof(BoxCollider)).transform;
        menu.soundButtonSprite = GameBoot.Child(go, "Sound", typeof(UISprite)).GetComponent<UISprite>();
        menu.resulotionButton = GameBoot.Child(go, "Resolution", typeof(UILabel));
        menu.windowButton = GameBoot.Child(go, "Window", typeof(UILabel));
        go.SetActive(true);
        return menu;
    }

    static bool ThumbDraggable(SettingMenu menu) => menu.soundSlider.thumb.GetComponent<Collider>().enabled;

    [Fact]
    public void TheSettingsKeepVolumeSoundSwitchAndResolution()
    {
        GameBoot.Boot();
        PlayerPrefDictionary prefs = ReGameDataController.playerPrefData.playerPrefData;
        AudioListener.volume = 1f;
        Screen.SetResolution(1920, 1080, true);
        // Volume 1 and a 1920x1080 full screen are set first, so the asserts below show the menu
        // applied the stored 0.6 and read the current resolution.
        prefs.SetKey("GameVolume", 0.6f);

        SettingMenu menu = Menu();
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.Equal("1920x1080", menu.resulotionButton.GetComponent<UILabel>().text);

        // The slider sets the volume and keeps it.
        menu.soundSlider.value = 0.35f;
        // A frame runs so the menu's per-frame code picks up the new slider value and stores it.
        EngineLoop.Frame();
        Assert.Equal(0.35f, AudioListener.volume);
        Assert.Equal(0.35f, prefs.GetFloat("GameVolume"));

        // The switch mutes and locks the slider; the next menu (the next scene) finds it muted.
        menu.SoundButtonClicked();
        // SoundSetting 1 means muted: the sprite turns to 关, volume drops to 0 and the thumb's
        // collider is off.
        Assert.Equal(1, prefs.GetInt("SoundSetting"));
        Assert.Equal("关", menu.soundButtonSprite.spriteName);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(ThumbDraggable(menu));
        EngineLoop.Frame();
        Object.Destroy(menu.gameObject);
        // Volume is put back to 1 so the new menu has to mute it again from the stored
        // SoundSetting alone.
        AudioListener.volume = 1f;
        menu = Menu();
        Assert.Equal(1, prefs.GetInt("SoundSetting"));
        Assert.Equal("关", menu.soundButtonSprite.spriteName);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(ThumbDraggable(menu));
        menu.SoundButtonClicked();
        Assert.Equal(0, prefs.GetInt("SoundSetting"));
        Assert.Equal("开", menu.soundButtonSprite.spriteName);
        // Unmuting gives volume 1, not the 0.35 the slider stored.
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(ThumbDraggable(menu));

        // The resolution button steps through the list and wraps; the window button switches the mode.
        menu.ResulotionButtonClicked(null);
        // From 1920x1080 the next entry is 2560x1440; the choice goes to Screen and its height
        // into PlayerPrefs.
        Assert.Equal("2560x1440", menu.resulotionButton.GetComponent<UILabel>().text);
        Assert.Equal(2560, Screen.width);
        Assert.Equal(1440, PlayerPrefs.GetInt("ScreenHeight"));
        menu.ResulotionButtonClicked(null);
        menu.ResulotionButtonClicked(null);
        // Two more clicks from 2560x1440 pass the end of the list and come round to 1280x720.
        Assert.Equal("1280x720", menu.resulotionButton.GetComponent<UILabel>().text);
        Assert.Equal(720, Screen.height);
        menu.WindowButtonClicked(null);
        // The mode change shows after a frame; the 1280 width stays and FullScreen is stored as 0.
        EngineLoop.Frame();
        Assert.False(Screen.fullScreen);
        Assert.Equal(0, PlayerPrefs.GetInt("FullScreen"));
        Assert.Equal("窗口", menu.windowButton.GetComponent<UILabel>().text);
        Assert.Equal(1280, Screen.width);
    }

    // The music with the scene's tracks, beside the controllers its Update looks at.
    static ReBGMController Music(out PlotController plot)
    {
        GameBoot.Boot();
        // AreaType 0 is the area the track and weather picks below are weighed for.
        Off(GameBoot.Add<ReGameController>()).worldData.playerPoint = new LocalPoint { areaType = 0 };
        plot = Off(GameBoot.Add<PlotController>());
        plot.plotUI = new GameObject("PlotUI");
        // The plot screen starts hidden; the test shows it while a plot track plays.
        plot.plotUI.SetActive(false);
        Off(GameBoot.Add<LocalEventController>());
        var fight = Off(GameBoot.Add<FightController>());
        // The fight gets an enemy army because the boss track depends on its bossLv.
        fight.EnemyArmy = new GameObject("Enemy").AddComponent<NpcArmy>();
        fight.EnemyArmy.enabled = false;
        var music = GameBoot.Add<ReBGMController>();
        music.gameBGM = music.gameObject.AddComponent<AudioSource>();
        music.environmentSound = new GameObject("Environment").AddComponent<AudioSource>();
        music.insectSound = new GameObject("Insects").AddComponent<AudioSource>();
        // One environment clip, so the environment sound has something to play.
        music.environmentSoundClips = new[] { new AudioClip() };
        return music;
    }

    [Fact]
    public void TheMusicFollowsThePlotAndTheFight()
    {
        ReBGMController music = Music(out PlotController plot);
        // Track 4 sits in both the base list and the music list.
        Assert.Equal(new[] { 0, 4 }, music.baseBGM.ConvertAll(b => b.id));
        Assert.Equal(new[] { 1, 4 }, music.musicBGM.ConvertAll(b => b.id));

        EngineLoop.Frame();
        Assert.Contains(music.nowBgm, music.baseBGM);
        // The track's audioClip is the name of the clip gameBGM plays.
        Assert.Equal(music.nowBgm.audioClip, music.gameBGM.clip.name);
        Assert.True(music.gameBGM.isPlaying);

        // A plot's track fades the music out and loops while the plot screen is up.
        plot.plotUI.SetActive(true);
        music.SetPlotBgm(1);
        // 200 frames give the old track time to fade out before the plot's track, AllBGM[1], takes
        // over and loops.
        EngineLoop.Run(200);
        Assert.Same(music.AllBGM[1], music.nowBgm);
        Assert.Equal("沙漠之歌", music.gameBGM.clip.name);
        Assert.True(music.gameBGM.loop);
        plot.plotUI.SetActive(false);
        // -1 clears the plot track and turns looping off again.
        music.SetPlotBgm(-1);
        Assert.Null(music.plotBgm);
        Assert.False(music.gameBGM.loop);

        // A fight brings a fight track, a boss fight a boss track.
        FightController.Instance.fightState = FightState.fightStarted;
        EngineLoop.Run(300);
        // A started fight moves to AllBGM[2] within 300 frames.
        Assert.Same(music.AllBGM[2], music.nowBgm);
        FightController.Instance.fightState = FightState.notFighting;
        EngineLoop.Run(400);
        // Within 400 frames after the fight, the music is no longer a fight track.
        Assert.DoesNotContain(music.nowBgm, music.fightBGM);
        FightController.Instance.fightState = FightState.fightStarted;
        FightController.Instance.EnemyArmy.bossLv = 2;
        EngineLoop.Run(300);
        // With bossLv 2 the fight plays AllBGM[3] instead of the plain fight track.
        Assert.Same(music.AllBGM[3], music.nowBgm);
    }

    [Fact]
    public void TheMusicPickWeighsTracksByKindAndArea()
    {
        ReBGMController music = Music(out _);
        var old = new AudioClipPrefab { id = 0, OldBGM = true, availableAreaType = new bool[0] };
        var normal = new AudioClipPrefab { id = 1, availableAreaType = new bool[0] };
        var important = new AudioClipPrefab { id = 2, ImportantBGM = true, availableAreaType = new bool[0] };
        // An empty availableAreaType allows every area; this one is false at index 0, the current
        // areaType, so it is never picked.
        var elsewhere = new AudioClipPrefab { id = 3, ImportantBGM = true, availableAreaType = new[] { false, true } };
        var tracks = new List<AudioClipPrefab> { old, normal, important, elsewhere };
        var count = new int[4];
        // Weights old 1, normal 2 and important 8 sum to 11, so 1100 draws expect about 100, 200
        // and 800.
        for (int i = 0; i < 1100; i++) count[music.GetRandomBGM(tracks).id]++;
        Assert.Equal(0, count[3]);                    // not in this area
        Assert.InRange(count[0], 60, 140);            // weights 1 : 2 : 8
        Assert.InRange(count[1], 150, 250);
        Assert.InRange(count[2], 720, 880);

        // With no track allowed here there is nothing to pick.
        Assert.ThrowsAny<System.ArgumentException>(() => music.GetRandomBGM(new List<AudioClipPrefab> { elsewhere }));
    }

    [Fact]
    public void TheWeatherFollowsTheAreaAndTheWeatherBefore()
    {
        GameBoot.Boot();
        var game = Off(GameBoot.Add<ReGameController>());
        game.worldData.playerPoint = new LocalPoint { areaType = 0, localPointSpeAdd = new LocalPointSpeAddData() };
        var local = Off(GameBoot.Add<LocalEventController>());
        Off(GameBoot.Add<FightController>());
        Off(GameBoot.Add<RePlayer>());
        Off(GameBoot.Add<PlayerArmy>());
        var env = GameBoot.Add<EnvironmentController>();
        EngineLoop.Frame();
        Assert.Equal("晴", env.nowWeather.weatherName);

        // Each pick as the weather's time runs out, from clear weather, in the desert and in the forest.
        HashSet<string> Picks(int areaType)
        {
            game.worldData.playerPoint.areaType = areaType;
            var seen = new HashSet<string>();
            // 60 rounds give each weather the area allows a chance to show up.
            for (int i = 0; i < 60; i++)
            {
                env.ReturnClearWeather();
                // Setting lastWeatherChangeTime to weatherChangeTime marks the time as run out, so
                // the next frame rolls a new weather from clear.
                env.lastWeatherChangeTime = env.weatherChangeTime;
                EngineLoop.Frame();
                seen.Add(env.nowWeather.weatherName);
                // The new weather's duration falls between 0.9 and 1.2 times its weatherLastTime.
                Assert.InRange(env.weatherChangeTime, env.nowWeather.weatherLastTime * 0.9f, env.nowWeather.weatherLastTime * 1.2f);
            }
            return seen;
        }
        Assert.Equal(new HashSet<string> { "晴", "阴", "沙尘暴" }, Picks(0));
        Assert.Equal(new HashSet<string> { "晴", "阴", "雨" }, Picks(1));

        // After rain only clear, cloudy or what the rain names can follow.
        env.ChangeWeather(2);
        // Rain's time is marked as run out so the next frame picks what follows it.
        env.lastWeatherChangeTime = env.weatherChangeTime;
        EngineLoop.Frame();
        Assert.Contains(env.nowWeather.weatherName, new[] { "晴", "阴" });

        // Indoors the clock stands while the sky is clear, and runs under any other weather.
        local.isIndoor = true;
        env.ReturnClearWeather();
        env.lastWeatherChangeTime = 0;
        EngineLoop.Run(10);
        // The clock started at 0 and, clear and indoors, is still 0 after 10 frames.
        Assert.Equal(0f, env.lastWeatherChangeTime);
        env.ChangeWeather(1);
        EngineLoop.Run(10);
        // Under weather 1 indoors the clock advances again.
        Assert.True(env.lastWeatherChangeTime > 0f);
    }
}
