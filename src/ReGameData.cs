/// <summary>
/// The save file: ReGameDataController writes it with BinaryFormatter, so everything reachable
/// from here must be serializable.
/// </summary>
[System.Serializable]
public class ReGameData
{
	public string key; // 设备ID
	public ForceData PlayerData;
	public WorldData WorldData;
}
