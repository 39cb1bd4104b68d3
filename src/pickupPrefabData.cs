/*
 * Serializable pickup definition covering sprites, value and item limits, click behaviour and a
 * six-entry per-world mask, with a cloning method.
 */
using UnityEngine;

[System.Serializable]
public class PickupPrefabData : System.ICloneable {
    public string spriteName;
    public string[] frameNames;
    public int randomNum;
    public float valueRate;
    public int equipRareLv;
    public RewardTypeLimit[] randomItemLimit;
    public RewardTypeLimit itemLimit;
    public GetResource forceResource;
    public string[] pickUpSpeak;
    public string clickSoundName;
    public float changeResistStrength;

    public int clickTime;
    public float clickExplodeDamage;

    public bool[] worldLimit = new bool[6];
    public bool hideIfCheckVersion = false;

    public PickupPrefabData()
    {

    }
    /// <summary>
    /// Builds a new instance by round-tripping this one through JsonUtility, so the string and bool
    /// arrays in the copy are new arrays, not shared with the source.
    /// </summary>
    public object Clone()
    {
        return JsonUtility.FromJson<PickupPrefabData>(JsonUtility.ToJson(this));
    }
}
