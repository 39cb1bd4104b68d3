/*
 * Data holders for building indoor scenes. A scene gives room-count choices and candidate room IDs
 * for its first, middle and last rooms, plus per-room overrides for events, furniture and
 * hostages. Room entries give furniture pools, required furniture, door IDs and encounter rates.
 * Furniture entries give drop, lock, spawn and display settings and optional skins. None of these
 * types has methods; they only carry values, and each is marked System.Serializable so Unity can
 * serialize its public fields.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class IndoorSceneData{
	public string indoorSceneName;
	public int indoorBgmID;
	public string enterCallFuc;
	public float forceColor; // 环境光亮度，会影响路灯的亮度变化和黑暗的程度
	public string [] roomRandomBackName;	//背景可能的图片名称
	public string lightCoverName;	//遮罩可能的图片名称
	public int[] roomNumRange; //场景中房间的数量，从数组中随机取出一个数字。
	public List<int> firstRandomRoomID;	//第一个房间可能房间ID
	public List<int> middleRandomRoomID;	//	中间的房间可能的房间ID
	public List<int> lastRandomRoomID;	//	最后一个房间可能的房间ID
	public List<RoomSpeEvent> roomSpeEvent; //指定房间生成一个特殊事件的房间ID，不指定会从指定fuc随机生成
	public List<RoomSpeFurniture> roomSpeFurniture;	//指定房间生成特殊家具
	public List<RoomSpeHostage> roomSpeHostage;
	public string bossEventName;	//专属boss事件ID
	public int bossRoomID;	//专属boss事件房间生成ID
	/// <summary>
	/// A direct object reference rather than an ID, so it is assigned as an asset or scene object
	/// in the inspector.
	/// </summary>
	public GameObject speNPC;
}

[System.Serializable]
public class RoomSpeEvent{
	public GameObject speEvent;
	public int RoomID;
}

[System.Serializable]
public class RoomSpeFurniture{
	public int FurnitureID; 	//特殊家具ID
	public int RoomID;	//生成家具的房间ID
}

[System.Serializable]
public class RoomSpeHostage{
	public int RoomID;
	public int HostageCount;
}

[System.Serializable]
public class RoomData{
	public string roomName;
	public int roomMaxNum;		//可以随机生成的最大家具数量
	public int[] randomFurnitureNum;	//家具数量的随机值在这个范围
	public List<int> randomFurnitureID;	//随机家具可能的家具ID存储在这个列表
	public float EnemyRate;		//该房间遇敌概率
	public float NPCRate;		//该房间出现NPC的概率
	public float HostageRate;	//该房间有人质的概率
	public List<int> furnitureMustHave;	// 该房间每次都会出现的家具
	public List<int> AvailableDoorID;	// 该房间可以出现的门ID
	public GameObject speEventPrefab;	// 该房间的特殊事件
}


/// <summary>
/// A horizontal strip given by an X range from minXPos to maxXPos at the single height yPos.
/// </summary>
[System.Serializable]
public class RandomPosBox{
	public float minXPos;
	public float maxXPos;
	public float yPos;
}

/// <summary>
/// Skin override for a furniture entry, keyed by indoorName and skinName; clickGetItemType and
/// clickValueRateChange have the same names and types as the FurnitureData fields they sit beside.
/// </summary>
[System.Serializable]
public class SpeFurnitureSkin {
	public string indoorName;
	public string skinName;
	// 点击获得资源的类型的修改
	public RewardTypeLimit[] clickGetItemType;
	public float clickValueRateChange;
}

[System.Serializable]
public class FurnitureData{
	public string furnitureName;
	public int randomSpriteNum;
	public string[] furnitureDescribe;
	public float[] randomYPos;
	/// <summary>
	/// The only field in these types with an initializer, so a newly created FurnitureData starts
	/// with a lock strength of 1 rather than 0.
	/// </summary>
	public float lockHard = 1f;						//以多少点击摧毁家具的强度来解锁
	public int depth;
	public EventChoice[] eventChoices;
	public string meetSound;
	public float randomAboveItemRate;				// 上方随机生成物品的概率
	public int randomAboveItemNum;					// 上方随机生成物品的家具的最大随机数量
	public float randomAboveFurnitureRate;		// 上方随机生成家具的概率	
	public List<RandomPosBox> randomPosBoxes;	// 能够随机到的随机生成物品的区域
	public float hideClickGetItemRate;				// 隐藏资源的概率
	public RewardTypeLimit[] clickGetItemType;		// 可能的资源类型，随机获取
	public bool clickGetItemObeyRoomLimit;			// 点击物品掉落资源是否遵循房间极限。
	public float clickValueRateChange;				// 特定家具点击产生的资源和正常资源生成值的比例（元素会随机取一个进行乘）
	public AudioClip clickSound;					// 点击声音
	public List<string> clickPlayerSpeak;			// 点击说话
	public float lockRate;							// 锁的概率
	public bool canScale;							// 贴图是否能被缩放
	public bool noFlip;								// 家具贴图是否取消随机翻转
	public bool forceStop;							// 家具是否能让我们的人物停止
	public bool haveLightGlow;						// 家具是否有灯光晕
	public bool scaryFurniture;						// 是否是恐怖家具
	public bool GodRelated;							// 是否进度神相关的按钮
	public bool GenerateBook;						// 是否有几率生成一本书玩法
	public bool GenerateExperiment;					// 是否有几率生成一个实验玩法
	public bool GenerateConsoleDesk;				// 是否有几率生成一个控制台玩法
	public bool GenerateMachineTool;				// 是否有几率生成一个仪器玩法工具
	public List<SpeFurnitureSkin> speFurnitureSkin;	// 特殊的家具皮肤
}
