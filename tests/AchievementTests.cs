/*
 * Checks achievement progress stored in player prefs as AchData<n> keys. Collection builds the
 * screen inactive, with the children it finds by name. Switching it on counts finished
 * achievements per tab, pays their legacy points and fills each entry's text, which Describe reads
 * back. The second test syncs the same keys with the platform: the higher progress wins on load,
 * and uploads follow on a timer and on quit.
 */
using rail;
using UnityEngine;
using Xunit;

public class AchievementTests
{
    // The collection screen with what it finds by name; closed until the test opens it.
    static CollectionManager Collection()
    {
        var go = new GameObject("Collection");
        // The fields are wired while the object is inactive, and the test's SetActive(true) runs
        // the first count.
        go.SetActive(false);
        var col = EngineLoop.AddSceneComponent<CollectionManager>(go);
        col.listGrid = GameBoot.Child(go, "List/Grid", typeof(UIGrid));
        col.listGrid.transform.parent.gameObject.AddComponent<UIScrollView>();
        col.tabGrid = GameBoot.Child(go, "Tabs");
        for (int i = 0; i < 10; i++) GameBoot.Child(col.tabGrid, "Tab" + i + "/Percent", typeof(UILabel));
        col.info = GameBoot.Child(go, "Info", typeof(TweenAlpha));
        GameBoot.Child(col.info, "Title", typeof(UILabel));
        GameBoot.Child(col.info, "DescribePanel", typeof(UIScrollView));
        GameBoot.Child(col.info, "DescribePanel/Describe", typeof(UILabel));
        GameBoot.Child(col.info, "Pic", typeof(UISprite));
        // Entries copy this prefab, so it carries CollectionEntry and the Label, New and AchStar
        // children that each entry fills.
        col.colEntryPrefab = Resources.Load<GameObject>("Test/ColEntry");
        col.colEntryPrefab.AddComponent<CollectionEntry>();
        GameBoot.Child(col.colEntryPrefab, "Label", typeof(UILabel));
        GameBoot.Child(col.colEntryPrefab, "New");
        GameBoot.Child(col.colEntryPrefab, "AchStar", typeof(UISprite));
        return col;
    }

    static string Describe(CollectionManager col, string entry)
    {
        // Entry AchCollection<n> shows key AchData<n>, as the kill and area entries bear out.
        return col.listGrid.transform.Find(entry).GetComponent<CollectionEntry>().describe;
    }

    [Fact]
    public void FinishedAchievementsCountAndPayTheirLegacyPointsOnce()
    {
        GameBoot.Boot();
        PlayerPrefDictionary prefs = ReGameDataController.playerPrefData.playerPrefData;
        prefs.SetKey("AchData0", 100);   // 100 kills of 100
        prefs.SetKey("AchData1", 5);     // 5 areas of 20
        prefs.SetKey("AchData15", 1);    // a won battle
        prefs.SetKey("LegacyPointWaitToCollect", 2);
        CollectionManager col = Collection();

        col.gameObject.SetActive(true);
        // Kills (100 of 100) and key 15 are finished, and 2 of 29 is 6.9%, shown as 7%.
        Assert.Equal(2, col.colNum[0]);
        Assert.Equal(29, col.maxColNum[0]);
        Assert.Equal("7%", col.tabGrid.transform.Find("Tab0/Percent").GetComponent<UILabel>().text);
        // Each finished achievement pays 5 once, so 2 waiting + 2 x 5 = 12. AchRewarded<n> marks
        // the paid ones, and key 1 at 5 of 20 gets nothing.
        Assert.Equal(12, prefs.GetInt("LegacyPointWaitToCollect"));
        Assert.Equal("true", prefs.GetString("AchRewarded0"));
        Assert.False(prefs.ContainsKey("AchRewarded1"));

        Assert.Equal(29, col.listGrid.transform.childCount);
        Assert.Equal("累计击杀100名敌人(已达成)\n完成奖励 革命遗产 x5(已获取)", Describe(col, "AchCollection0"));
        Assert.Equal("完成20次区域探索 (5/20)\n完成奖励 革命遗产 x5", Describe(col, "AchCollection1"));
        Assert.Equal("赢得伏击战(0/1)\n完成奖励 革命遗产 x5", Describe(col, "AchCollection16"));
        Assert.Equal(Color.white, col.listGrid.transform.Find("AchCollection15/AchStar").GetComponent<UISprite>().color);
        // A finished entry's star is white and an unfinished one is tinted.
        Assert.NotEqual(Color.white, col.listGrid.transform.Find("AchCollection16/AchStar").GetComponent<UISprite>().color);

        // Counting again pays nothing more; a finished collection finishes its achievement.
        for (int i = 0; i < ReGameDataController.Instance.reWeaponData.Count; i++) prefs.SetKey("WeaponCollectionID" + i, 1);
        // Owning every weapon fills tab 4 and sets AchData26 to 1, yet this count pays nothing
        // more.
        col.CountCurrentColNum();
        Assert.Equal(12, prefs.GetInt("LegacyPointWaitToCollect"));
        Assert.Equal(col.maxColNum[4], col.colNum[4]);
        Assert.Equal("100%", col.tabGrid.transform.Find("Tab4/Percent").GetComponent<UILabel>().text);
        Assert.Equal(1, prefs.GetInt("AchData26"));
        Assert.Equal("武器收藏家", ReGameDataController.Instance.reAchievementData[26].achName);
        // The next count picks up achievement 26, so tab 0 rises to 3 and 12 + 5 = 17.
        col.CountCurrentColNum();
        Assert.Equal(3, col.colNum[0]);
        Assert.Equal(17, prefs.GetInt("LegacyPointWaitToCollect"));
    }

