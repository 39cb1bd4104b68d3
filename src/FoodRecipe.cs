/*
 * Serializable record pairing a recipe name with an exp value and display flags.
 */
using System;

[System.Serializable]
public class FoodRecipe
{
	public string name;
	public float exp;
	public bool needSpeShow;
	public bool seen;
}
