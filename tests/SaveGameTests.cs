/*
 * Round-trips the game through ReGameDataController: Save writes the save file and stamps
 * SaveVersion and SaveTime in the player-pref data, and Load rebuilds RePlayer's force and
 * ReGameController's world from that file. Application.Quit followed by a fresh
 * ReGameDataController carries the player-pref keys across a restart.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveGameTests
{
    /// <summary>
    /// The save file's full path, used to see that Save made it and DeleteSave removed it.
    /// </summary>
    static string SaveFile => ReGameDataController.GetDataPath() + "/" + ReGameDataController.saveDataFileName;

    [Fact]
    public void SaveWritesTheForceAndTheWorldAndLoadBringsThemBack()
    {
        var data = GameBoot.Boot();
        var player = GameBoot.Add<RePlayer>();
        var game = GameBoot.Add<ReGameController>();
        player.PlayerData.money = 123;
        var hero = new HeroData { name = "拜娜妮", weapon = game.WeaponGenerator(3, 1, true) };
        player.PlayerData.heros.Add(hero);
        // The same HeroData goes into heros and formation, so the load has to bring back one
        // shared object.
        player.PlayerData.formation.Add(hero);
        game.worldData.day = 7;
        game.worldData.newsEventHappenTime["停电"] = 2;
        game.worldData.localPoints = new List<LocalPoint> { new LocalPoint { pointId = 0 }, new LocalPoint { pointId = 1, dangerLv = 3 } };
        game.worldData.playerPoint = game.worldData.localPoints[1];

        data.Save();
        Assert.True(File.Exists(SaveFile));
        Assert.Equal("1.0.0", ReGameDataController.playerPrefData.playerPrefData.GetString("SaveVersion"));
        Assert.NotEqual(string.Empty, ReGameDataController.playerPrefData.playerPrefData.GetString("SaveTime"));

        player.PlayerData.money = 5;
        player.PlayerData.heros.Clear();
        // Values are changed and the world replaced, so the asserts after Load can only pass with
        // data read from the file.
        game.worldData = new WorldData();
        data.Load();
        Assert.Equal(123, player.PlayerData.money);
        Assert.Equal("拜娜妮", player.PlayerData.heros[0].name);
        // Formation[0] comes back as the very object in heros[0], not a copy.
        Assert.Same(player.PlayerData.heros[0], player.PlayerData.formation[0]);
        Assert.Equal(hero.weapon.name, player.PlayerData.heros[0].weapon.name);
        Assert.Equal(7, game.worldData.day);
        Assert.Equal(2, game.worldData.newsEventHappenTime["停电"]);
        // PlayerPoint is restored as the same object as localPoints[1].
        Assert.Same(game.worldData.localPoints[1], game.worldData.playerPoint);
        Assert.Equal(3, game.worldData.playerPoint.dangerLv);

        // With the save deleted, Load leaves the running game as it is.
        ReGameDataController.DeleteSave();
        Assert.False(File.Exists(SaveFile));
        ForceData force = player.PlayerData;
        WorldData world = game.worldData;
        data.Load();
        // Same, not Equal: with no file, Load keeps the existing force and world objects.
        Assert.Same(force, player.PlayerData);
        Assert.Same(world, game.worldData);
    }

    [Fact]
    public void PlayerPrefDataSurvivesARestart()
    {
        GameBoot.Boot();
        ReGameDataController.playerPrefData.playerPrefData.SetKey("LegacyPoint", 12);
        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData3", 1.5f);

        // Quitting writes the player-pref data; the next start's ReGameDataController reads it back.
        Application.Quit();
        EngineLoop.Reset();
        // A blank RePlayerPrefData, so the values can only return through the new controller
        // reading what Quit wrote.
        ReGameDataController.playerPrefData = new RePlayerPrefData();
        GameBoot.Add<ReGameDataController>();
        Assert.Equal(12, ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPoint"));
        Assert.Equal(1.5f, ReGameDataController.playerPrefData.playerPrefData.GetFloat("AchData3"));
        // Language was never set here, so CN is what the start supplies on its own.
        Assert.Equal("CN", ReGameDataController.playerPrefData.playerPrefData.GetString("Language"));
    }
}
