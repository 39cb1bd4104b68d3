using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// A dispatch mission: a hero is sent away for leftHours and brings back addExp and the special
/// reward. The database entries are templates that RegenerateSimpleMission clones into slots.
/// </summary>
[System.Serializable]
public class ReSimpleMissionData : System.ICloneable
{
	public string name;
	public int needUnlockBuildingID; // -1表示不需要建筑
	public int minRefreshTime; // 出现所需的最少14天周期数
	public float timeCostRate;
	public bool hideIfCheckVersion;
	public SimpleMissionSpeRewardTypeLimit speRewardType;

	public float leftHours;
	public int addExp;
	public int dipForceID; // 好感奖励的势力
	public HeroData workingHero;

	public object Clone()
	{
		using (MemoryStream memoryStream = new MemoryStream(1000))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
			binaryFormatter.Serialize(memoryStream, this);
			memoryStream.Seek(0, SeekOrigin.Begin);
			object result = binaryFormatter.Deserialize(memoryStream);

			memoryStream.Close();

			return result;
		}
	}
}
