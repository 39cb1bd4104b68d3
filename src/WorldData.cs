using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

[Serializable]
public class WorldData : ICloneable {
	public bool testVersion;
	public int gameDifficulty;

	public bool hardMode;

	public float LegacyPoint;


	public int day;
	public float hour;
	/// <summary>
	/// Starts at 1 rather than the float default of 0.
	/// </summary>
	public float nextTravelCostOil = 1f;
	public float lastNewsHour;
	public float lastMiddleRoadEventHour;
	public int minDangerLv;
	public float resistStrength;
	public Dictionary<string, int> newsEventHappenTime;


	public List<LocalPoint> localPoints;
	public float maxRoadLength;
	public int playerPointID;
	public LocalPoint playerPoint;
	public LocalPoint lastPoint;

	public bool govArmyCanMove;
	public List<GovArmyData> govArmyData;
	public int lastPassedTreasureLv;

	public WorldData() {
		// Only this dictionary is created here; every list and reference field below stays null
		// until assigned elsewhere.
		newsEventHappenTime = new Dictionary<string, int>();
	}

	public object Clone() {
		// 1000 is only the starting capacity; the stream grows as the serialized data needs it.
		MemoryStream ms = new MemoryStream (1000);
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter (null, 
			new System.Runtime.Serialization.StreamingContext (StreamingContextStates.Clone));
		// Every object reachable from this one must be marked Serializable, or this call throws.
		// Objects referenced twice in the graph, such as one LocalPoint held in both playerPoint
		// and localPoints, come back as a single shared copy.
		formatter.Serialize (ms, this);
		// Serialize leaves the position at the end of the stream, so it must be rewound before
		// Deserialize can read from the start.
		ms.Seek (0, System.IO.SeekOrigin.Begin);
		object copy = formatter.Deserialize (ms);
		ms.Close ();
		return copy;
	}

	public List<ReMissionData> Missions;
	public int maxSimpleMissionCount;
	public List<ReSimpleMissionData> SimpleMissions;
	public List<DiplomacyData> diplomacyForceData;

	public List<int> campBuildingLv;
	public List<float> campBuildingUpgradeLeftTime;
	public List<bool> campBuildingNew;
	public BuildingSkillData carSkillData;
	public BuildingSkillData planeSkillData;

	public List<ReWeaponData> weaponShopItem;
	public List<ReArmorData> armorShopItem;
	public List<ReDecorationData> decorationShopItem;
	public List<ReMedicineData> medShopItem;
	public List<HeroData> heroShopItem;

	public List<int> plotHappened;
	public List<int> plotNeedHappen;

	public List<NewsPaperEventTimeLine> newspaperEventTimeLine;
	public int freeGambleTime;
	public int GambleTicket;
	public List<int> randomSpeEventHappened;
	public List<int> BranchMissionHappened;
	public List<int> GodSacrificePoint;

	public bool haveBarHalfDiscount;
	public int carFightCount;
	public List<int> LastPointEventHappenedId;
	public List<int> NowPointEventHappenId;
	public bool finalCarFightHappened;
	public List<string> spePeopleSaved;
	public bool recoverButtonClicked;
}


[Serializable]
public class JobIdList {
	public List<int> idList;
	/// <summary>
	/// The constructor makes idList an empty list, so it is never null after construction.
	/// </summary>
	public JobIdList() {
		idList = new List<int> ();
	}
}

[Serializable]
public class EnemyArmyData {
	public string name;
	public List<JobIdList> jobIDList;
	public bool noRandomGenerate;
	public int forceDangerLv;
	public EnemyArmyData() {
		// Starts empty rather than null.
		jobIDList = new List<JobIdList> ();
	}
}

[Serializable]
public class Tip {
	public float needGameTime;
	public string text;
}

[Serializable]
public class GodData {
	public string godName;
	public string godDescribe;
	public GetResource sacCostResource;
}

[Serializable]
public class BuildingSkillData {
	public float leftTime;
	public float cd;
	public List<int> partLv;
	public BuildingSkillData() {
		// Starts with four entries, each 0.
		partLv = new List<int> (){ 0, 0, 0, 0};
	}
}


[Serializable]
public class AncientTreasureData {
	public string name;
	public float value;
}
