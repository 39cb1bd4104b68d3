/// <summary>
/// One government army type: how many start on the map and how far from the start, and what the
/// point it holds suffers.
/// </summary>
[System.Serializable]
public class GovArmyDataBase
{
	public string name;
	public int startNum;
	public float generateMinDistance; // 离起点的最小距离(最大距离的比例)
	public int changeGovDanger; // 所在地点的危险度变化
	public int changeGovTreasure; // 所在地点的财富变化
	public bool lockLocalPoint; // 封锁所在地点
	public int changeEnemyNum; // 所在地点的额外敌人

	/// <summary>
	/// The localized name and one line for each effect on the point it holds.
	/// </summary>
	public string GetArmyDescribe()
	{
		string describe = LTLocalization.GetText(name);
		if (changeGovDanger != 0)
		{
			describe += "\n" + LTLocalization.GetText("地区危险") + (changeGovDanger > 0 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + changeGovDanger.ToString("+0;-0;0") + "[-]";
		}
		if (changeGovTreasure != 0)
		{
			describe += "\n" + LTLocalization.GetText("地区财富") + (changeGovTreasure > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + changeGovTreasure.ToString("+0;-0;0") + "[-]";
		}
		if (changeEnemyNum != 0)
		{
			describe += "\n" + LTLocalization.GetText("敌人数量") + (changeEnemyNum > 0 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + changeEnemyNum.ToString("+0;-0;0") + "[-]";
		}
		if (lockLocalPoint)
		{
			describe += "\n" + GlobalData.LabelNegativeColor + LTLocalization.GetText("区域被封锁") + "[-]";
		}
		return describe;
	}
}
