using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Workshop screen: the forge, whose "CraftOut" slot under armor shows the armor or decoration
/// recipe picked from the recipe list, and the enhance bench, whose enhanceTarget slot shows the
/// weapon or armor picked from the enhance list. Both slots carry the icon components of either
/// kind of item, and the one not in use is left empty. Picking the item already shown empties the
/// slot again. Forging takes the recipe's craftResource (times forgeCostRate) and makes the item at the
/// recipe's rarity, one rarity higher when it succeeds; the forge success rate is the recipe's
/// proficiency (armorExp by armorID, decorationExp by rareLv - 2, a percentage) plus forgeSuccessRate,
/// and every forge adds forgeExp to that proficiency. Enhancing takes metal for the level the item
/// would reach and raises its enhanceLv when it succeeds: the chance falls 10% a level from 100%, and
/// enhanceSuccessRateAdd adds to it.
/// </summary>
public class WorkShopUIController : MonoBehaviour
{
	public GameObject armor;
	public GameObject enhanceTarget;
	// Proficiency (0-100) that a forge adds to its recipe.
	public int forgeExp = 10;
	// Metal an enhance takes for each level the item would reach.
	public int enhanceMetalCost = 5;

	private static WorkShopUIController _instance;
	public static WorkShopUIController Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	public void ShowArmorRecipe(ReArmorData armorData)
	{
		Transform craftOut = armor.transform.Find("CraftOut");
		craftOut.GetComponent<ArmorIcon>().armorData = craftOut.GetComponent<ArmorIcon>().armorData == armorData ? null : armorData;
		craftOut.GetComponent<DecorationIcon>().decorationData = null;
		NGUITools.PlaySound(Resources.Load("Sound/IronArmor") as AudioClip, 0.5f);
	}

	public void ShowDecorationRecipe(ReDecorationData decorationData)
	{
		Transform craftOut = armor.transform.Find("CraftOut");
		craftOut.GetComponent<DecorationIcon>().decorationData = craftOut.GetComponent<DecorationIcon>().decorationData == decorationData ? null : decorationData;
		craftOut.GetComponent<ArmorIcon>().armorData = null;
		NGUITools.PlaySound(Resources.Load("Sound/IronArmor") as AudioClip, 0.5f);
	}

	public void EnhanceIconClicked(ReWeaponData weaponData)
	{
		enhanceTarget.GetComponent<WeaponIcon>().weaponData = enhanceTarget.GetComponent<WeaponIcon>().weaponData == weaponData ? null : weaponData;
		enhanceTarget.GetComponent<ArmorIcon>().armorData = null;
		NGUITools.PlaySound(Resources.Load("Sound/IronArmor") as AudioClip, 0.5f);
	}

	public void EnhanceIconClicked(ReArmorData armorData)
	{
		enhanceTarget.GetComponent<ArmorIcon>().armorData = enhanceTarget.GetComponent<ArmorIcon>().armorData == armorData ? null : armorData;
		enhanceTarget.GetComponent<WeaponIcon>().weaponData = null;
		NGUITools.PlaySound(Resources.Load("Sound/IronArmor") as AudioClip, 0.5f);
	}

	public void CraftButtonClicked()
	{
		Transform craftOut = armor.transform.Find("CraftOut");
		ReArmorData armorData = craftOut.GetComponent<ArmorIcon>().armorData;
		ReDecorationData decorationData = craftOut.GetComponent<DecorationIcon>().decorationData;
		if (armorData == null && decorationData == null)
		{
			return;
		}
		List<GetResource> cost = GetForgeCost(armorData != null ? armorData.craftResource : decorationData.craftResource);
		if (!RePlayer.Instance.HaveItem(cost))
		{
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			return;
		}
		RePlayer.Instance.CostItem(cost);
		int exp = armorData != null ? RePlayer.Instance.PlayerData.armorExp[armorData.armorID] : RePlayer.Instance.PlayerData.decorationExp[decorationData.rareLv - 2];
		int rareAdd = Random.value < exp / 100f + RePlayer.Instance.PlayerData.forgeSuccessRate ? 1 : 0;
		if (armorData != null)
		{
			RePlayer.Instance.GetArmor(ReGameController.Instance.ArmorSpeGenerator(armorData.rareLv + rareAdd, armorData, true));
			RePlayer.Instance.PlayerData.armorExp[armorData.armorID] = Mathf.Min(100, exp + forgeExp);
		}
		else
		{
			ReDecorationData decoration = ReGameController.Instance.DecorationGenerator(decorationData.rareLv + rareAdd, true);
			decoration.decorationType = decorationData.decorationType;
			decoration.name = decorationData.name;
			RePlayer.Instance.GetDecoration(decoration);
			RePlayer.Instance.PlayerData.decorationExp[decorationData.rareLv - 2] = Mathf.Min(100, exp + forgeExp);
		}
		NGUITools.PlaySound(Resources.Load(rareAdd > 0 ? "Sound/BigSuccess" : "Sound/MachineBig") as AudioClip);
	}

	/// <summary>
	/// The recipe's resources times forgeCostRate, rounded; a new list.
	/// </summary>
	private List<GetResource> GetForgeCost(List<GetResource> craftResource)
	{
		List<GetResource> cost = new List<GetResource>();
		for (int i = 0; i < craftResource.Count; i++)
		{
			cost.Add(new GetResource(craftResource[i].sourceID, Mathf.RoundToInt(craftResource[i].num * RePlayer.Instance.PlayerData.forgeCostRate)));
		}
		return cost;
	}

	public void EnhanceButtonClicked()
	{
		ReWeaponData weaponData = enhanceTarget.GetComponent<WeaponIcon>().weaponData;
		ReArmorData armorData = enhanceTarget.GetComponent<ArmorIcon>().armorData;
		if (weaponData == null && armorData == null)
		{
			return;
		}
		int enhanceLv = weaponData != null ? weaponData.enhanceLv : armorData.enhanceLv;
		GetResource cost = new GetResource(12, enhanceMetalCost * (enhanceLv + 1));
		if (!RePlayer.Instance.HaveItem(cost))
		{
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			return;
		}
		RePlayer.Instance.CostItem(cost);
		if (Random.value >= 1f - 0.1f * enhanceLv + RePlayer.Instance.PlayerData.enhanceSuccessRateAdd)
		{
			NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
			return;
		}
		if (weaponData != null)
		{
			weaponData.enhanceLv++;
			weaponData.GenerateDam();
		}
		else
		{
			armorData.enhanceLv++;
			armorData.GenerateDef();
		}
		NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
	}
}
