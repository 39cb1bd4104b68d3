/// <summary>
/// A government army on the map: its type in govArmyDataBase, the point it holds and the point it
/// moves to next (null while it stays).
/// </summary>
[System.Serializable]
public class GovArmyData
{
	public int GovArmyTypeId;
	public LocalPoint nowPoint;
	public LocalPoint targetPoint;
}
