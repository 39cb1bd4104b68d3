using System.Collections.Generic;

/// <summary>
/// One force of the diplomacy screen: what it gives and asks for, its weekly support per favour
/// level and the team bonus at favour level 5.
/// </summary>
[System.Serializable]
public class DiplomacyForceData
{
	public string name;
	public List<RewardTypeLimit> giveResource; // 任务奖励与交换的资源类型
	public List<RewardTypeLimit> preferResource; // 索要的资源类型
	public float wealthRate;
	public GetResource supportEveryWeek; // 每级好感的每日支援
	public HeroSpeAddData finalSpeAdd; // 好感5级的全队加成
	public List<string> talkText; // 按好感等级的对话
	public int unlockForceCollectionID;
}
