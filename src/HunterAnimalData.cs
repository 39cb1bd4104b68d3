/*
 * Serializable plain record holding an animal entry's text, difficulty levels, bait cost and
 * rates.
 */
using System;

[Serializable]
public class HunterAnimalData
{
	public string animalName;

	public string animalDescribe;

	public EventChoiceHardLevel[] hardLv;

	public int baitSupplyCost;

	public float hurtRate;

	public float supplyRate;
}
