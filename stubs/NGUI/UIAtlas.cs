// Stand-in for NGUI's UIAtlas and UISpriteData: a set of named sprites with their sizes. The game's
// art is absent, so an atlas holds only the sprites that are put in it.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	/// <summary>
	/// The sprite of that name, or null.
	/// </summary>
	public UISpriteData GetSprite (string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData sp in spriteList)
			if (sp != null && sp.name == name) return sp;
		return null;
	}
}

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width = 0;
	public int height = 0;
}
