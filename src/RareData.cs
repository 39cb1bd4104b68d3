using UnityEngine;

/// <summary>
/// One rarity level: its colour and name, and the bonus points and bonus count that generated
/// items of this rarity get.
/// </summary>
[System.Serializable]
public class RareData
{
	public string rareName;
	public Color rareColor;
	public int pointMin; // 特效点数范围(含)
	public int pointMax;
	public int maxSpeNum; // 最多特效个数
}
