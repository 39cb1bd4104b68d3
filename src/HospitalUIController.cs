/*
 * Drives the hospital panel, which has a medicine crafting area and a row of cure beds. Recipes
 * come from reMedicineData and appear once campBuildingLv[2] unlocks their level. Picking a recipe
 * fills the output and three ingredient slots, and crafting trades the ingredients for one
 * medicine whose item id is 50 plus its index. For the beds, clicking a hero icon parks the hero
 * in medCureHeroTemp as a pending choice. A bed's button then either pays the cure cost to move
 * that hero into PlayerData.medCureHero or abandons a running cure.
 */
using UnityEngine;
using System.Collections.Generic;

public class HospitalUIController : MonoBehaviour
{
	public GameObject med;
	public GameObject medRecipeGrid;

	public GameObject medHeroTab;
	public GameObject medHeroGrid;

	/// <summary>
	/// Pending cure choices, one slot per bed index. Entries are nulled rather than removed so
	/// indexes stay aligned with medCureBed and PlayerData.medCureHero.
	/// </summary>
	public List<HeroData> medCureHeroTemp;
	/// <summary>
	/// Bed objects named by their index; CureButtonClicked parses that name from a button's parent.
	/// </summary>
	public List<GameObject> medCureBed;

	private static HospitalUIController _instance;

	public static HospitalUIController Instance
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

	void OnEnable()
	{
		// Each opening starts with no recipe selected and with current medicine counts and heroes.
		ClearMedRecipe();
		RefreshMedRecipeList();
		RefreshMedHero();
	}

	void OnDisable()
	{
		// Pending choices are dropped when the panel closes; cures already started stay in
		// PlayerData.
		for (int i = 0; i < medCureHeroTemp.Count; i++)
		{
			medCureHeroTemp[i] = null;
		}
	}

	void Start()
	{
		RefreshMedRecipeList();
	}

	void Update()
	{
		// Building level 1 or higher unlocks the hero tab. The bed buttons are then refreshed
		// every frame, so affordability and cure times stay current.
		if (ReGameController.Instance.worldData.campBuildingLv[2] >= 1)
		{
			medHeroTab.GetComponent<UIToggle>().enabled = true;
			medHeroTab.transform.Find("Lock").GetComponent<UISprite>().alpha = 0;
			RefreshMedCureHeroButton();

			TutorialController.Instance.MainTutorialStart(31);
		}
		else
		{
			medHeroTab.GetComponent<UIToggle>().enabled = false;
			medHeroTab.transform.Find("Lock").GetComponent<UISprite>().alpha = 1;
		}
	}

	public void BuildingUpgraded()
	{
		RefreshMedRecipeList();
		RefreshMedHero();
	}

	public void CraftButtonClicked()
	{
		// Requires a selected recipe with a non-empty name. The item id is 50 plus the recipe's
		// index in reMedicineData; for example, index 2 yields item 52. This matches
		// FindAndShowRecipe and the ingredient lookups, which subtract 50.
		if (med.transform.Find("CraftOut").GetComponent<MedIcon>().medData != null && med.transform.Find("CraftOut").GetComponent<MedIcon>().medData.name != string.Empty)
		{
			RePlayer.Instance.GetItem(new GetResource(50 + ReGameDataController.Instance.reMedicineData.IndexOf(med.transform.Find("CraftOut").GetComponent<MedIcon>().medData), 1), med.transform.Find("CraftOut").transform.position);
			RePlayer.Instance.CostItem(med.transform.Find("CraftOut").GetComponent<MedIcon>().medData.craftResource);
			NGUITools.PlaySound(Resources.Load("Sound/Experiment") as AudioClip, 0.5f);

			// Spending changes the stock, so the list counts, ingredient colors and button state
			// are recomputed.
			RefreshMedRecipeList();
			RefreshCraftRecipe();
		}
	}

