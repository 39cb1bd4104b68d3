/// <summary>
/// One achievement from ReData/ReAchievementData; the progress is kept in the player prefs as
/// "AchData" + index, read as dataType, and the achievement is reached at goal.
/// </summary>
[System.Serializable]
public class AchievementData
{
	public string achName;
	public string achDescribe; // #num# 会被替换为goal
	public AchDataType dataType;
	public float goal;
}
