/// <summary>
/// The player's standing with one force: favour level and exp, the current mission and the
/// current resource request. id indexes diplomacyForceDataBase. Saved with WorldData.
/// </summary>
[System.Serializable]
public class DiplomacyData
{
	public int id;
	public int favorLv;
	public float favorExp;
	public bool unlocked; // 已解锁通讯
	public bool introduced; // 已展示解锁面板
	public bool seen; // 外交页签已看过

	public ReMissionData nowMission;
	public GetResource nowAskResource; // 势力索要的资源
	public GetResource exchangeResource; // 交换给玩家的资源
}