	/// <summary>
	/// CraftItemInteract's message: shows the recipe of a craft item id (50 plus the medicine's
	/// index).
	/// </summary>
	public void FindAndShowRecipe(int craftItemID)
	{
		ShowMedRecipe(ReGameDataController.Instance.reMedicineData[craftItemID - 50]);
	}

	/// <summary>
	/// CraftItemUI's message: shows the recipe at this index of reMedicineData; -1 clears it.
	/// </summary>
	public void SetShowRecipeID(int recipeID)
	{
		if (recipeID == -1)
		{
			ClearMedRecipe();
			return;
		}
		ShowMedRecipe(ReGameDataController.Instance.reMedicineData[recipeID]);
	}

	private void ClearMedRecipe()
	{
		med.transform.Find("CraftOut").GetComponent<MedIcon>().medData = null;
		// Three ingredient slots, children named "0" to "2".
		for (int i = 0; i < 3; i++)
		{
			med.transform.Find(i.ToString()).GetComponent<MedIcon>().medData = null;
		}
		med.transform.Find("CraftButton").GetComponent<UIButton>().isEnabled = false;
	}

	private void RefreshCraftRecipe()
	{
		ReMedicineData craftMedData = med.transform.Find("CraftOut").GetComponent<MedIcon>().medData;
		// Crafting needs at least one ingredient and all of them in stock. This method expects
		// CraftOut to already hold a recipe.
		if (craftMedData.craftResource.Count > 0 && RePlayer.Instance.HaveItem(craftMedData.craftResource))
		{
			med.transform.Find("CraftButton").GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			med.transform.Find("CraftButton").GetComponent<UIButton>().isEnabled = false;
		}

		for (int i = 0; i < 3; i++)
		{
			// Colors counts only for filled slots: black when the player has that ingredient
			// amount and red when not.
			if (i < craftMedData.craftResource.Count)
			{
				if (RePlayer.Instance.HaveItem(craftMedData.craftResource[i]))
				{
					med.transform.Find(i.ToString()).Find("Num").GetComponent<UILabel>().color = Color.black;
				}
				else
				{
					med.transform.Find(i.ToString()).Find("Num").GetComponent<UILabel>().color = Color.red;
				}
			}
		}
	}

	public void ShowMedRecipe(ReMedicineData medData)
	{
		// Choosing a different recipe shows it; choosing the shown one again clears the panel, so
		// selection acts as a toggle.
		if (med.transform.Find("CraftOut").GetComponent<MedIcon>().medData != medData)
		{
			NGUITools.PlaySound(Resources.Load("Sound/Rock") as AudioClip);
			for (int i = 0; i < 3; i++)
			{
				if (i < medData.craftResource.Count)
				{
					// Slot i shows the medicine at index sourceID - 50 (sourceID 53 gives index
					// 3), with itemNum set to the required amount on the object returned by Clone.
					// Ingredients past the third are not shown.
					med.transform.Find(i.ToString()).GetComponent<MedIcon>().medData = (ReMedicineData)ReGameDataController.Instance.reMedicineData[medData.craftResource[i].sourceID - 50].Clone();
					med.transform.Find(i.ToString()).GetComponent<MedIcon>().medData.itemNum = (int)medData.craftResource[i].num;
				}
				else
				{
					med.transform.Find(i.ToString()).GetComponent<MedIcon>().medData = null;
				}
			}
			med.transform.Find("CraftOut").GetComponent<MedIcon>().medData = medData;
			RefreshCraftRecipe();
		}
		else if (med.transform.Find("CraftOut").GetComponent<MedIcon>().medData == medData)
		{
			NGUITools.PlaySound(Resources.Load("Sound/Rock") as AudioClip);
			ClearMedRecipe();
		}
		else
		{
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
		}
	}

