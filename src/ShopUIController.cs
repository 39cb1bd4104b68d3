/*
 * Builds and fills the shop's four item grids for weapons, armor, decorations and medicine from
 * ReGameController's world data stock lists, and handles buy clicks. Awake reads the four lists
 * and creates six shop-mode icons per grid. RefreshShopItem runs on every enable and after
 * BuildingUpgraded. It asks ReGameController to refresh the slot grid beside each item grid, then
 * gives list entries to icons by position. The Buy methods map a clicked button back to a list
 * entry through its parent's name, so icon order and list order must stay aligned.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUIController : MonoBehaviour
{
	/// <summary>
	/// Stock lists read once in Awake from world data and indexed by icon position.
	/// </summary>
	private List<ReWeaponData> weaponShopItem;

	private List<ReArmorData> armorShopItem;

	private List<ReDecorationData> decorationShopItem;

	private List<ReMedicineData> medShopItem;

	public GameObject weaponShopGrid;

	public GameObject armorShopGrid;

	public GameObject decorationShopGrid;

	public GameObject medShopGrid;

	private static ShopUIController _instance;

	public static ShopUIController Instance => _instance;

	private void Awake()
	{
		_instance = this;
		weaponShopItem = ReGameController.Instance.worldData.weaponShopItem;
		armorShopItem = ReGameController.Instance.worldData.armorShopItem;
		decorationShopItem = ReGameController.Instance.worldData.decorationShopItem;
		medShopItem = ReGameController.Instance.worldData.medShopItem;
		// RefreshShopItem reaches children 0 to 5 through GetChild, so each grid needs at least
		// these six icons.
		for (int i = 0; i < 6; i++)
		{
			GameObject gameObject = NGUITools.AddChild(weaponShopGrid, RePrefabController.Instance.weaponIconPrefab);
			gameObject.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.shop;
			gameObject = NGUITools.AddChild(armorShopGrid, RePrefabController.Instance.armorIconPrefab);
			gameObject.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.shop;
			gameObject = NGUITools.AddChild(decorationShopGrid, RePrefabController.Instance.decorationIconPrefab);
			gameObject.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.shop;
			gameObject = NGUITools.AddChild(medShopGrid, RePrefabController.Instance.medIconPrefab);
			gameObject.GetComponent<MedIcon>().medIconType = MedIconType.shop;
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Refreshing on enable shows the current stock every time the shop opens.
	/// </summary>
	private void OnEnable()
	{
		RefreshShopItem();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Regenerates stock in ReGameController, then redraws through the list references read in
	/// Awake.
	/// </summary>
	private void BuildingUpgraded()
	{
		ReGameController.Instance.RegenerateShopitem();
		RefreshShopItem();
	}

	public void RefreshShopItem()
	{
		for (int i = 0; i < 6; i++)
		{
			// The slot grid is the sibling named SlotGrid under each item grid's parent.
			ReGameController.Instance.RefreshShopSlot(weaponShopGrid.transform.parent.Find("SlotGrid"), ShopType.WeaponType, 4);
			ReGameController.Instance.RefreshShopSlot(armorShopGrid.transform.parent.Find("SlotGrid"), ShopType.ArmorType, 4);
			ReGameController.Instance.RefreshShopSlot(decorationShopGrid.transform.parent.Find("SlotGrid"), ShopType.DecorationType, 4);
			ReGameController.Instance.RefreshShopSlot(medShopGrid.transform.parent.Find("SlotGrid"), ShopType.MedType, 4);
		}
		for (int j = 0; j < 6; j++)
		{
			// Icons past the list's end get null data. With 4 weapons, icons 4 and 5 are cleared
			// so items from an earlier stock don't linger.
			if (j < weaponShopItem.Count)
			{
				weaponShopGrid.transform.GetChild(j).GetComponent<WeaponIcon>().weaponData = weaponShopItem[j];
			}
			else
			{
				weaponShopGrid.transform.GetChild(j).GetComponent<WeaponIcon>().weaponData = null;
			}
			if (j < armorShopItem.Count)
			{
				armorShopGrid.transform.GetChild(j).GetComponent<ArmorIcon>().armorData = armorShopItem[j];
			}
			else
			{
				armorShopGrid.transform.GetChild(j).GetComponent<ArmorIcon>().armorData = null;
			}
			if (j < decorationShopItem.Count)
			{
				decorationShopGrid.transform.GetChild(j).GetComponent<DecorationIcon>().decorationData = decorationShopItem[j];
			}
			else
			{
				decorationShopGrid.transform.GetChild(j).GetComponent<DecorationIcon>().decorationData = null;
			}
			if (j < medShopItem.Count)
			{
				medShopGrid.transform.GetChild(j).GetComponent<MedIcon>().medData = medShopItem[j];
			}
			else
			{
				medShopGrid.transform.GetChild(j).GetComponent<MedIcon>().medData = null;
			}
		}
		// The grids are laid out again after their icons' data changes.
		weaponShopGrid.GetComponent<UIGrid>().repositionNow = true;
		armorShopGrid.GetComponent<UIGrid>().repositionNow = true;
		decorationShopGrid.GetComponent<UIGrid>().repositionNow = true;
		medShopGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void BuyMed(GameObject buttonClicked)
	{
		// While the player holds branch mission 13, its speNumCount grows by the item's final
		// value, counted before the purchase is passed to RePlayer.
		if (ReGameController.Instance.HaveMission(MissionController.Instance.branchMissions[13].name))
		{
			ReGameController.Instance.GetMission(MissionController.Instance.branchMissions[13].name).speNumCount += medShopItem[int.Parse(buttonClicked.transform.parent.name)].GetFinalValue();
		}
		// The button's parent name must parse as an integer index into medShopItem; a parent named
		// "2" buys medShopItem[2], and a non-numeric name makes int.Parse throw a FormatException.
		RePlayer.Instance.BuyItem(medShopItem[int.Parse(buttonClicked.transform.parent.name)]);
	}

	public void BuyWeapon(GameObject buttonClicked)
	{
		// Same mission counting and parent-name index rule as BuyMed, applied to the weapon list.
		if (ReGameController.Instance.HaveMission(MissionController.Instance.branchMissions[13].name))
		{
			ReGameController.Instance.GetMission(MissionController.Instance.branchMissions[13].name).speNumCount += weaponShopItem[int.Parse(buttonClicked.transform.parent.name)].GetFinalValue();
		}
		RePlayer.Instance.BuyItem(weaponShopItem[int.Parse(buttonClicked.transform.parent.name)]);
	}

	public void BuyArmor(GameObject buttonClicked)
	{
		// Same mission counting and parent-name index rule as BuyMed, applied to the armor list.
		if (ReGameController.Instance.HaveMission(MissionController.Instance.branchMissions[13].name))
		{
			ReGameController.Instance.GetMission(MissionController.Instance.branchMissions[13].name).speNumCount += armorShopItem[int.Parse(buttonClicked.transform.parent.name)].GetFinalValue();
		}
		RePlayer.Instance.BuyItem(armorShopItem[int.Parse(buttonClicked.transform.parent.name)]);
	}

	public void BuyDecoration(GameObject buttonClicked)
	{
		// Same mission counting and parent-name index rule as BuyMed, applied to the decoration
		// list.
		if (ReGameController.Instance.HaveMission(MissionController.Instance.branchMissions[13].name))
		{
			ReGameController.Instance.GetMission(MissionController.Instance.branchMissions[13].name).speNumCount += decorationShopItem[int.Parse(buttonClicked.transform.parent.name)].GetFinalValue();
		}
		RePlayer.Instance.BuyItem(decorationShopItem[int.Parse(buttonClicked.transform.parent.name)]);
	}
}
