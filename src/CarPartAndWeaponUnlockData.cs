/*
 * Serializable unlock record keyed by a recipe string; new entries start with num at 1.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CarPartAndWeaponUnlockData
{
	public string recipe;
	public int num;
	public bool seen;
	public bool showed;

	public CarPartAndWeaponUnlockData(string setRecipe,bool setSeen,bool setShowed)
	{
		this.recipe = setRecipe;
		this.seen = setSeen;
		this.showed = setShowed;
		this.num = 1;
	}
}