    [Fact]
    public void ThePlatformKeepsTheHigherProgressAndGetsTheUploads()
    {
        GameBoot.Boot();
        IRailPlayerAchievement platform = rail_api.RailFactory().RailAchievementHelper().CreatePlayerAchievement(new RailID());
        platform.AsyncTriggerAchievementProgress("Ach0", 10);  // progress kept on the platform from another machine
        platform.AsyncTriggerAchievementProgress("Ach3", 7);
        PlayerPrefDictionary prefs = ReGameDataController.playerPrefData.playerPrefData;
        prefs.SetKey("AchData0", 50);
        prefs.SetKey("AchData3", 2);
        // The loaded flags are static and survive earlier tests, so they are reset before checking
        // that nothing loads.
        WegameManager.playerAchLoaded = WegameManager.playerStaLoaded = false;

        // Any other build leaves the platform alone.
        var steam = GameBoot.Add<WegameManager>();
        EngineLoop.Frame();
        // The manager is gone after one frame (Unity's == null holds for destroyed objects) and
        // has loaded nothing.
        Assert.True(steam == null);
        Assert.False(WegameManager.playerAchLoaded);

        ReGameDataController.Instance.Version = Version.WeGameVersion;
        GameBoot.Add<WegameManager>().UpdateTime = 30;
        EngineLoop.Frame();
        Assert.Equal(RailResult.kSuccess, WegameManager.staLoadResult);
        Assert.True(WegameManager.playerAchLoaded);
        // Loading keeps the higher value of each key: 7 over 2 comes down, and 50 over 10 stays
        // and is uploaded later.
        Assert.Equal(7, prefs.GetInt("AchData3"));   // the platform's higher progress comes down
        Assert.Equal(50, prefs.GetInt("AchData0"));  // a higher local one stays

        string info = "";
        prefs.SetKey("AchData9", 12);
        EngineLoop.Run(500);                         // the first upload comes after 10 seconds
        platform.GetAchievementInfo("Ach9", ref info);
        Assert.Contains("\"cur_value\":12", info);
        platform.GetAchievementInfo("Ach0", ref info);
        Assert.Contains("\"cur_value\":50", info);
        prefs.SetKey("AchData9", 13);                // then every UpdateTime seconds
        EngineLoop.Run(1400);
        platform.GetAchievementInfo("Ach9", ref info);
        Assert.Contains("\"cur_value\":12", info);
        // The second upload is due UpdateTime (30 s) after the first, so 1400 frames stop short of
        // it and 110 more pass it.
        EngineLoop.Run(110);
        platform.GetAchievementInfo("Ach9", ref info);
        Assert.Contains("\"cur_value\":13", info);

        prefs.SetKey("AchData12", 345.8f);           // the distance, a float, goes up whole
        // Quitting uploads once more, cutting 345.8 to 345, and the save result reports success.
        Application.Quit();
        platform.GetAchievementInfo("Ach12", ref info);
        Assert.Contains("\"cur_value\":345", info);
        Assert.Equal(RailResult.kSuccess, WegameManager.achSaveResult);
    }
}
