using UnityEngine;

/// <summary>
/// Workshop screen: the forge, whose "CraftOut" slot under armor shows the armor or decoration
/// recipe picked from the recipe list, and the enhance bench, whose enhanceTarget slot shows the
/// weapon or armor picked from the enhance list. Both slots carry the icon components of either
/// kind of item, and the one not in use is left empty. Picking the item already shown empties the
/// slot again.
/// </summary>
public class WorkShopUIController : MonoBehaviour
{
	public GameObject armor;
	public GameObject enhanceTarget;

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
}
