/// <summary>
/// A line that heroes say at camp, from ReData/ReCampHeroTalkData, between minScenePassed and
/// maxScenePassed (-1: no maximum) once camp building buildingNeedUnlocked (-1: none) is
/// unlocked.
/// </summary>
[System.Serializable]
public class CampHeroTalkData
{
	public string text;
	public int minScenePassed;
	public int maxScenePassed;
	public int buildingNeedUnlocked;
}
