using System.Collections.Generic;

/// <summary>
/// One camp building; the upgrade cost is updateResource times the next level.
/// </summary>
[System.Serializable]
public class CampBuildingData
{
	public string name;
	public string upgradeDescribe;
	public List<GetResource> updateResource;
}
