/// <summary>
/// A mission in the mission log: main and branch missions come from MissionController's lists,
/// diplomacy missions are made by RegenerateDiplomacyMissionAndRequire. Saved with WorldData.
/// </summary>
[System.Serializable]
public class ReMissionData
{
	public string name; // 任务名(本地化键)
	public string describe;
	public string endDescribe; // 完成时的描述
	public MissionSourceType missionSourceType;
	public MissionType missionType;
	public int sourceForcceID; // 外交任务所属势力
	public bool importantBranchMission;
	public bool needUnlockAllBuilding;

	public LocalPoint targetPoint;
	public float distance;
	public string missionPrefabName;
	public bool missionPrefabCreated;

	public int hardLv;
	public float treasureLv;
	public RewardTypeLimit rewardType;
	public float legacyPointReward;

	// 特殊计数任务
	public float speNumCount;
	public float speNumNeed;

	// 计时任务
	public bool showHourCount;
	public float StartHour; // 开始时的总小时数 (day * 24 + hour)

	public bool missionSeen;
	public bool finished;

	public ReMissionData()
	{
		// An unnamed mission counts as none (MissionIcon, RegenerateDiplomacyMissionAndRequire).
		name = string.Empty;
	}

	/// <summary>
	/// The localized name; a timed mission adds the hours spent since StartHour.
	/// </summary>
	public string GetTitle()
	{
		string title = LTLocalization.GetText(name);
		if (showHourCount)
		{
			float hourCount = ReGameController.Instance.worldData.day * 24 + ReGameController.Instance.worldData.hour - StartHour;
			title += " (" + LTLocalization.GetText("任务耗时") + " " + hourCount.ToString("f0") + LTLocalization.GetText("小时") + ")";
		}
		return title;
	}
}
