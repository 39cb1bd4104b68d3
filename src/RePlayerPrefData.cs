/// <summary>
/// The prefs that live across games (settings, collections, achievements, tutorials), kept apart
/// from the save and written by ReGameDataController.SavePlayerprefData with BinaryFormatter.
/// </summary>
[System.Serializable]
public class RePlayerPrefData
{
	public PlayerPrefDictionary playerPrefData;

	public RePlayerPrefData()
	{
		playerPrefData = new PlayerPrefDictionary();
	}
}
