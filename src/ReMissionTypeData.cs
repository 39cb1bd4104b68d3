/// <summary>
/// One diplomacy mission type; reMissionTypeData is indexed by MissionType, so the lists must
/// keep the same order.
/// </summary>
[System.Serializable]
public class ReMissionTypeData
{
	public string missionTypeName;
	public string missionTypeDescribe; // 任务目标
	public string missionDescribe;
	public int hardLvAdd; // 加在势力好感等级上的难度
	public float missionTypeFavorExp; // 完成时的基础好感
	public EventPrefabData missionEventPrefab; // 目标地点生成的事件, 没有prefab则不生成
}