	private void RefreshMedRecipeList()
	{
		for (int i = 0; i < ReGameDataController.Instance.reMedicineData.Count; i++)
		{
			// A recipe appears once lv - 1 is at most the building level: lv 1 always appears, and
			// lv 3 appears from building level 2. Existing icons, named by two-digit index, are
			// reused rather than recreated.
			if (ReGameDataController.Instance.reMedicineData[i].lv - 1 <= ReGameController.Instance.worldData.campBuildingLv[2])
			{
				Transform targetRecipeIcon = medRecipeGrid.transform.Find(i.ToString("00"));
				if (targetRecipeIcon == null)
				{
					targetRecipeIcon = NGUITools.AddChild(medRecipeGrid, RePrefabController.Instance.medIconPrefab).transform;
					targetRecipeIcon.name = i.ToString("00");
					targetRecipeIcon.GetComponent<MedIcon>().medIconType = MedIconType.recipe;
					targetRecipeIcon.GetComponent<MedIcon>().medData = ReGameDataController.Instance.reMedicineData[i];

					medRecipeGrid.GetComponent<UIGrid>().repositionNow = true;
				}
				// The owned count is refreshed on every call, for both new and existing icons.
				targetRecipeIcon.Find("Num").GetComponent<UILabel>().text = FindPlayerMedNum(ReGameDataController.Instance.reMedicineData[i]).ToString();
			}
		}
	}

	private int FindPlayerMedNum(ReMedicineData medData)
	{
		// Matches owned medicine by name; the first match wins, and the result is 0 when none is
		// owned.
		for (int i = 0; i < RePlayer.Instance.PlayerData.meds.Count; i++)
		{
			if (RePlayer.Instance.PlayerData.meds[i].name == medData.name)
			{
				return RePlayer.Instance.PlayerData.meds[i].itemNum;
			}
		}
		return 0;
	}

	public void RefreshMedHero()
	{
		// Walks children backwards while destroying icons whose hero is no longer owned.
		for (int i = medHeroGrid.transform.childCount - 1; i >= 0; i--)
		{
			if (!RePlayer.Instance.PlayerData.heros.Contains(medHeroGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData))
			{
				Destroy(medHeroGrid.transform.GetChild(i).gameObject);
			}
		}
		// Adds a cure-type icon for each owned hero that lacks one.
		for (int i = 0; i < RePlayer.Instance.PlayerData.heros.Count; i++)
		{
			bool hasHeroIcon = false;
			for (int j = medHeroGrid.transform.childCount - 1; j >= 0; j--)
			{
				if (medHeroGrid.transform.GetChild(j).GetComponent<HeroIcon>().heroData == RePlayer.Instance.PlayerData.heros[i])
				{
					hasHeroIcon = true;
					break;
				}
			}
			if (!hasHeroIcon)
			{
				GameObject heroIcon = NGUITools.AddChild(medHeroGrid, RePrefabController.Instance.heroIconPrefab);
				heroIcon.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.heros[i];
				heroIcon.GetComponent<HeroIcon>().heroIconType = HeroIconType.cure;
			}
		}

		medHeroGrid.GetComponent<UIGrid>().repositionNow = true;

		RefreshMedCureHeroIcon();
	}

