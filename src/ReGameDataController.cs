/*
 * Keeps one persistent game object that owns the static game tables and the save files. Awake
 * makes the first instance the shared Instance and restores the player preference data from disk,
 * while any later duplicate destroys itself. Start then fills every table list from CSV text
 * assets and JSON folders under Resources. Save copies the live player and world data into
 * gameData and writes it with BinaryFormatter, and Load reverses that path; the preference data is
 * written separately when the application quits. The loaders run in a fixed order, because food,
 * hobby, job and tactic parsing look stat names up in heroSpeDataBase, and enemy armies expand all
 * from jobDataBase.
 */
using UnityEngine;

using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public class ReGameDataController:MonoBehaviour {
	
	/// <summary>
	/// Compared against Version.CheckVersion while loading. In that build weapon names have text
	/// swapped, the alternative nickname table is read, and some jobs are skipped or lose their
	/// description.
	/// </summary>
	public Version Version;
	/// <summary>
	/// Written into the player preference data under the SaveVersion key each time the game is
	/// saved.
	/// </summary>
	public string VersionNum;
	/// <summary>
	/// Set by the first Awake only, so Instance is null for any code that reads it before then.
	/// </summary>
	private static ReGameDataController _instance;
	public static ReGameDataController Instance {
		get {
			return _instance;
		}
	} 
	/// <summary>
	/// Both file names are joined to GetDataPath with a slash, so the two save files always sit
	/// side by side in one folder.
	/// </summary>
	public const string saveDataFileName = "ReSave.dat";
	public const string playerprefDataFileName = "RePlayerprefData.dat";
	/// <summary>
	/// Shared by every caller through the static field. It starts as a fresh default object and is
	/// replaced as a whole by LoadPlayerprefData when a file exists.
	/// </summary>
	public static RePlayerPrefData playerPrefData = new RePlayerPrefData();
	/// <summary>
	/// Created in Awake with the device identifier as key. Save fills and writes it, and Load
	/// replaces it with the deserialized copy.
	/// </summary>
	public ReGameData gameData;

	/// <summary>
	/// Resources paths are given without an extension, as Resources.Load expects; the two paths
	/// ending in a slash name folders that are read whole with Resources.LoadAll as JSON.
	/// </summary>
	public const string WEAPON_FILE_PATH = "ReData/ReWeaponData";
	public const string Armor_FILE_PATH = "ReData/ReArmorData";
	public const string Med_FILE_PATH = "ReData/ReMedData";
	public const string Build_FILE_PATH = "ReData/ReBuildData";
	public const string Plot_FILE_PATH = "ReData/RePlotData";
	public const string Check_Plot_FILE_PATH = "ReData/ReCheckPlotData";
	public const string Name_FILE_PATH = "ReData/ReNameData";
	public const string NickName_FILE_PATH ="ReData/ReNickNameData";
	public const string CheckNickName_FILE_PATH ="ReData/ReCheckNickNameData";
	public const string HeroSpeDataBase_FILE_PATH = "ReData/ReHeroSpeDataBase";
	public const string JobData_FILE_PATH ="ReData/ReJobData/";
	public const string TacticData_FILE_PATH ="ReData/ReTacticsData/";
	public const string TechData_FILE_PATH = "ReData/ReTechData";
	public const string EnemyArmyData_FILE_PATH = "ReData/ReEnemyArmyData";
	public const string Tips_FILE_PATH = "ReData/ReTips";
	public const string LoadingTextData_FILE_PATH = "ReData/ReLoadingTextData";
	public const string FoodData_FILE_PATH = "ReData/ReFoodData";
	public const string LocalBuffData_FILE_PATH = "ReData/ReLocalBuffData";
	public const string LocalEventData_FILE_PATH = "ReData/ReLocalEventData";
	public const string Text_FILE_PATH = "ReData/ReTextData";
	public const string Book_FILE_PATH = "ReData/ReBookData";
	public const string Ach_FILE_PATH = "ReData/ReAchievementData";
	public const string CampHeroTalk_FILE_PATH = "ReData/ReCampHeroTalkData";
	public const string ReHobbyData_FILE_PATH = "ReData/ReHobbyData";
	public const string ReBaseDescribeData_FILE_PATH = "ReData/ReBaseDescribeData";
	public const string ReCarWeaponData_FILE_PATH = "ReData/ReCarWeaponData";
	public const string ReCarPartData_FILE_PATH = "ReData/ReCarPartData";
	public const string ReCarTypeData_FILE_PATH = "ReData/ReCarTypeData";

	/// <summary>
	/// The loaders only Add to these lists. LoadingTextData, reTextData and the three book lists
	/// are replaced by new lists first, so the rest must already exist when Start runs.
	/// </summary>
	public List<ReWeaponData> reWeaponData;
	public List<ReArmorData> reArmorData;
	public List<ReMedicineData> reMedicineData;
	public List<TechData> reTechData;
	public List<EnemyArmyData> reEnemyArmyData;
	public List<LocalBuffData> reLocalBuffData;
	public List<BuildingType> buildTypeData;
	public List<Plot> Plots;
	public List<Plot> CheckPlots;
	public List<string> maleName;
	public List<string> femaleName;
	public NickNameData nickNameData;
	/// <summary>
	/// Indexed in parallel with HeroSpeAddDataType: entry k describes slot k of every
	/// heroSpeAddData array. That is why it must load before the tables that look stats up by name.
	/// </summary>
	public List<HeroSpeAddDataBase> heroSpeDataBase;
	public List<Tip> Tips;
	public List<LoadingText> LoadingTextData;
	public List<ReFoodData> reFoodData;
	public List<PaperText> reTextData;
	public List<string> reGoodBookData;
	public List<string> reNormalBookData;
	public List<string> reBadBookData;
	public List<AchievementData> reAchievementData;
	public List<CampHeroTalkData> reCampHeroTalkData;

	public List<Hobby> reHobbyDataBase;
	public BaseDescribeDatabase reBaseDescribeDataBase;
	public List<CarWeaponData> reCarWeaponDataBase;
	public List<CarPartData> reCarPartDataBase;
	public List<CarTypeData> reCarTypeDataBase;

	public List<JobData> jobDataBase;
	public List<TacticData> tacticDataBase;
	void Awake()
	{
		// The first instance wins: it becomes Instance and survives scene loads, and any later
		// copy destroys its own game object.
		if (_instance == null) {
			
			_instance = this;
			DontDestroyOnLoad(gameObject);

			//加载存档数据模板
			gameData = new ReGameData ();
			gameData.key = SystemInfo.deviceUniqueIdentifier;
		
			// Runs in Awake, before Start, so preference data is already in playerPrefData when
			// the tables load.
			LoadPlayerprefData ();

			GameAnalyticsSDK.GameAnalytics.Initialize ();
		}
		else {
			
			// Destroying the game object, not just this component, also removes everything else
			// attached to the duplicate.
			Destroy(this.gameObject);		
		}
	}
	
	void Start () 
	{
		// Tables load before localization is initialized. Localization is set up here only if no
		// LTLocalization instance exists yet.
		LoadAllGameData ();	

		if(LTLocalization.mInstance == null)
		{
			LTLocalization.Init ();
		}
	}
	#region 不从ReGameData里走的数据

	/// <summary>
	/// Serializes the static playerPrefData with BinaryFormatter. FileMode.Create truncates any
	/// earlier file, so the file holds only the latest state.
	/// </summary>
	public static void SavePlayerprefData()
	{	
		string path =GetDataPath()+"/"+playerprefDataFileName;
		IFormatter formatter = new BinaryFormatter();
		Stream file = new FileStream(path, FileMode.Create);
		
		formatter.Serialize(file,playerPrefData);
		
		file.Close();
	}

	/// <summary>
	/// When no file exists, the default object created with the static field is kept, so callers
	/// can read playerPrefData either way.
	/// </summary>
	public static void LoadPlayerprefData()
	{
		
		string path =GetDataPath ()+"/"+playerprefDataFileName;
		if (File.Exists(path))
		{
			IFormatter formatter = new BinaryFormatter();
			Stream file = new FileStream(path, FileMode.Open);
			
			RePlayerPrefData saveData = (RePlayerPrefData)formatter.Deserialize(file);
			
			file.Close();
			
			playerPrefData = saveData;
		}
	}
	#endregion

	//从游戏到ReGameData
	void GameIntoGameData()
	{
		// These two keys go into the preference data, not into gameData. They reach disk only when
		// SavePlayerprefData runs, for example on quit.
		playerPrefData.playerPrefData.SetKey ("SaveVersion", VersionNum);
		playerPrefData.playerPrefData.SetKey ("SaveTime", System.DateTime.Now.ToString ());

		// Pulls the current player and world data from their singletons, so RePlayer.Instance and
		// ReGameController.Instance must both exist whenever Save runs.
		gameData.PlayerData = RePlayer.Instance.PlayerData;
		gameData.WorldData = ReGameController.Instance.worldData;
	}

	//从ReGameData到游戏
	void GameDataIntoGame()
	{
		// Mirror of GameIntoGameData for loading. The same two singletons must exist when Load
		// runs.
		RePlayer.Instance.PlayerData = gameData.PlayerData;

		ReGameController.Instance.worldData = gameData.WorldData;
	}

	//删除存档
	public static void DeleteSave()
	{
		// File.Delete does not throw when the file is absent, so deleting a save that was never
		// written does nothing.
		string path =GetDataPath ()+"/"+saveDataFileName;
		File.Delete (path);
	}
	
	//存档
	public void Save()
	{
		// Saves without showing the confirmation popup.
		Save (false);
	}
	//存档
	public void Save(bool showMessage)
	{

		// Must run before serialization so the written file carries the current player and world
		// state.
		GameIntoGameData();

		string path =GetDataPath()+"/"+saveDataFileName;
		IFormatter formatter = new BinaryFormatter();
		Stream file = new FileStream(path, FileMode.Create);
		
		// The whole gameData object graph is written in one binary stream, and FileMode.Create
		// overwrites the previous save.
		formatter.Serialize(file,gameData);
		
		file.Close();

		if (showMessage) {
			// The popup text goes through LTLocalization, so it relies on localization having been
			// initialized in Start.
			PopInfoManager.Instance.AddInfoTab ("NPC标记", LTLocalization.GetText ("存档完成"), "Button/ConfirmButton");
		}

	}
	
	//读档
	public  void Load()
	{
		// If no save file exists, nothing changes: gameData and the live game keep their current
		// values.
		string path =GetDataPath()+"/"+saveDataFileName;

		if (File.Exists(path))
		{
			IFormatter formatter = new BinaryFormatter();
			
			Stream file = new FileStream(path, FileMode.Open);
			
			ReGameData _gameData = (ReGameData)formatter.Deserialize(file);
			
			file.Close();
			
			// gameData is replaced only after deserialization has finished, and is then pushed
			// into the player and world singletons.
			gameData = _gameData;
			
			GameDataIntoGame ();
		}
		
	}

	//获得文档的路径
	public static string GetDataPath ()
	{
		//IPhone:
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Drops the last five characters of Application.dataPath, then everything from the
			// last slash on, and appends Documents. For a path /a/b/App.app/Data this gives
			// /a/b/App.app, then /a/b, then /a/b/Documents. Unlike the other branch, this one does
			// not create the folder.
			string path =Application.dataPath.Substring(0,Application.dataPath.Length-5);
			path = path.Substring(0, path.LastIndexOf('/'));
			return path +"/Documents";
		}
		else
		{
			// On other platforms saves go into a Save folder under the data path. It is created on
			// first use, so callers can open files in it directly.
			string path = Application.dataPath +"/Save";
			
			if(!Directory.Exists (path))
			{
				Directory.CreateDirectory (path);
			}
			return path;
			
		}
	}

	void OnApplicationQuit()
	{
		// Only the preference data is written on quit; the game save itself is written only by
		// explicit Save calls.
		SavePlayerprefData (); 
	}

	//全游戏资料 CSV分隔符;
	void LoadAllGameData()
	{
		//////////////武器CSV加载

		string csvFile = ((TextAsset)Resources.Load(WEAPON_FILE_PATH, typeof(TextAsset))).text;
		// Each table below follows one pattern: load a TextAsset, parse it with a fresh
		// LTCSVLoader, read the row count and walk rows from 1, treating row 0 as a header. Fields
		// read with TryParse become zero when a cell is empty or malformed. Fields read with Parse
		// throw on such a cell, which stops every table after it from loading.
		LTCSVLoader CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		int row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			ReWeaponData tempWeapon = new ReWeaponData();

			// IDs follow row order: the first data row, row 1, gets weaponID 0, so reordering the
			// CSV renumbers every weapon.
			tempWeapon.weaponID = y-1;
			tempWeapon.name = CSVloader.GetValueAt(0, y);
			// In the check build, each name passes through every pair in CheckWeaponReplaceText in
			// array order, replacing the pair's first string with its second.
			if (Version == Version.CheckVersion) {
				for (int i = 0; i < TextReplaceData.CheckWeaponReplaceText.Length; i++) {
					tempWeapon.name = tempWeapon.name.Replace(TextReplaceData.CheckWeaponReplaceText[i][0],TextReplaceData.CheckWeaponReplaceText[i][1]);
				}
			}
			tempWeapon.detail = CSVloader.GetValueAt(1, y);
			float.TryParse(CSVloader.GetValueAt(2, y),out tempWeapon.value);
			// weaponType and star use int.Parse, so these two columns must hold integers in every
			// row.
			tempWeapon.weaponType = int.Parse(CSVloader.GetValueAt(3, y));
			tempWeapon.star = int.Parse(CSVloader.GetValueAt(4, y));
			int.TryParse(CSVloader.GetValueAt(5, y),out tempWeapon.shootRound);
			float.TryParse(CSVloader.GetValueAt(6, y),out tempWeapon.acc);
			float.TryParse(CSVloader.GetValueAt(7, y),out tempWeapon.minDam);
			float.TryParse(CSVloader.GetValueAt(8, y),out tempWeapon.maxDam);
			float.TryParse(CSVloader.GetValueAt(9, y),out tempWeapon.critRate);
			float.TryParse(CSVloader.GetValueAt(10, y),out tempWeapon.critDam);
			float.TryParse(CSVloader.GetValueAt(11, y),out tempWeapon.speed);
			int.TryParse(CSVloader.GetValueAt(12, y),out tempWeapon.useHand);
			int.TryParse(CSVloader.GetValueAt(13, y),out tempWeapon.bulletPerShoot);

			float.TryParse(CSVloader.GetValueAt(14, y),out tempWeapon.antiDef);
			int.TryParse(CSVloader.GetValueAt(15, y),out tempWeapon.weaponTipID);
			int.TryParse(CSVloader.GetValueAt(16, y),out tempWeapon.heavyLv);
			tempWeapon.country = CSVloader.GetValueAt (17, y);

			reWeaponData.Add(tempWeapon);
		}
		//////////////防具CSV加载
		
		csvFile = ((TextAsset)Resources.Load(Armor_FILE_PATH, typeof(TextAsset))).text;
		 CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		 row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			ReArmorData tempArmor = new ReArmorData();
			
			tempArmor.armorID = y-1;
			tempArmor.name = CSVloader.GetValueAt(0, y);
			
			float.TryParse(CSVloader.GetValueAt(1, y),out tempArmor.baseDef);
			float.TryParse(CSVloader.GetValueAt(2, y),out tempArmor.baseEvade);
			float.TryParse(CSVloader.GetValueAt(3, y),out tempArmor.baseSpeed);
			
			float.TryParse(CSVloader.GetValueAt(4, y),out tempArmor.value);
			int.TryParse(CSVloader.GetValueAt(5, y),out tempArmor.lv);
			
			// Columns 6 to 9 hold four resource amounts. Nonzero ones become GetResource entries
			// with IDs 10 to 13 and doubled amounts, so a 3 in column 7 yields GetResource(11, 6).
			// All four cells must parse as integers, including zeros.
			for(int i =0; i<4;i++)
			{
				if(int.Parse(CSVloader.GetValueAt(6+i, y) ) !=0)
				{
					tempArmor.craftResource.Add( new GetResource( 10+i, int.Parse(CSVloader.GetValueAt(6+i, y) )*2 ));
				}
			}
			int.TryParse(CSVloader.GetValueAt(10, y),out tempArmor.heavyLv);
			tempArmor.detail = CSVloader.GetValueAt(11, y);
			
			tempArmor.country =CSVloader.GetValueAt(12, y);
			
			// Every armor from the table gets rarity 2, and its current defense, evade and speed
			// start equal to the base values.
			tempArmor.rareLv = 2;
			tempArmor.def = tempArmor.baseDef;
			tempArmor.evade = tempArmor.baseEvade;
			tempArmor.speed = tempArmor.baseSpeed;
			
			reArmorData.Add(tempArmor);
		}

		//////////////军科技加载
		
		csvFile = ((TextAsset)Resources.Load(TechData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			TechData tempTech = new TechData();
			
			tempTech.name = CSVloader.GetValueAt(0, y);
			
			tempTech.building = CSVloader.GetValueAt(1, y);
			tempTech.changeTarget = CSVloader.GetValueAt(2, y);
			float.TryParse(CSVloader.GetValueAt(3, y),out tempTech.changePerLv);
			// Columns 4 to 6 map to resource IDs 0 to 2 with their amounts unchanged; zero amounts
			// are skipped.
			for(int i =0; i<3;i++)
			{
				if(int.Parse(CSVloader.GetValueAt(4+i, y) ) !=0)
				{
					tempTech.craftResource.Add( new GetResource( i, 	int.Parse(CSVloader.GetValueAt(4+i, y) ) ));
				}
			}
			reTechData.Add(tempTech);
		}
		
		
		
		//////////////道具CSV加载
		
		csvFile = ((TextAsset)Resources.Load(Med_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			ReMedicineData tempMed = new ReMedicineData();
			
			tempMed.name = CSVloader.GetValueAt(0, y);
			
			float.TryParse(CSVloader.GetValueAt(1, y),out tempMed.recoverWound.Infect);
			float.TryParse(CSVloader.GetValueAt(2, y),out tempMed.recoverWound.Injury);
			float.TryParse(CSVloader.GetValueAt(3, y),out tempMed.recoverWound.Fracture);
			
			float.TryParse(CSVloader.GetValueAt(4, y),out tempMed.value);
			int.TryParse(CSVloader.GetValueAt(5, y),out tempMed.lv);
			
			// Same resource layout as armor, but with IDs 50 to 53 and no doubling.
			for(int i =0; i<4;i++)
			{
				if(int.Parse(CSVloader.GetValueAt(6+i, y) ) !=0)
				{
					tempMed.craftResource.Add( new GetResource( 50+i, int.Parse(CSVloader.GetValueAt(6+i, y) ) ));
				}
			}
			tempMed.detail = CSVloader.GetValueAt(10, y);
			
			
			
			reMedicineData.Add(tempMed);
		}
		////特感加成数据库
		csvFile = ((TextAsset)Resources.Load(HeroSpeDataBase_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		// This table is read by columns: each column is one stat. Rows 0 to 4 hold its name,
		// value, positive name, negative name and a percent flag that is true only for the text 1.
		// Column order must match HeroSpeAddDataType, because later code indexes heroSpeDataBase
		// by enum position.
		int col = CSVloader.GetCol();
		for(int x =0 ;x<col; x++)
		{
			HeroSpeAddDataBase data = new HeroSpeAddDataBase();
			data.name = CSVloader.GetValueAt(x, 0);
			float.TryParse(CSVloader.GetValueAt(x, 1),out data.speValue);
			data.positiveName = CSVloader.GetValueAt(x, 2);
			data.negativeName =CSVloader.GetValueAt(x,3);
			data.showPercent = CSVloader.GetValueAt(x, 4)=="1"?true:false;
			heroSpeDataBase.Add(data);
		}
			
		/////建筑材料CSV加载
		csvFile = ((TextAsset)Resources.Load(Build_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			BuildingType data = new BuildingType();
			
			data.typeName = CSVloader.GetValueAt(0, y);
			
			// Columns 1 to 3 are optional area types. Empty cells are skipped, so the list holds
			// zero to three entries, and a filled cell must be an integer.
			data.forceAreaType = new List<int>();
			for(int i =1; i<4;i++)
			{
				
				if(CSVloader.GetValueAt(i,y)!=string.Empty)
				data.forceAreaType.Add ( int.Parse( CSVloader.GetValueAt(i, y) ));
			}
			int.TryParse(CSVloader.GetValueAt(4, y),out data.minNum);
			int.TryParse(CSVloader.GetValueAt(5, y),out data.maxNum);
			float.TryParse(CSVloader.GetValueAt(6, y),out data.distanceLimit);
			int.TryParse(CSVloader.GetValueAt(7, y),out data.produceMoney);
			int.TryParse(CSVloader.GetValueAt(8, y),out data.produceFood);
			int.TryParse(CSVloader.GetValueAt(9, y),out data.produceOil);
			
			int.TryParse(CSVloader.GetValueAt(10, y),out data.dangerChange);
			int.TryParse(CSVloader.GetValueAt(11, y),out data.treasureChange);
			
			int.TryParse(CSVloader.GetValueAt(12, y),out data.speEventID);
			int.TryParse(CSVloader.GetValueAt(13, y),out data.speEventNum);
			
			int.TryParse(CSVloader.GetValueAt(14, y),out data.minMapSize);
			int.TryParse(CSVloader.GetValueAt(15, y),out data.eventNumChange);
			int.TryParse(CSVloader.GetValueAt(16, y),out data.keeperBossLv);
			
			float.TryParse(CSVloader.GetValueAt(17, y),out data.changeResistStrength);
			float.TryParse(CSVloader.GetValueAt(18, y),out data.changeTechCost);
			
			float.TryParse(CSVloader.GetValueAt(19, y),out data.changeResistStrengthPerDay);
			
			float.TryParse(CSVloader.GetValueAt(20, y),out data.changeWoundRecoverRate);
			float.TryParse(CSVloader.GetValueAt(21, y),out data.changeForgeSuccessRate);
			int.TryParse(CSVloader.GetValueAt(22, y),out data.changeMaxItemNum);
			float.TryParse(CSVloader.GetValueAt(23, y),out data.changeCookCostRate);
			float.TryParse(CSVloader.GetValueAt(24, y),out data.changeCarOilCostRate);
			float.TryParse(CSVloader.GetValueAt(25, y),out data.changeShopPriceRate);
			float.TryParse(CSVloader.GetValueAt(26, y),out data.changeEquipEnhanceSuccessRate);
			float.TryParse(CSVloader.GetValueAt(27, y),out data.changeSpePracticeTimeRate);
			int.TryParse(CSVloader.GetValueAt (28,y),out data.changeMinDangerNum);
			
			buildTypeData.Add(data);
		}
		
		/////正式剧情数据
		csvFile = ((TextAsset)Resources.Load(Plot_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		// A row with text in column 0 starts a plot, and the following rows with an empty column 0
		// are further talks of the same plot.
		for(int i = 1;i<row ;i++)
		{
			Plot data = new Plot();
			data.plotTalks = new List<PlotTalk> ();
			
			// A non-numeric ID leaves the plot's ID at 0.
			int.TryParse( CSVloader.GetValueAt(0, i),out data.ID);
			
			PlotTalk data2 = new PlotTalk ();
			
			data2.faceName = CSVloader.GetValueAt(1, i);
			// Only the exact text 是 sets faceLeft; any other value, including an empty cell, means
			// false.
			data2.faceLeft = CSVloader.GetValueAt(2, i)=="是" ?true:false;
			data2.feeling = CSVloader.GetValueAt(3, i);
			data2.backPic = CSVloader.GetValueAt(4, i);
			data2.bgm = CSVloader.GetValueAt(5, i);
			data2.sound = CSVloader.GetValueAt (6,i);
			data2.fuc = CSVloader.GetValueAt (7,i);
			data2.text = CSVloader.GetValueAt (8,i);
			
			data.plotTalks.Add(data2);
			
			
			
			// Steps past the first row so the while loop collects continuation rows until the next
			// ID or the end of the table.
			i++;
			while(i<row&& CSVloader.GetValueAt(0, i)==string.Empty)
			{
				data2 = new PlotTalk ();
				
				data2.faceName = CSVloader.GetValueAt(1, i);
				data2.faceLeft = CSVloader.GetValueAt(2, i)=="是" ?true:false;
				data2.feeling = CSVloader.GetValueAt(3, i);
				data2.backPic = CSVloader.GetValueAt(4, i);
				data2.bgm = CSVloader.GetValueAt(5, i);
				data2.sound = CSVloader.GetValueAt (6,i);
				
				// A continuation row keeps its column 7 as its own fuc unless it is the plot's
				// last row. In that case the value becomes plotEndFuc and the talk's fuc is empty.
				// A plot with only one row keeps its fuc on that talk and never sets plotEndFuc.
				if(i+1<row && CSVloader.GetValueAt(0, i+1)==string.Empty)
				{
					data2.fuc = CSVloader.GetValueAt (7,i);
				}
				else
				{
					data.plotEndFuc = CSVloader.GetValueAt (7,i);
					data2.fuc = string.Empty;
				}
				
				data2.text = CSVloader.GetValueAt (8,i);
				
				data.plotTalks.Add(data2);
				i++;
			}
			// Steps back one row so the for loop's i++ lands on the next plot's first row. With
			// rows 1 (ID 5), 2 and 3 blank, and 4 (ID 6): plot 5 takes rows 1 to 3, and row 3's
			// column 7 becomes its end function. The while stops at 4, this sets i to 3, and the
			// for loop resumes at 4.
			i--;
			Plots.Add(data);
		}
		
		//////////新手CheckPlot数据
		csvFile = ((TextAsset)Resources.Load(Check_Plot_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		// Same grouping rules as the main plot table, collected into CheckPlots.
		for(int i = 1;i<row ;i++)
		{
			Plot data = new Plot();
			data.plotTalks = new List<PlotTalk> ();
			
			int.TryParse( CSVloader.GetValueAt(0, i),out data.ID);
			
			PlotTalk data2 = new PlotTalk ();
			
			data2.faceName = CSVloader.GetValueAt(1, i);
			data2.faceLeft = CSVloader.GetValueAt(2, i)=="是" ?true:false;
			data2.feeling = CSVloader.GetValueAt(3, i);
			data2.backPic = CSVloader.GetValueAt(4, i);
			data2.bgm = CSVloader.GetValueAt(5, i);
			data2.sound = CSVloader.GetValueAt (6,i);
			data2.fuc = CSVloader.GetValueAt (7,i);
			data2.text = CSVloader.GetValueAt (8,i);
			
			data.plotTalks.Add(data2);
			
			
			
			i++;
			while(i<row&& CSVloader.GetValueAt(0, i)==string.Empty)
			{
				data2 = new PlotTalk ();
				
				data2.faceName = CSVloader.GetValueAt(1, i);
				data2.faceLeft = CSVloader.GetValueAt(2, i)=="是" ?true:false;
				data2.feeling = CSVloader.GetValueAt(3, i);
				data2.backPic = CSVloader.GetValueAt(4, i);
				data2.bgm = CSVloader.GetValueAt(5, i);
				data2.sound = CSVloader.GetValueAt (6,i);
				
				if(i+1<row && CSVloader.GetValueAt(0, i+1)==string.Empty)
				{
					data2.fuc = CSVloader.GetValueAt (7,i);
				}
				else
				{
					data.plotEndFuc = CSVloader.GetValueAt (7,i);
					data2.fuc = string.Empty;
				}
				
				data2.text = CSVloader.GetValueAt (8,i);
				
				data.plotTalks.Add(data2);
				i++;
			}
			i--;
			CheckPlots.Add(data);
		}
		
		/////人名CSV加载
		csvFile = ((TextAsset)Resources.Load(Name_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		// The name table is one column. Rows before the marker 女 are male names and rows after it
		// are female names; the marker row itself is added to neither list.
		bool secondSex = false;
		for(int y =1 ;y<row; y++)
		{
			
			if(CSVloader.GetValueAt(0,y) == "女")
			{
				
				secondSex = true;
			}
			else
			{	
				if(!secondSex)
				{
					maleName.Add(CSVloader.GetValueAt(0, y));
				}
				else
				{
					femaleName.Add(CSVloader.GetValueAt(0, y));
				}
			}
		}
		// The check build reads its nickname table from a different resource. Both tables fill the
		// same nickNameData.
		LoadNickNameData (nickNameData, Version == global::Version.CheckVersion ? CheckNickName_FILE_PATH : NickName_FILE_PATH);
		
		// Jobs must load before the enemy army table, which expands all from jobDataBase. Both
		// JSON loaders also need heroSpeDataBase, which is loaded above.
		LoadJobData ();
		LoadTacticData ();


		/////敌军数据
		csvFile = ((TextAsset)Resources.Load(EnemyArmyData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int x = 1;x<row ;x++)
		{
			EnemyArmyData data = new EnemyArmyData();
			data.name = CSVloader.GetValueAt(0, x);
			for(int i = 0 ; i<4;i++)
			{
				JobIdList jobIdList = new JobIdList ();
				// Columns 1 to 4 each give one job ID list as semicolon-separated IDs, so 3;7
				// gives [3, 7]. The word all instead adds the ID of every job not marked hidden,
				// in jobDataBase order. An empty cell splits into one empty string, which
				// int.Parse rejects.
				string[] geted = CSVloader.GetValueAt (i+1, x).Split(';');
				if(geted[0]!="all")
				{
					for (int j = 0; j < geted.Length; j++) {
						jobIdList.idList.Add (int.Parse (geted [j]));
					}

				}
				else
				{
					for (int k = 0; k < jobDataBase.Count; k++) {
						if (!jobDataBase [k].hide) {
							jobIdList.idList.Add (int.Parse (jobDataBase [k].id));
						}
					}
				}
				data.jobIDList.Add(jobIdList);
			}
			// Only the exact text TRUE sets the flag.
			data.noRandomGenerate = CSVloader.GetValueAt(5,x) == "TRUE" ?true:false;
			
			reEnemyArmyData.Add(data);
		}

		////安全提醒更新
		csvFile = ((TextAsset)Resources.Load(Tips_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		// This loop starts at row 0, so every row, the first one included, must have a number in
		// column 0 for float.Parse.
		for (int i = 0; i < row; i++) {
			Tip tip = new Tip ();
			
			tip.needGameTime = float.Parse(CSVloader.GetValueAt (0, i));
			tip.text = CSVloader.GetValueAt (1, i);
			
			Tips.Add (tip);
		}

		////过场文本数据库
		LoadingTextData = new List<LoadingText> ();
		// LoadingTextData was just replaced by a new list, and column 0 of each row must be an
		// integer ID.
		csvFile = ((TextAsset)Resources.Load(LoadingTextData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for (int i = 1; i < row; i++) {
			LoadingText load = new LoadingText ();
			load.id = int.Parse(CSVloader.GetValueAt (0, i));
			load.littleTitle = CSVloader.GetValueAt (1, i);
			load.title = CSVloader.GetValueAt (2, i);
			load.describe = CSVloader.GetValueAt (3, i);
			load.type = CSVloader.GetValueAt (4, i);
			load.picName = CSVloader.GetValueAt (5, i);
			LoadingTextData.Add (load);
		}

		/////食物数据库
		csvFile = ((TextAsset)Resources.Load(FoodData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for (int i = 1; i < row; i++) {
			ReFoodData reFoodData = new ReFoodData ();
			reFoodData.name = CSVloader.GetValueAt (0, i);
			reFoodData.lv = int.Parse (CSVloader.GetValueAt (1, i));
			reFoodData.lastDay = float.Parse (CSVloader.GetValueAt (2, i));
			reFoodData.supplyCost = float.Parse (CSVloader.GetValueAt (3, i));
			// Two stat pairs sit in columns 4 and 5, then 6 and 7, each a stat name and its value.
			// The value is parsed even when the name is empty, so every value cell must hold a
			// number. A name matching heroSpeDataBase entry k sets slot k, and a name matching
			// none is ignored.
			for (int j = 0; j < 2; j++) {
				string speAddType = CSVloader.GetValueAt (4 + j * 2, i);
				float speAddValue = float.Parse (CSVloader.GetValueAt (5 + j * 2, i));
				for (int k = 0; k < System.Enum.GetValues(typeof(HeroSpeAddDataType)).Length; k++) {
					if (speAddType == heroSpeDataBase [k].name) {
						reFoodData.speAddData.heroSpeAddData [k] = speAddValue;
					}
				}
			}
			reFoodData.hideIfCheck = CSVloader.GetValueAt (8, i) == "TRUE" ? true:false;
			reFoodData.needRecipe = CSVloader.GetValueAt (9, i) =="TRUE" ?true:false;

			// The local variable shares the field's name, so the field is reached through this.
			this.reFoodData.Add (reFoodData);
		
		}
		
		/////区域本地类型CSV加载
		csvFile = ((TextAsset)Resources.Load(LocalBuffData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			LocalBuffData data = new LocalBuffData();
			
			data.buffName = CSVloader.GetValueAt(0, y);
			data.buffDescribe = CSVloader.GetValueAt(1, y);
			
			
			data.buffNumRange = new List<int>();
			data.buffNumRange.Add( int.Parse (CSVloader.GetValueAt(2, y)) );
			data.buffNumRange.Add( int.Parse (CSVloader.GetValueAt(3, y)) );
			// Here the two pairs in columns 4 to 7 give a numeric slot index directly, not a name,
			// and both cells of each pair must parse.
			for(int i =0; i<2;i++)
			{
				int speAddType= int.Parse (CSVloader.GetValueAt(4+i*2, y));
				float speAddValue = float.Parse(CSVloader.GetValueAt(5+i*2, y));
				data.localPointSpeAdd.localSpeAddData[speAddType]  = speAddValue;
			}
			
			
			reLocalBuffData.Add(data);
		}

		// reTextData is replaced by a new list before this table fills it.
		reTextData = new List<PaperText> ();
		////书信&文章数据
		csvFile = ((TextAsset)Resources.Load(Text_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for (int i = 1; i < row; i++) {
			PaperText data = new PaperText ();
			
			data.id = int.Parse(CSVloader.GetValueAt(0,i));
			data.title = CSVloader.GetValueAt(1,i);
			data.describe = CSVloader.GetValueAt(2,i);
			data.readBranchMissionID = int.Parse(CSVloader.GetValueAt(3,i));
			
			reTextData.Add(data);
		}

		reGoodBookData = new List<string> ();
		reNormalBookData = new List<string> ();
		reBadBookData = new List<string> ();
		////书籍数据
		csvFile = ((TextAsset)Resources.Load(Book_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for (int i = 1; i < row; i++) {
			// Column 1 sorts each book name into good (0), normal (1) or bad (2); rows with any
			// other value are dropped.
			switch(CSVloader.GetValueAt(1,i)) {
			case "0":
				reGoodBookData.Add (CSVloader.GetValueAt(0,i));
				break;
			case "1":
				reNormalBookData.Add (CSVloader.GetValueAt(0,i));
				break;
			case "2":
				reBadBookData.Add (CSVloader.GetValueAt(0,i));
				break;
			}
		}

		////成就CSV加载
		csvFile = ((TextAsset)Resources.Load(Ach_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			AchievementData data = new AchievementData();
			
			// Column 0 is not read here. An unknown type text leaves dataType at its default
			// value.
			data.achName = CSVloader.GetValueAt(1, y);
			data.achDescribe = CSVloader.GetValueAt(2, y);
			switch (CSVloader.GetValueAt(3, y)) {
				case "int":
					data.dataType = AchDataType._int;
					break;
				case "float":
					data.dataType = AchDataType._float;
					break;
				case "bool":
					data.dataType = AchDataType._bool;
					break;
			}
			data.goal = float.Parse(CSVloader.GetValueAt(4,y));
			
			reAchievementData.Add(data);
		}

		////选人台对话数据
		csvFile = ((TextAsset)Resources.Load(CampHeroTalk_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			CampHeroTalkData data = new CampHeroTalkData();
			
			data.text = CSVloader.GetValueAt(1, y);
			data.minScenePassed = int.Parse(CSVloader.GetValueAt(2, y));
			data.maxScenePassed = int.Parse(CSVloader.GetValueAt(3, y));
			data.buildingNeedUnlocked = int.Parse(CSVloader.GetValueAt(4, y));
			
			reCampHeroTalkData.Add(data);
		}

		////爱好数据库
		csvFile = ((TextAsset)Resources.Load(ReHobbyData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			Hobby data = new Hobby();
			
			data.name = CSVloader.GetValueAt(0, y);
			// Up to three stat pairs start at column 1 (1 and 2, 3 and 4, 5 and 6). An empty name
			// skips its pair, so that pair's value cell may also be empty.
			for (int i = 0; i < 3; i++) {
				string speAddType = CSVloader.GetValueAt (1+2*i, y);
				if (speAddType != null && speAddType != string.Empty) {
					for (int j = 0; j < System.Enum.GetValues(typeof(HeroSpeAddDataType)).Length; j++) {
						if (speAddType == heroSpeDataBase [j].name) {
							data.speAddData.heroSpeAddData [j] = float.Parse(CSVloader.GetValueAt (2+2*i, y));
						}
					}
				}
			}
			
			reHobbyDataBase.Add(data);
		}

		//描述库
		csvFile = ((TextAsset)Resources.Load(ReBaseDescribeData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		// Read by columns like the special stat table: row 0 is the column's name and rows 1
		// onward are its texts, skipping empty cells and cells holding *.
		col = CSVloader.GetCol();
		row = CSVloader.GetRow();
		for(int x =0 ;x<col; x++)
		{
			BaseDescribe data = new BaseDescribe();
			data.name = CSVloader.GetValueAt(x, 0);
			for (int y = 1; y < row; y++) {
				if (CSVloader.GetValueAt (x, y) != null && CSVloader.GetValueAt (x, y) != string.Empty && CSVloader.GetValueAt (x, y) != "*") {
					data.describe.Add (CSVloader.GetValueAt (x, y));
				}
			}
			// A column whose name contains Describe goes to describeList; every other column goes
			// to replaceList.
			if (data.name.Contains ("Describe")) {
				reBaseDescribeDataBase.describeList.Add (data);
			} else {
				reBaseDescribeDataBase.replaceList.Add (data);
			}
			
		}
		//铁甲载具武器库
		csvFile = ((TextAsset)Resources.Load(ReCarWeaponData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			CarWeaponData data = new CarWeaponData();
			
			data.name = CSVloader.GetValueAt(0, y);
			data.describe = CSVloader.GetValueAt(1, y);
			data.dam = float.Parse(CSVloader.GetValueAt(2,y));
			data.acc = float.Parse (CSVloader.GetValueAt (3, y));
			data.cd = float.Parse (CSVloader.GetValueAt (4, y));
			// The range is written as min-max, so 2-8 gives distance 2 and 8. The cell must hold
			// exactly one dash between two numbers.
			string[] distance = CSVloader.GetValueAt (5, y).Split ('-');
			data.distance [0] = float.Parse (distance [0]);
			data.distance [1] = float.Parse (distance [1]);
			string goodParts = CSVloader.GetValueAt (6, y);
			string badParts = CSVloader.GetValueAt (7, y);
			// A part index is added when the cell contains that part's name as a substring, so one
			// cell can list several parts with any separator.
			for (int i  = 0; i < GlobalData.CarPartName.Count; i++) {
				if (goodParts.Contains (GlobalData.CarPartName [i])) {
					data.goodTarget.Add (i);
				}
				if (badParts.Contains (GlobalData.CarPartName [i])) {
					data.badTarget.Add (i);
				}
			}
			data.speEffect = CSVloader.GetValueAt (8, y);
			data.speEffectRate = float.Parse (CSVloader.GetValueAt (9, y));
			data.shootRound = int.Parse (CSVloader.GetValueAt (10, y));
			data.bulletPerShoot = int.Parse (CSVloader.GetValueAt (11, y));
			data.fireSound = CSVloader.GetValueAt (12, y);
			data.fireSpe = CSVloader.GetValueAt (13, y);
			data.arriveSpeEffect = CSVloader.GetValueAt (14, y);
			data.bulletName = CSVloader.GetValueAt (15, y);
			data.costMoney = int.Parse (CSVloader.GetValueAt (16, y));

			reCarWeaponDataBase.Add(data);
		}

		//铁甲载具部件库
		csvFile = ((TextAsset)Resources.Load(ReCarPartData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			CarPartData data = new CarPartData();

			data.name = CSVloader.GetValueAt(0, y);
			data.describe = CSVloader.GetValueAt(1, y);
			data.carPartHp = float.Parse(CSVloader.GetValueAt(2,y));
			// Table speed is halved on load: 10 in column 3 becomes 5.
			data.speed = float.Parse (CSVloader.GetValueAt (3, y)) * 0.5f;
			data.oilCost = float.Parse (CSVloader.GetValueAt (4, y));
			// The part type is the position of the column 5 name in GlobalData.CarPartName, or -1
			// if the name is not listed.
			data.type = GlobalData.CarPartName.IndexOf (CSVloader.GetValueAt (5, y));
			data.costMoney = int.Parse (CSVloader.GetValueAt (6, y));
			reCarPartDataBase.Add(data);
		}


		//铁甲载具可能草稿数据库
		csvFile = ((TextAsset)Resources.Load(ReCarTypeData_FILE_PATH, typeof(TextAsset))).text;
		CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			CarTypeData data = new CarTypeData();

			data.name = CSVloader.GetValueAt(0, y);

			// Weapon and hero positions in columns 2 and 4 are optional lists such as 1.5,2;3,4,
			// which give points (1.5, 2, 0) and (3, 4, 0). Columns 1 and 3 are not read.
			if (CSVloader.GetValueAt (2, y) != null && CSVloader.GetValueAt (2, y) != string.Empty) {
				string[] wPos = CSVloader.GetValueAt (2, y).Split (';');
				for (int i = 0; i < wPos.Length; i++) {
					string[] thisPos = wPos[i].Split (',');
					data.weaponPos.Add (new Vector3 (float.Parse (thisPos[0]), float.Parse (thisPos[1]), 0));
				}
			}
			if (CSVloader.GetValueAt (4, y) != null && CSVloader.GetValueAt (4, y) != string.Empty) {
				string[] hPos = CSVloader.GetValueAt (4, y).Split (';');
				for (int i = 0; i < hPos.Length; i++) {
					string[] thisPos = hPos[i].Split (',');
					data.heroPos.Add (new Vector3 (float.Parse (thisPos[0]), float.Parse (thisPos[1]), 0));
				}
			}

			data.minDangerLv = int.Parse (CSVloader.GetValueAt (5, y));
			data.maxDangerLv = int.Parse (CSVloader.GetValueAt (6, y));

			// Columns 7 to 10 give one HP rate per part, so the list always gets four entries.
			for (int i = 0; i < 4; i++) {
				data.carPartHpRate.Add (float.Parse (CSVloader.GetValueAt (7 + i, y)));
			}
			data.baseSpeed = float.Parse (CSVloader.GetValueAt (11, y));
			// Track positions are required, use the same x,y;x,y format, and all get a fixed z of
			// 0.09.
			string[] trackPos = CSVloader.GetValueAt (12, y).Split (';');
			for (int i = 0; i < trackPos.Length; i++) {
				string[] thisPos = trackPos[i].Split (',');
				data.trackPos.Add (new Vector3 (float.Parse (thisPos[0]), float.Parse (thisPos[1]), 0.09f));
			}

			// The scale is the column value divided by 44, so 22 gives 0.5.
			data.trackScale = float.Parse( CSVloader.GetValueAt (13, y)) / 44f;
			data.randomEnemy = CSVloader.GetValueAt (14, y) == "TRUE"?true:false;
			// The hit box is one comma-separated list of numbers, stored in order.
			string[] hitBox = CSVloader.GetValueAt (15, y).Split (',');
			for (int i = 0; i < hitBox.Length; i++) {
				data.hitBox.Add (float.Parse (hitBox[i]));
			}
			reCarTypeDataBase.Add(data);
		}
	}
	/// <summary>
	/// Column headers in row 0 decide where each cell goes: columns headed 前 fill before, columns
	/// headed 后 fill after, and columns with any other header are ignored. Empty cells and * cells
	/// are skipped. Entries are appended to whatever targetNickNameData already holds.
	/// </summary>
	public void LoadNickNameData(NickNameData targetNickNameData, string targetFile)
	{
		string csvFile = ((TextAsset)Resources.Load(targetFile, typeof(TextAsset))).text;
		LTCSVLoader CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		int row = CSVloader.GetRow();
		int col = CSVloader.GetCol ();
		for(int y =1 ;y<row; y++)
		{
			for(int i =0 ;i<col; i++)
			{
				if(CSVloader.GetValueAt(i, y) != string.Empty && CSVloader.GetValueAt(i, y) !="*")
				{
					if(CSVloader.GetValueAt(i,0) =="前")
					{
						targetNickNameData.before.Add( CSVloader.GetValueAt(i, y));
					}
					else if(CSVloader.GetValueAt(i,0) =="后")
					{
						targetNickNameData.after.Add( CSVloader.GetValueAt(i, y));
					}
				}

			}
			
		}
	}
	/// <summary>
	/// 加载本地事件预制件数据
	/// </summary>
	public void LoadLocalEventPrefabData()
	{
		/////局部事件数据加载
		string csvFile = ((TextAsset)Resources.Load(LocalEventData_FILE_PATH, typeof(TextAsset))).text;
		// Adds one EventPrefabData per row straight into AreaGameController.Instance, so that
		// controller must exist when this runs, and each call appends again. The prefab is loaded
		// from Resources under EventPrefab, using the name in column 2.
		LTCSVLoader CSVloader = new LTCSVLoader();
		CSVloader.ReadMultiLine(csvFile);
		int row = CSVloader.GetRow();
		for(int y =1 ;y<row; y++)
		{
			EventPrefabData data = new EventPrefabData();
			
			data.eventName = CSVloader.GetValueAt(1, y);
			data.eventPrefab = (GameObject) Resources.Load("EventPrefab/"+CSVloader.GetValueAt(2,y),typeof(GameObject));
			data.yPos = float.Parse(CSVloader.GetValueAt(3,y));
			data.forceZPos = float.Parse(CSVloader.GetValueAt(4,y));
			// -1 in column 5 means no fixed x position. Any other value must be an integer and
			// becomes xPos.
			if(CSVloader.GetValueAt(5,y) =="-1")
			{
				data.useXPos = false;
			}
			else
			{
				data.useXPos = true;
				data.xPos = int.Parse(CSVloader.GetValueAt(5,y));
			}
			
			// Six flags, one per GlobalData.areaTypeName entry. A flag is set when column 6
			// contains that area's name or the word 全部, and 全部 sets all six.
			data.worldLimit = new bool[6];
			string attackType = CSVloader.GetValueAt (6, y);
			for (int i = 0; i < data.worldLimit.Length; i++) {
				if (attackType.Contains (GlobalData.areaTypeName [i]) || attackType.Contains ("全部")) {
					data.worldLimit [i] = true;
					
				}
				else
				{
					data.worldLimit [i] =false;
				}
			}
			data.averageEnemyCount = float.Parse (CSVloader.GetValueAt (7, y));
			// Column 8 must be an integer, and only 1 marks a little event.
			data.littleEvent = int.Parse (CSVloader.GetValueAt (8,y)) == 1?true:false;
			data.hideIfCheckVersion = CSVloader.GetValueAt (9,y) =="TRUE" ? true : false;
			AreaGameController.Instance.eventPrefabData.Add(data);
		}
	}
	/// <summary>
	/// 加载战术JSON数据
	/// </summary>
	private void LoadTacticData()
	{
		// Every TextAsset in the tactic folder is one JSON object. Numeric fields use the form
		// base+perLevel: 20+5 stores 20 in tacticSkill and 5 in tacticSkillPerLv, while a plain 20
		// leaves the per-level value untouched. name, describe, upgrade and target are read
		// without a key check, and a buff must contain its 持续时间 key.
		Object[] tacticFile = Resources.LoadAll (TacticData_FILE_PATH);
		for (int i = 0; i < tacticFile.Length; i++) {
			string csvFile = ((TextAsset)tacticFile [i]).text;
			JsonData jsonData = JsonMapper.ToObject (csvFile);
			TacticData data = new TacticData ();
			data.name = jsonData ["name"].ToString ();
			data.describe = jsonData ["describe"].ToString ();
			data.upgrade = jsonData ["upgrade"].ToString ();
			// Optional keys are checked with Keys.Contains before they are read.
			if (jsonData.Keys.Contains ("sound")) {
				data.speSoundName = jsonData ["sound"].ToString ();
			}
			if (jsonData.Keys.Contains ("特效")) {
				data.speSpeName = jsonData ["特效"].ToString ();
			}
			data.tacticSkill.skillTargetType = jsonData ["target"].ToString ();
			data.tacticSkill.name = string.Empty;
			if (jsonData.Keys.Contains ("extraChangeHp")) {
				string[] geted = jsonData ["extraChangeHp"].ToString ().Split ('+');
				data.tacticSkill.extraChangeHp = float.Parse (geted [0]);
				if (geted.Length > 1) {
					data.tacticSkillPerLv.extraChangeHp = float.Parse (geted [1]);
				}
			}
			if (jsonData.Keys.Contains ("extraChangeMor")) {
				string[] geted = jsonData ["extraChangeMor"].ToString ().Split ('+');
				data.tacticSkill.extraChangeMor = float.Parse (geted [0]);
				if (geted.Length > 1) {
					data.tacticSkillPerLv.extraChangeMor = float.Parse (geted [1]);
				}
			}
			if (jsonData.Keys.Contains ("extraChangeWound")) {
				string[] geted = jsonData ["extraChangeWound"].ToString ().Split ('+');
				data.tacticSkill.extraChangeWound = float.Parse (geted [0]);
				if (geted.Length > 1) {
					data.tacticSkillPerLv.extraChangeWound = float.Parse (geted [1]);
				}
			}
			// Stat keys inside buff are matched against heroSpeDataBase names and fill the slot
			// with the same index, in both the base and the per-level data.
			if (jsonData.Keys.Contains ("buff")) {
				string[] geted = jsonData ["buff"] ["持续时间"].ToString ().Split ('+');
				data.tacticSkill.skillBuff.time = float.Parse (geted [0]);
				if (geted.Length > 1) {
					data.tacticSkillPerLv.skillBuff.time = float.Parse (geted [1]);
				}
				if (jsonData ["buff"].Keys.Contains ("标记")) {
					data.tacticSkill.skillBuff.mark = true;
				}
				if (jsonData ["buff"].Keys.Contains ("眩晕")) {
					data.tacticSkill.skillBuff.stun = true;
				}
				if (jsonData ["buff"].Keys.Contains ("沉默")) {
					data.tacticSkill.skillBuff.silent = true;
				}
				if (jsonData ["buff"].Keys.Contains ("护盾")) {
					geted = jsonData ["buff"] ["护盾"].ToString ().Split ('+');
					data.tacticSkill.skillBuff.shield = float.Parse (geted [0]);
					if (geted.Length > 1) {
						data.tacticSkillPerLv.skillBuff.shield = float.Parse (geted [1]);
					}
				}
				if (jsonData ["buff"].Keys.Contains ("changeHp")) {
					geted = jsonData ["buff"] ["changeHp"].ToString ().Split ('+');
					data.tacticSkill.skillBuff.changeHp = float.Parse (geted [0]);
					if (geted.Length > 1) {
						data.tacticSkillPerLv.skillBuff.changeHp = float.Parse (geted [1]);
					}
				}
				if (jsonData ["buff"].Keys.Contains ("changeMor")) {
					geted = jsonData ["buff"] ["changeMor"].ToString ().Split ('+');
					data.tacticSkill.skillBuff.changeMor = float.Parse (geted [0]);
					if (geted.Length > 1) {
						data.tacticSkillPerLv.skillBuff.changeMor = float.Parse (geted [1]);
					}
				}
				if (jsonData ["buff"].Keys.Contains ("伤势")) {
					geted = jsonData ["buff"] ["伤势"].ToString ().Split ('+');
					data.tacticSkill.skillBuff.changeWound = float.Parse (geted [0]);
					if (geted.Length > 1) {
						data.tacticSkillPerLv.skillBuff.changeWound = float.Parse (geted [1]);
					}
				}
				for (int j = 0; j < System.Enum.GetValues(typeof(HeroSpeAddDataType)).Length; j++) {
					if (jsonData ["buff"].Keys.Contains (heroSpeDataBase [j].name)) {
						geted = jsonData ["buff"] [heroSpeDataBase [j].name].ToString ().Split ('+');
						data.tacticSkill.skillBuff.speAddData.heroSpeAddData [j] = float.Parse (geted [0]);
						if (geted.Length > 1) {
							data.tacticSkillPerLv.skillBuff.speAddData.heroSpeAddData [j] = float.Parse (geted [1]);
						}
					}
				}
			}
			// When these keys are absent, the target effect is empty, the bullet starts from 我方上方,
			// and the target position stays random. A fixed position needs the exact text True.
			if (jsonData.Keys.Contains ("到达特效")) {
				data.tacticSkill.targetSpe = jsonData ["到达特效"].ToString ();
			} else {
				data.tacticSkill.targetSpe = string.Empty;
			}
			if (jsonData.Keys.Contains ("子弹位置")) {
				data.tacticSkill.bulletStartPos = jsonData ["子弹位置"].ToString ();
			} else {
				data.tacticSkill.bulletStartPos = "我方上方";
			}
			if (jsonData.Keys.Contains ("固定目标位置")) {
				data.tacticSkill.noRandomTargetPos = jsonData ["固定目标位置"].ToString () == "True"?true:false;
			} else {
				data.tacticSkill.noRandomTargetPos = false;
			}
			// Without an explicit bullet type, a tactic whose parsed extraChangeHp is above 0
			// throws 药瓶, and any other throws 手雷.
			if (jsonData.Keys.Contains ("子弹类型")) {
				data.tacticSkill.bulletName = jsonData ["子弹类型"].ToString ();
			} else if (data.tacticSkill.extraChangeHp > 0) {
				data.tacticSkill.bulletName = "药瓶";
			} else {
				data.tacticSkill.bulletName = "手雷";
			}
			// The bullet path defaults to middleCurve and the rotation to autoRotate, and
			// unrecognised texts keep those defaults.
			BulletMoveType useType = BulletMoveType.middleCurve;
			if (jsonData.Keys.Contains ("子弹路径")) {
				switch (jsonData ["子弹路径"].ToString ()) {
				case "直线":
					useType = BulletMoveType.direct;
					break;
				
				case "超低抛":
					useType = BulletMoveType.veryShortCurve;
					break;
				case "低抛":
					useType = BulletMoveType.shortCurve;
					break;
				case "中抛":
					useType = BulletMoveType.middleCurve;
					break;
				case "高抛":
					useType = BulletMoveType.longCurve;
					break;
				
				}

			} 
			data.tacticSkill.bulletMoveType = useType;
			BulletRotateType useRotateType = BulletRotateType.autoRotate;
			if (jsonData.Keys.Contains ("旋转模式")) {
				switch (jsonData ["旋转模式"].ToString ()) {
				case "无":
					useRotateType = BulletRotateType.none;
					break;
				case "面向目标":
					useRotateType = BulletRotateType.faceTarget;
					break;
				case "自转":
					useRotateType = BulletRotateType.autoRotate;
					break;
				}

			} 
			data.tacticSkill.bulletRotateType = useRotateType;
			tacticDataBase.Add (data);
		}


	}
	/// <summary>
	/// 加载助手JSON数据
	/// </summary>
	private void LoadJobData()
	{
		// Each JSON file in the job folder becomes one JobData with five talent tiers and three
		// skills, read by fixed index, so each file must supply at least that many. Value fields
		// use the same base+perLevel split as tactics, with the per-level part going to the
		// parallel skillPerlevel entry.
		Object[] jobFile = Resources.LoadAll (JobData_FILE_PATH);
		for (int i = 0; i < jobFile.Length; i++) {
			string csvFile = ((TextAsset)jobFile [i]).text;
			JsonData jsonData = JsonMapper.ToObject (csvFile);
			JobData data = new JobData ();
			data.name = jsonData ["name"].ToString ();
			// In the check build, jobs listed in CheckHideJob or marked hide true are skipped
			// entirely. GetJobData then cannot find them, and all in the enemy army table never
			// includes them.
			if (Version == Version.CheckVersion) {
				if (TextReplaceData.CheckHideJob.Contains (data.name) || (jsonData.Keys.Contains ("hide") && jsonData ["hide"].ToString () == "true")) {
					continue;
				}
			}
			// The check build shows the job name in place of its description.
			data.describe = Version == Version.CheckVersion ? data.name : jsonData ["describe"].ToString ();
			// The short description is split into words on single spaces.
			data.quickDescribe = jsonData ["quickdescribe"].ToString ().Split (' ').ToList();
			data.id = jsonData ["id"].ToString ();
			if (jsonData.Keys.Contains ("hide")) {
				if (jsonData ["hide"].ToString () == "true") {
					data.hide = true;
				}
			}
			// The skin ID starts equal to the job ID.
			data.skinID = data.id;
			if (jsonData.Keys.Contains ("性别限制")) {
				// 男 is checked before 女, so a value containing both gives Male. A missing key, or
				// a value with neither word, gives Both.
				if (jsonData ["性别限制"].ToString ().Contains ("男")) {
					data.sexType = JobSexType.Male;
				} else if (jsonData ["性别限制"].ToString ().Contains ("女")) {
					data.sexType = JobSexType.Female;
				} else {
					data.sexType = JobSexType.Both;
				}
			} else {
				data.sexType = JobSexType.Both;
			}
			data.leaderSkill.skillTargetType = jsonData ["队长效果"] ["target"].ToString ();
			// Leader buffs get duration 999. Leader values are single numbers, without the
			// base+perLevel split, and 队长效果 with its target key is required.
			data.leaderSkill.skillBuff.time = 999;
			if (jsonData ["队长效果"].Keys.Contains ("changeMor")) {
				string geted = jsonData ["队长效果"] ["changeMor"].ToString ();
				data.leaderSkill.skillBuff.changeMor = float.Parse (geted);
			}
			for (int j = 0; j < System.Enum.GetValues (typeof(HeroSpeAddDataType)).Length; j++) {
				if (jsonData ["队长效果"].Keys.Contains (heroSpeDataBase [j].name)) {
					string geted = jsonData ["队长效果"] [heroSpeDataBase [j].name].ToString ();
					data.leaderSkill.skillBuff.speAddData.heroSpeAddData [j] = float.Parse (geted);
				}
			}

			// Talent tier j is an array of choices, and each choice becomes one HeroSpeAddData
			// with stats matched by name.
			for (int j = 0; j < 5; j++) {
				TalentData talentData = new TalentData ();
				for (int k = 0; k < jsonData ["talent"] [j].Count; k++) {
					HeroSpeAddData speAddData = new HeroSpeAddData ();
					for (int l = 0; l < System.Enum.GetValues(typeof(HeroSpeAddDataType)).Length; l++) {
						if (jsonData ["talent"] [j] [k].Keys.Contains (heroSpeDataBase [l].name)) {
							speAddData.heroSpeAddData [l] = float.Parse (jsonData ["talent"] [j] [k] [heroSpeDataBase [l].name].ToString ());
						}
					}
					talentData.talentChoice.Add (speAddData);
				}
				data.talent.Add (talentData);
			}

			for (int j = 0; j < 3; j++) {
				SkillData skillData = new SkillData ();
				SkillData skillPerLvData = new SkillData ();
				skillData.name = jsonData ["skill"] [j] ["name"].ToString ();
				skillData.skillTargetType = jsonData ["skill"] [j] ["target"].ToString ();
				if (jsonData ["skill"] [j].Keys.Contains ("AItarget")) {
					skillData.skillAITargetType = jsonData ["skill"] [j] ["AItarget"].ToString ();
				}
				if (jsonData ["skill"] [j].Keys.Contains ("useTalkText")) {
					skillData.useTalkText = jsonData ["skill"] [j] ["useTalkText"].ToString ();
				}
				// The morale cost is the 士气消耗 value if given; otherwise it is 0 when the skill has
				// a cd and 100 when it has none.
				if (jsonData ["skill"] [j].Keys.Contains ("士气消耗")) {
					skillData.morCost = float.Parse (jsonData ["skill"] [j] ["士气消耗"].ToString ());
				} else if (jsonData ["skill"] [j].Keys.Contains ("cd")) {
					skillData.morCost = 0;
				} else {
					skillData.morCost = 100;
				}
				if (jsonData ["skill"] [j].Keys.Contains ("自身无敌")) {
					string[] geted = jsonData ["skill"] [j] ["自身无敌"].ToString ().Split ('+');
					skillData.selfInvincibleTime = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.selfInvincibleTime = float.Parse (geted [1]);
					}
				}
				if (jsonData ["skill"] [j].Keys.Contains ("cd")) {
					string[] geted = jsonData ["skill"] [j] ["cd"].ToString ().Split ('+');
					skillData.cd = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.cd = float.Parse (geted [1]);
					}
				}
				if (jsonData ["skill"] [j].Keys.Contains ("baseDamage")) {
					string[] geted = jsonData ["skill"] [j] ["baseDamage"].ToString ().Split ('+');
					skillData.baseDamage = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.baseDamage = float.Parse (geted [1]);
					}
				}
				if (jsonData ["skill"] [j].Keys.Contains ("extraChangeHp")) {
					string[] geted = jsonData ["skill"] [j] ["extraChangeHp"].ToString ().Split ('+');
					skillData.extraChangeHp = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.extraChangeHp = float.Parse (geted [1]);
					}
				}
				if (jsonData ["skill"] [j].Keys.Contains ("extraChangeMor")) {
					string[] geted = jsonData ["skill"] [j] ["extraChangeMor"].ToString ().Split ('+');
					skillData.extraChangeMor = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.extraChangeMor = float.Parse (geted [1]);
					}
				}
				if (jsonData ["skill"] [j].Keys.Contains ("伤势")) {
					string[] geted = jsonData ["skill"] [j] ["伤势"].ToString ().Split ('+');
					skillData.extraChangeWound = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.extraChangeWound = float.Parse (geted [1]);
					}
				}
				if (jsonData ["skill"] [j].Keys.Contains ("自身生命")) {
					string[] geted = jsonData ["skill"] [j] ["自身生命"].ToString ().Split ('+');
					skillData.selfChangeHp = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.selfChangeHp = float.Parse (geted [1]);
					}
				}
				if (jsonData ["skill"] [j].Keys.Contains ("自身士气")) {
					string[] geted = jsonData ["skill"] [j] ["自身士气"].ToString ().Split ('+');
					skillData.selfChangeMor = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.selfChangeMor = float.Parse (geted [1]);
					}
				}
				if (jsonData ["skill"] [j].Keys.Contains ("markExtraDamage")) {
					string[] geted = jsonData ["skill"] [j] ["markExtraDamage"].ToString ().Split ('+');
					skillData.markExtraDamage = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.markExtraDamage = float.Parse (geted [1]);
					}
				} 
				// Both keys fill markExtraDamage; if a file has both, this one wins because it is
				// read second.
				if (jsonData ["skill"] [j].Keys.Contains ("对标记额外伤害")) {
					string[] geted = jsonData ["skill"] [j] ["对标记额外伤害"].ToString ().Split ('+');
					skillData.markExtraDamage = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.markExtraDamage = float.Parse (geted [1]);
					}
				}

				if (jsonData ["skill"] [j].Keys.Contains ("buff")) {
					string[] geted = jsonData ["skill"] [j] ["buff"] ["持续时间"].ToString ().Split ('+');
					skillData.skillBuff.time = float.Parse (geted [0]);
					if (geted.Length > 1) {
						skillPerLvData.skillBuff.time = float.Parse (geted [1]);
					}
					if (jsonData ["skill"] [j] ["buff"].Keys.Contains ("无敌")) {
						skillData.skillBuff.invincible = true;
					}
					if (jsonData ["skill"] [j] ["buff"].Keys.Contains ("标记")) {
						skillData.skillBuff.mark = true;
					}
					if (jsonData ["skill"] [j] ["buff"].Keys.Contains ("眩晕")) {
						skillData.skillBuff.stun = true;
					}
					if (jsonData ["skill"] [j] ["buff"].Keys.Contains ("沉默")) {
						skillData.skillBuff.silent = true;
					}
					if (jsonData ["skill"] [j] ["buff"].Keys.Contains ("护盾")) {
						geted = jsonData ["skill"] [j] ["buff"] ["护盾"].ToString ().Split ('+');
						skillData.skillBuff.shield = float.Parse (geted [0]);
						if (geted.Length > 1) {
							skillPerLvData.skillBuff.shield = float.Parse (geted [1]);
						}
					}
					if (jsonData ["skill"] [j] ["buff"].Keys.Contains ("changeHp")) {
						geted = jsonData ["skill"] [j] ["buff"] ["changeHp"].ToString ().Split ('+');
						skillData.skillBuff.changeHp = float.Parse (geted [0]);
						if (geted.Length > 1) {
							skillPerLvData.skillBuff.changeHp = float.Parse (geted [1]);
						}
					}
					if (jsonData ["skill"] [j] ["buff"].Keys.Contains ("changeMor")) {
						geted = jsonData ["skill"] [j] ["buff"] ["changeMor"].ToString ().Split ('+');
						skillData.skillBuff.changeMor = float.Parse (geted [0]);
						if (geted.Length > 1) {
							skillPerLvData.skillBuff.changeMor = float.Parse (geted [1]);
						}
					}
					if (jsonData ["skill"] [j] ["buff"].Keys.Contains ("伤势")) {
						geted = jsonData ["skill"] [j] ["buff"] ["伤势"].ToString ().Split ('+');
						skillData.skillBuff.changeWound = float.Parse (geted [0]);
						if (geted.Length > 1) {
							skillPerLvData.skillBuff.changeWound = float.Parse (geted [1]);
						}
					}
					for (int k = 0; k < System.Enum.GetValues(typeof(HeroSpeAddDataType)).Length; k++) {
						if (jsonData ["skill"] [j] ["buff"].Keys.Contains (heroSpeDataBase [k].name)) {
							geted = jsonData ["skill"] [j] ["buff"] [heroSpeDataBase [k].name].ToString ().Split ('+');
							skillData.skillBuff.speAddData.heroSpeAddData [k] = float.Parse (geted [0]);
							if (geted.Length > 1) {
								skillPerLvData.skillBuff.speAddData.heroSpeAddData [k] = float.Parse (geted [1]);
							}
						}
					}
				}
				// The animation name is skill plus the index of the named animation in
				// GlobalData.skillAnimName, so the third entry gives skill2. An unknown name gives
				// skill-1 and logs an error, and without the key the default is skill2.
				if (jsonData ["skill"] [j].Keys.Contains ("自身动画")) {
					skillData.animName = "skill"+ GlobalData.skillAnimName.IndexOf ( jsonData ["skill"] [j] ["自身动画"].ToString ());
					if (GlobalData.skillAnimName.IndexOf ( jsonData ["skill"] [j] ["自身动画"].ToString ()) == -1) {
						Debug.LogError ("动画名错误！"+data.name +":"+ jsonData ["skill"] [j] ["自身动画"].ToString ());
					}
				} else {
					skillData.animName = "skill2";
				}
				if (jsonData ["skill"] [j].Keys.Contains ("sound")) {
					skillData.playSound = jsonData ["skill"] [j] ["sound"].ToString ();
				} else {
					skillData.playSound = string.Empty;
				}
				if (jsonData ["skill"] [j].Keys.Contains ("到达特效")) {
					skillData.targetSpe = jsonData ["skill"] [j] ["到达特效"].ToString ();
				} else {
					skillData.targetSpe = string.Empty;
				}
				if (jsonData ["skill"] [j].Keys.Contains ("枪口特效")) {
					skillData.guntipSpe = jsonData ["skill"] [j] ["枪口特效"].ToString ();
				} else {
					skillData.guntipSpe = string.Empty;
				}
				// Skill bullets start from 自身 by default, a different default from the one tactics
				// use.
				if (jsonData ["skill"] [j].Keys.Contains ("子弹位置")) {
					skillData.bulletStartPos = jsonData ["skill"] [j] ["子弹位置"].ToString ();
				} else {
					skillData.bulletStartPos = "自身";
				}
				if (jsonData ["skill"] [j].Keys.Contains ("固定目标位置")) {
					skillData.noRandomTargetPos = jsonData ["skill"] [j] ["固定目标位置"].ToString () == "True"?true:false;
				} else {
					skillData.noRandomTargetPos = false;
				}
				// A missing bullet type logs a warning and falls back to 无.
				if (jsonData ["skill"] [j].Keys.Contains ("子弹类型")) {
					skillData.bulletName = jsonData ["skill"] [j] ["子弹类型"].ToString ();
				} else {
					Debug.LogWarning (data.name+":"+skillData.name+"需要设置子弹类型，自动设为无");
					skillData.bulletName = "无";
				}
				if (jsonData ["skill"] [j].Keys.Contains ("冲击动作")) {
					// This flag compares against TRUE in capitals, while noRandomTargetPos above
					// compares against True.
					skillData.needChargeAnim = jsonData ["skill"] [j] ["冲击动作"].ToString () == "TRUE" ? true : false;
				} else {
					skillData.needChargeAnim = false;
				}
				BulletMoveType useType = BulletMoveType.middleCurve;
				if (jsonData ["skill"] [j].Keys.Contains ("子弹路径")) {
					switch (jsonData ["skill"] [j] ["子弹路径"].ToString ()) {
					case "直线":
						useType = BulletMoveType.direct;
						break;
						
					case "超低抛":
						useType = BulletMoveType.veryShortCurve;
						break;
					case "低抛":
						useType = BulletMoveType.shortCurve;
						break;
					case "中抛":
						useType = BulletMoveType.middleCurve;
						break;
					case "高抛":
						useType = BulletMoveType.longCurve;
						break;
						
					}
					
				} 
				skillData.bulletMoveType = useType;
				BulletRotateType useRotateType = BulletRotateType.autoRotate;
				if (jsonData ["skill"] [j].Keys.Contains ("旋转模式")) {
					switch (jsonData ["skill"] [j] ["旋转模式"].ToString ()) {
					case "无":
						useRotateType = BulletRotateType.none;
						break;
					case "面向目标":
						useRotateType = BulletRotateType.faceTarget;
						break;
					case "自转":
						useRotateType = BulletRotateType.autoRotate;
						break;
					}
					
				} 
				skillData.bulletRotateType = useRotateType;
				// skill and skillPerlevel are filled in step, so index j in one matches index j in
				// the other.
				data.skill.Add (skillData);
				data.skillPerlevel.Add (skillPerLvData);
			}
			jobDataBase.Add (data);
		}


	}
	/// <summary>
	/// Reads one row's stat values from consecutive columns, with column start + k filling slot k
	/// for each HeroSpeAddDataType. Unreadable cells become 0, so every slot is overwritten.
	/// </summary>
	private void CSVLoadSpeAddData(LTCSVLoader loader,HeroSpeAddData speAddData,int start, int i)
	{
		for (int j = 0; j < System.Enum.GetValues(typeof(HeroSpeAddDataType)).Length; j++) {
			float typeData = 0;
			float.TryParse (loader.GetValueAt (start + j, i), out typeData);
			speAddData.heroSpeAddData[j] = typeData;
		}
	}
	public string GetSpeDescribeText(HeroSpeAddData speAddData)
	{
		// Separates the stats with line breaks.
		return GetSpeDescribeText (speAddData, true);
	}
	/// <summary>
	/// Builds one colored label for each nonzero stat slot, in enum order, separated by a newline
	/// or a space. Null input or an empty array returns an empty string.
	/// </summary>
	public string GetSpeDescribeText(HeroSpeAddData speAddData, bool newline)
	{
		string albumTxt = string.Empty;
		if (speAddData != null && speAddData.heroSpeAddData.Count > 0) {
			for (int i = 0; i < System.Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++) {
				if (speAddData.heroSpeAddData [i] != 0) {
					if (albumTxt != string.Empty) {
						albumTxt += newline?"\n":" ";
					}
					// When 力量 and the next four slots hold the same value, one 全属性 entry replaces
					// all five, and i += 4 plus the loop's i++ moves past them. This reads slots
					// i+1 to i+4, so 力量 must not sit in the last four slots.
					if (heroSpeDataBase[i].name == "力量") {
						bool fourSame = true;
						for (int j = 1; j < 5; j++) {
							if (speAddData.heroSpeAddData[i] != speAddData.heroSpeAddData[i+j]) {
								fourSame = false;
								break;
							}
						}
						if (fourSame) {
							albumTxt += LTLocalization.GetText("全属性");
							albumTxt += speAddData.heroSpeAddData [i]>0? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
							if (System.Math.Round (speAddData.heroSpeAddData [i], 2) >= 0) {
								albumTxt += "+";
							}
							albumTxt += System.Math.Round (speAddData.heroSpeAddData [i], 2).ToString();
							i += 4;
							continue;
						}
					}
					// The color follows the sign of the value times speValue, so for a stat whose
					// speValue is negative, an increase shows in the negative color.
					albumTxt += speAddData.heroSpeAddData [i] * Instance.heroSpeDataBase [i].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
					albumTxt += LTLocalization.GetText (heroSpeDataBase [i].name.Replace ("百分比", string.Empty));
					// Percent stats are multiplied by 100 and rounded to two places, so 0.125
					// prints +12.5%. Any value that is zero or more after rounding gets a plus
					// sign, so 0.001 in a non-percent stat prints +0.
					if (heroSpeDataBase [i].showPercent) {
						if (System.Math.Round (speAddData.heroSpeAddData [i] * 100, 2) >= 0) {
							albumTxt += "+";
						}
						albumTxt += System.Math.Round (speAddData.heroSpeAddData [i] * 100, 2) + "%";
					} else {
						if (System.Math.Round (speAddData.heroSpeAddData [i] , 2) >= 0) {
							albumTxt += "+";
						}
						albumTxt += System.Math.Round (speAddData.heroSpeAddData [i], 2);
					}
					// [-] closes the color tag opened above for this stat.
					albumTxt += "[-]";

				}
			}
		}
		return albumTxt;
	}

	/// <summary>
	/// Linear search by exact name that returns the first match, or null when none matches.
	/// </summary>
	public ReFoodData GetFoodData(string foodName)
	{
		for (int i = 0; i < reFoodData.Count; i++) {
			if (reFoodData [i].name == foodName) {
				return reFoodData [i];
			}
		}
		return null;
	}

	public JobData GetJobData(int jobID)
	{

		for (int i = 0; i < jobDataBase.Count; i++) {
			// IDs are stored as strings, so the number is compared through ToString: 7 matches "7"
			// but not "007".
			if (jobDataBase [i].id == jobID.ToString ()) {
				return jobDataBase [i];
			}
		}
		return null;
	}
	public JobData GetJobData(string jobName)
	{
		
		for (int i = 0; i < jobDataBase.Count; i++) {
			// Returns the first job with this exact name, or null. Jobs skipped in the check build
			// are never found.
			if (jobDataBase [i].name == jobName) {
				return jobDataBase [i];
			}
		}
		return null;
	}
	public LoadingText GetLoadingText(string textName)
	{
		for (int i = 0; i < LoadingTextData.Count; i++) {
			// Matches on title, not on id or littleTitle, and returns null when no entry matches.
			if (LoadingTextData [i].title == textName) {
				return LoadingTextData [i];
			}
		}
		return null;
	}
}
