// The start: plays the engine's part for the game's first scene, the title scene "Menu". It makes the
// scene's start-up objects that need no layout, with the game's own components and their scene data,
// drives the player loop for some frames and prints what the game computed. The title screen itself
// (StartMenu) needs the scene's layout, which is not written: the host stops there.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		// The scene's objects, as the scene would make them (all Awakes first, then the Starts in the first frame).
		ReGameDataController data = EngineLoop.AddSceneComponent<ReGameDataController>(new GameObject("ReGameDataController"));
		// The WeGame build: the one whose title scene starts the platform SDK (WegameManager leaves any other build).
		data.Version = Version.WeGameVersion;
		EngineLoop.AddSceneComponent<WegameManager>(new GameObject("WegameManager"));
		// NewGameData's object carries the new-game choices into the game scene, which looks for it as "NewStart".
		NewGameData newGame = EngineLoop.AddSceneComponent<NewGameData>(new GameObject("NewStart"));
		GameObject languagePopup = new GameObject("LanguagePopup");
		UIPopupList popup = languagePopup.AddComponent<UIPopupList>();
		languagePopup.AddComponent<LanguageManger>();

		EngineLoop.Run(10);

		Console.WriteLine("Build: " + data.Version + " " + data.VersionNum);
		Console.WriteLine("Tables loaded by ReGameDataController:");
		Print("weapons", data.reWeaponData.Count);
		Print("armors", data.reArmorData.Count);
		Print("techs", data.reTechData.Count);
		Print("medicines", data.reMedicineData.Count);
		Print("foods", data.reFoodData.Count);
		Print("hero special effects", data.heroSpeDataBase.Count);
		Print("hobbies", data.reHobbyDataBase.Count);
		Print("jobs", data.jobDataBase.Count);
		Print("tactics", data.tacticDataBase.Count);
		Print("buildings", data.buildTypeData.Count);
		Print("plots / check plots", data.Plots.Count, data.CheckPlots.Count);
		Print("male / female names", data.maleName.Count, data.femaleName.Count);
		Print("nicknames before / after", data.nickNameData.before.Count, data.nickNameData.after.Count);
		Print("enemy armies", data.reEnemyArmyData.Count);
		Print("local buffs", data.reLocalBuffData.Count);
		Print("tips", data.Tips.Count);
		Print("loading texts", data.LoadingTextData.Count);
		Print("texts", data.reTextData.Count);
		Print("books good / normal / bad", data.reGoodBookData.Count, data.reNormalBookData.Count, data.reBadBookData.Count);
		Print("achievements", data.reAchievementData.Count);
		Print("camp hero talks", data.reCampHeroTalkData.Count);
		Print("describe / replace texts", data.reBaseDescribeDataBase.describeList.Count, data.reBaseDescribeDataBase.replaceList.Count);
		Print("car weapons / parts / types", data.reCarWeaponDataBase.Count, data.reCarPartDataBase.Count, data.reCarTypeDataBase.Count);

		string language = ReGameDataController.playerPrefData.playerPrefData.GetString("Language");
		Console.WriteLine("Language: " + language + " (\"剩余属性点\" reads \"" + LTLocalization.GetText("剩余属性点") + "\"); the settings popup shows "
			+ (string.IsNullOrEmpty(popup.value) ? "its default (no language was kept before this start)" : "\"" + popup.value + "\""));

		Console.WriteLine("Platform (WegameManager): stats request " + WegameManager.staTempLoadResult + ", stats received " + WegameManager.staLoadResult
			+ "; achievements request " + WegameManager.achTempLoadResult + ", received " + WegameManager.achLoadResult + ", downloaded " + WegameManager.playerAchLoaded
			+ "; DLC check " + WegameManager.dlcLoadResult + "; stats downloaded " + WegameManager.playerStaLoaded);

		for (int i = 0; i < newGame.StartHero.Count; i++)
		{
			HeroData hero = newGame.StartHero[i];
			Console.WriteLine("Start hero " + i + ": " + hero.name + ", " + hero.jobName + ", " + hero.age + " years, " + hero.height + " cm, " + hero.weight + " kg, hobby " + hero.hobby);
		}
		Console.WriteLine("  first life line, from the loading texts: " + newGame.StartHero[0].baseLifeDescribe.describeList[0].describe[0]);

		Console.WriteLine("Next: the title screen (StartMenu) of this scene. It needs the scene's layout (buttons, job grid, hero cards,");
		Console.WriteLine("  confirm menu), which is not written: the host stops here. Its demo cut-off (GlobalData.DemoTimeLimit "
			+ GlobalData.DemoTimeLimit + ") stays in force.");

		// Closing the game: the scripts get OnApplicationQuit.
		Application.Quit();
		string prefFile = ReGameDataController.GetDataPath() + "/" + ReGameDataController.playerprefDataFileName;
		Console.WriteLine("On quit: player-pref data " + (File.Exists(prefFile) ? "saved to " + prefFile : "not saved")
			+ "; achievements uploaded: " + WegameManager.achSaveResult);
		return 0;
	}

	static void Print(string table, params int[] counts)
	{
		Console.WriteLine("  " + table + ": " + string.Join(" / ", counts));
	}
}