	public void MedHeroIconClicked(HeroData hero)
	{
		// Clicking a pending hero again unselects it by nulling its slot.
		if (medCureHeroTemp.Contains(hero))
		{
			medCureHeroTemp[medCureHeroTemp.IndexOf(hero)] = null;

			// The voice clip is "Meet0" or "Meet1" for the hero's sex, since the int overload of
			// Random.Range excludes its upper bound.
			RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + hero.sex.ToString() + "Meet" + Random.Range(0, 2)) as AudioClip, 1, hero.pitch);
		}
		else
		{
			bool succeed = false;
			// Takes the first bed below maxMedCureHeroCount whose cure slot and pending slot are
			// both empty (null or no name). With no free bed, the wrong-click sound plays and
			// nothing changes.
			for (int i = 0; i < RePlayer.Instance.PlayerData.maxMedCureHeroCount; i++)
			{
				if (RePlayer.Instance.PlayerData.medCureHero[i] == null || RePlayer.Instance.PlayerData.medCureHero[i].name == null || RePlayer.Instance.PlayerData.medCureHero[i].name == string.Empty)
				{
					if (medCureHeroTemp[i] == null || medCureHeroTemp[i].name == null || medCureHeroTemp[i].name == string.Empty)
					{
						medCureHeroTemp[i] = hero;
						RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + hero.sex.ToString() + "Meet" + Random.Range(0, 2)) as AudioClip, 1, hero.pitch);
						succeed = true;
						break;
					}
				}
			}
			if (!succeed)
			{
				NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			}
		}
		RefreshMedCureHeroIcon();
	}

	private void RefreshMedCureHeroButton()
	{
		// Each bed has three states. A running cure offers abandoning and shows the cure time; a
		// pending hero offers starting, with cost and time; an empty bed hides the button and the
		// cost.
		for (int i = 0; i < medCureBed.Count; i++)
		{
			if (RePlayer.Instance.PlayerData.medCureHero[i] != null && RePlayer.Instance.PlayerData.medCureHero[i].name != string.Empty)
			{
				medCureBed[i].transform.Find("CureButton").gameObject.SetActive(true);
				medCureBed[i].transform.Find("CureButton").GetComponent<UIButton>().isEnabled = true;
				medCureBed[i].transform.Find("CureButton").GetComponent<UISprite>().spriteName = "消化中";
				medCureBed[i].transform.Find("CureButton").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("放弃治疗");

				medCureBed[i].transform.Find("cost").gameObject.SetActive(false);
				medCureBed[i].transform.Find("time").GetComponent<UILabel>().text = RePlayer.Instance.PlayerData.medCureHero[i].GetCureTime().ToString("f1") + LTLocalization.GetText("天");
			}
			else if (medCureHeroTemp[i] != null && medCureHeroTemp[i].name != string.Empty)
			{
				medCureBed[i].transform.Find("CureButton").gameObject.SetActive(true);
				medCureBed[i].transform.Find("CureButton").GetComponent<UISprite>().spriteName = "startgame";
				medCureBed[i].transform.Find("CureButton").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("开始治疗");

				medCureBed[i].transform.Find("cost").gameObject.SetActive(true);
				medCureBed[i].transform.Find("cost").GetComponent<UILabel>().text = GetCureCost(medCureHeroTemp[i]).ToString();
				medCureBed[i].transform.Find("time").GetComponent<UILabel>().text = medCureHeroTemp[i].GetCureTime().ToString("f1") + LTLocalization.GetText("天");

				// Starting is enabled only if the player holds the cost in resource 1; otherwise
				// the cost turns red.
				if (RePlayer.Instance.HaveItem(new GetResource(1, GetCureCost(medCureHeroTemp[i]))))
				{
					medCureBed[i].transform.Find("CureButton").GetComponent<UIButton>().isEnabled = true;
					medCureBed[i].transform.Find("cost").GetComponent<UILabel>().color = Color.white;
				}
				else
				{
					medCureBed[i].transform.Find("CureButton").GetComponent<UIButton>().isEnabled = false;
					medCureBed[i].transform.Find("cost").GetComponent<UILabel>().color = Color.red;
				}
			}
			else
			{
				medCureBed[i].transform.Find("CureButton").gameObject.SetActive(false);
				medCureBed[i].transform.Find("cost").gameObject.SetActive(false);
				medCureBed[i].transform.Find("time").GetComponent<UILabel>().text = string.Empty;
			}
		}
	}

	private int GetCureCost(HeroData target)
	{
		// The cost is half of total wound times woundRecoverCostRate, rounded; for example, 30
		// wound at rate 1 costs 15. Mathf.RoundToInt sends .5 to the even number, so 5 wound at
		// rate 1 gives 2.5 and costs 2.
		return Mathf.RoundToInt(target.woundState.CountTotalWound() * RePlayer.Instance.PlayerData.woundRecoverCostRate * 0.5f);
	}

	private void RefreshMedCureHeroIcon()
	{
		for (int i = 0; i < medCureBed.Count; i++)
		{
			// Beds at or beyond maxMedCureHeroCount are tinted blue and show their lock.
			if (i < RePlayer.Instance.PlayerData.maxMedCureHeroCount)
			{
				medCureBed[i].GetComponent<UISprite>().color = Color.white;
				medCureBed[i].transform.Find("Lock").gameObject.SetActive(false);
			}
			else
			{
				medCureBed[i].GetComponent<UISprite>().color = Color.blue;
				medCureBed[i].transform.Find("Lock").gameObject.SetActive(true);
			}
			// A bed shows its curing hero with CureLock on, otherwise its pending hero with
			// CureLock off, otherwise nothing.
			if (RePlayer.Instance.PlayerData.medCureHero[i] != null && RePlayer.Instance.PlayerData.medCureHero[i].name != null && RePlayer.Instance.PlayerData.medCureHero[i].name != string.Empty)
			{
				medCureBed[i].transform.Find("MedHeroIcon").GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.medCureHero[i];
				medCureBed[i].transform.Find("CureLock").gameObject.SetActive(true);
			}
			else if (medCureHeroTemp[i] != null && medCureHeroTemp[i].name != null && medCureHeroTemp[i].name != string.Empty)
			{
				medCureBed[i].transform.Find("MedHeroIcon").GetComponent<HeroIcon>().heroData = medCureHeroTemp[i];
				medCureBed[i].transform.Find("CureLock").gameObject.SetActive(false);
			}
			else
			{
				medCureBed[i].transform.Find("MedHeroIcon").GetComponent<HeroIcon>().heroData = null;
				medCureBed[i].transform.Find("CureLock").gameObject.SetActive(false);
			}
		}
	}

	public void CureButtonClicked(GameObject buttonClicked)
	{
		// The bed index comes from the button's parent name, such as "1"; int.Parse throws on any
		// other name.
		int index = int.Parse(buttonClicked.transform.parent.name);
		// Abandoning a running cure unlocks the hero and frees the bed; no resource is returned
		// here.
		if (RePlayer.Instance.PlayerData.medCureHero[index] != null && RePlayer.Instance.PlayerData.medCureHero[index].name != string.Empty)
		{
			RePlayer.Instance.PlayerData.medCureHero[index].locked = false;

			RePlayer.Instance.PlayerData.medCureHero[index] = null;

			NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
		}
		else if (medCureHeroTemp[index] != null && medCureHeroTemp[index].name != string.Empty)
		{
			// The cost is read while the hero is still pending, before its slot is nulled below.
			RePlayer.Instance.CostItem(new GetResource(1, GetCureCost(medCureHeroTemp[index])));

			RePlayer.Instance.PlayerData.medCureHero[index] = medCureHeroTemp[index];
			medCureHeroTemp[index] = null;

			// Locks the hero with a reason and a total lock time equal to its cure time, then
			// passes it to BackupHero.
			RePlayer.Instance.PlayerData.medCureHero[index].locked = true;
			RePlayer.Instance.PlayerData.medCureHero[index].lockReason = "康复中";
			RePlayer.Instance.PlayerData.medCureHero[index].lockTotalTime = RePlayer.Instance.PlayerData.medCureHero[index].GetCureTime();
			RePlayer.Instance.BackupHero(RePlayer.Instance.PlayerData.medCureHero[index]);

			PopInfoManager.Instance.AddInfoTab("CampBuildingIcon2", LTLocalization.GetText(RePlayer.Instance.PlayerData.medCureHero[index].name) + " " + LTLocalization.GetText("康复开始"));

			TutorialController.Instance.MainTutorialStart(36);
		}

		RefreshMedCureHeroIcon();
	}
}
