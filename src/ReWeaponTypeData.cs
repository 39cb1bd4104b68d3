/// <summary>
/// One weapon type: the formation slots a wielder suits (suitPos) and the enemy slots it can hit
/// (atkPos), one flag per slot.
/// </summary>
[System.Serializable]
public class ReWeaponTypeData
{
	public string typeName;
	public bool[] suitPos = new bool[4];
	public bool[] atkPos = new bool[4];
}
