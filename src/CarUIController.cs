/*
 * Drives the car screen: each frame Update re-reads the player's car data and the world's
 * car-skill data through singletons and rewrites the part panel, the skill panel and the skill
 * tab. Clicking a part, weapon or hero slot opens a build list that RefreshCarPartBuildList fills
 * with icons. Layout of that list is deferred: a frame counter is set, Update counts it down, and
 * RepositionBuildList then applies the per-level hide filter and lays out the grid. Repair and
 * upgrade handlers change resources and car data directly, and the next Update displays the
 * result.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarUIController : MonoBehaviour
{
	public GameObject partPanel;
	public GameObject skillPanel;
	public GameObject activeCarPart;
	/// <summary>
	/// Which kind of list the build list holds: 0 to 3 are car part types, 4 is weapons, 5 is
	/// heroes. RefreshCarPartBuildList sets it and FreshCarPartBuildList reads it when filtering.
	/// </summary>
	public int nowBuildListType;
	/// <summary>
	/// Frames left before RepositionBuildList runs; 0 means nothing is pending. A list refill sets
	/// it to 2 and a level-filter toggle sets it to 1, so layout always happens on a later Update,
	/// not in the click handler.
	/// </summary>
	private int repositionBuildListFrameCount;
	/// <summary>
	/// Indexed both by level-button child index and by an icon's lv; true hides icons of that level
	/// and greys its button. It needs an entry for every button child and for every level that
	/// appears (recipes use levels 0 to 5), or indexing throws.
	/// </summary>
	public List<bool> hideBuildListLv;
	public GameObject buildListLvButtonGrid;
	/// <summary>
	/// Set in Awake, so Instance returns whichever controller woke last.
	/// </summary>
	private static CarUIController _instance;

	public static CarUIController Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Button children must be named "0", "1", … matching their index, since they are found by
		// name. Yellow marks a shown level, gray a hidden one.
		for (int i = 0; i < this.buildListLvButtonGrid.transform.childCount; i++)
		{
			this.buildListLvButtonGrid.transform.Find(i.ToString()).GetComponent<UIButton>().defaultColor = ((!this.hideBuildListLv[i]) ? Color.yellow : Color.gray);
		}
		// Counts down once per frame and fires the reposition exactly when it reaches zero, so a
		// value of 2 waits two Updates.
		if (this.repositionBuildListFrameCount > 0)
		{
			this.repositionBuildListFrameCount--;
			if (this.repositionBuildListFrameCount == 0)
			{
				this.RepositionBuildList();
			}
		}
		this.partPanel.transform.Find("TotalHpLabel").GetComponent<UILabel>().text = RePlayer.Instance.PlayerData.carData.totalHpNow.ToString("f0") + "/" + RePlayer.Instance.PlayerData.carData.totalHp.ToString("f0");
		// Speed and oil cost are clamped to at least 0.05 before scaling by 100, so the label
		// never shows below 5. Example: speed 0.8 with tempSpeedChange 0.1 gives "80km/h
		// (+10km/h)"; the "+0;-0;0" format adds the sign. A zero temporary change adds no bracket.
		this.partPanel.transform.Find("InfoLabel").GetComponent<UILabel>().text = LTLocalization.GetText("速度") + " " + (Mathf.Max(0.05f, RePlayer.Instance.PlayerData.carData.speed) * 100f).ToString("f0") + "km/h" + ((RePlayer.Instance.PlayerData.carData.tempSpeedChange == 0f) ? string.Empty : (" (" + (RePlayer.Instance.PlayerData.carData.tempSpeedChange * 100f).ToString("+0;-0;0") + "km/h)")) + "\n\n" + LTLocalization.GetText("油耗") + " " + Mathf.Max(0.05f, RePlayer.Instance.PlayerData.carData.oilCost) * 100f + "%" + ((RePlayer.Instance.PlayerData.carData.tempOilCostChange == 0f) ? string.Empty : (" (" + (RePlayer.Instance.PlayerData.carData.tempOilCostChange * 100f).ToString("+0;-0;0") + "%)"));
		this.partPanel.transform.Find("InsideCarUI").Find("CarSprite").GetComponent<UISprite>().spriteName = "车辆装配等级" + RePlayer.Instance.PlayerData.carData.carTypeID;
		// MakePixelPerfect resets the sprite to its native size, and the fixed 1.4 scale is
		// applied afterwards, so the order of these two lines matters.
		this.partPanel.transform.Find("InsideCarUI").Find("CarSprite").GetComponent<UISprite>().MakePixelPerfect();
		this.partPanel.transform.Find("InsideCarUI").Find("CarSprite").transform.localScale = Vector3.one * 1.4f;
		// Four slots are always drawn. carParts, carWeapons and carHeros may hold fewer entries,
		// and missing slots get null data, but carPartHpNow and carPartHp are indexed 0 to 3
		// unconditionally below, so they need at least four entries.
		for (int j = 0; j < 4; j++)
		{
			if (j < RePlayer.Instance.PlayerData.carData.carParts.Count)
			{
				this.partPanel.transform.Find("CarPart" + j).Find("CarPartIconPrefab").GetComponent<CarPartIcon>().carPartData = RePlayer.Instance.PlayerData.carData.carParts[j];
			}
			else
			{
				this.partPanel.transform.Find("CarPart" + j).Find("CarPartIconPrefab").GetComponent<CarPartIcon>().carPartData = null;
			}
			// Slots past the unlocked count are hidden with alpha 0 instead of being deactivated.
			// Unlocked slots are placed at the car type's stored position scaled by 0.85.
			if (j < RePlayer.Instance.PlayerData.carWeaponPosUnlockNum)
			{
				this.partPanel.transform.Find("InsideCarUI").Find("CarWeapon" + j).GetComponent<UISprite>().alpha = 1f;
				this.partPanel.transform.Find("InsideCarUI").Find("CarWeapon" + j).transform.localPosition = ReGameDataController.Instance.reCarTypeDataBase[RePlayer.Instance.PlayerData.carData.carTypeID].weaponPos[j] * 0.85f;
			}
			else
			{
				this.partPanel.transform.Find("InsideCarUI").Find("CarWeapon" + j).GetComponent<UISprite>().alpha = 0f;
			}
			if (j < RePlayer.Instance.PlayerData.carHeroPosUnlockNum)
			{
				this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).GetComponent<UISprite>().alpha = 1f;
				this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).transform.localPosition = ReGameDataController.Instance.reCarTypeDataBase[RePlayer.Instance.PlayerData.carData.carTypeID].heroPos[j] * 0.85f;
			}
			else
			{
				this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).GetComponent<UISprite>().alpha = 0f;
			}
			if (j < RePlayer.Instance.PlayerData.carData.carWeapons.Count)
			{
				this.partPanel.transform.Find("InsideCarUI").Find("CarWeapon" + j).Find("CarWeaponIconPrefab").GetComponent<CarWeaponIcon>().carWeaponData = RePlayer.Instance.PlayerData.carData.carWeapons[j];
				// The "Sprite" child is the empty-slot placeholder: hidden when the slot holds a
				// weapon and shown when the entry is null.
				if (RePlayer.Instance.PlayerData.carData.carWeapons[j] != null)
				{
					this.partPanel.transform.Find("InsideCarUI").Find("CarWeapon" + j).Find("Sprite").GetComponent<UISprite>().alpha = 0f;
				}
				else
				{
					this.partPanel.transform.Find("InsideCarUI").Find("CarWeapon" + j).Find("Sprite").GetComponent<UISprite>().alpha = 1f;
				}
			}
			else
			{
				this.partPanel.transform.Find("InsideCarUI").Find("CarWeapon" + j).Find("CarWeaponIconPrefab").GetComponent<CarWeaponIcon>().carWeaponData = null;
			}
			if (j < RePlayer.Instance.PlayerData.carData.carHeros.Count)
			{
				this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("HeroIcon").GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.carData.carHeros[j];
				if (RePlayer.Instance.PlayerData.carData.carHeros[j] != null)
				{
					this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("Sprite").GetComponent<UISprite>().alpha = 0f;
					// The LittleHand hint is hidden once a hero fills the slot. It is only
					// switched on for empty hero slots while playerPointID is 0. The
					// activeInHierarchy checks avoid calling SetActive every frame when the state
					// already matches.
					if (this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("LittleHand").gameObject.activeInHierarchy)
					{
						this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("LittleHand").gameObject.SetActive(false);
					}
				}
				else
				{
					this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("Sprite").GetComponent<UISprite>().alpha = 1f;
					if (ReGameController.Instance.worldData.playerPointID == 0 && !this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("LittleHand").gameObject.activeInHierarchy)
					{
						this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("LittleHand").gameObject.SetActive(true);
					}
				}
			}
			else
			{
				this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("HeroIcon").GetComponent<HeroIcon>().heroData = null;
				if (ReGameController.Instance.worldData.playerPointID == 0 && !this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("LittleHand").gameObject.activeInHierarchy)
				{
					this.partPanel.transform.Find("InsideCarUI").Find("CarHero" + j).Find("LittleHand").gameObject.SetActive(true);
				}
			}
			this.partPanel.transform.Find("CarPartHp" + j).GetComponent<UILabel>().text = RePlayer.Instance.PlayerData.carData.carPartHpNow[j].ToString("f0") + "/" + RePlayer.Instance.PlayerData.carData.carPartHp[j].ToString("f0");
			// The repair button appears only when the part is damaged and some supply remains. Its
			// text shows the full cost from GetRecoverCostSupply, which may exceed the supply on
			// hand.
			if (RePlayer.Instance.PlayerData.carData.carPartHpNow[j] < RePlayer.Instance.PlayerData.carData.carPartHp[j] && RePlayer.Instance.PlayerData.supply > 0f)
			{
				this.partPanel.transform.Find("CarPartHp" + j).Find("FixButton").gameObject.SetActive(true);
				this.partPanel.transform.Find("CarPartHp" + j).Find("FixButton").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("恢复耐久") + "\n" + LTLocalization.GetText("消耗补给") + this.GetRecoverCostSupply(j).ToString("f0");
			}
			else
			{
				this.partPanel.transform.Find("CarPartHp" + j).Find("FixButton").gameObject.SetActive(false);
			}
		}
		this.skillPanel.transform.Find("Skill").GetComponent<SimpleDetailText>().text = ReGameController.Instance.GetTurboDescribe(false);
		// Three states in priority order: running (leftTime > 0) beats cooldown, and only when
		// both are zero is the skill shown as usable. The highlight fill is leftTime /
		// CarSkillBaseLastHour, capped at 1.
		if (ReGameController.Instance.worldData.carSkillData.leftTime > 0f)
		{
			this.skillPanel.transform.Find("Skill").Find("State").GetComponent<UILabel>().text = LTLocalization.GetText("持续时间") + "\n" + ReGameController.Instance.worldData.carSkillData.leftTime.ToString("0.#") + LTLocalization.GetText("小时");
			this.skillPanel.transform.Find("Skill").Find("CdCover").GetComponent<UISprite>().alpha = 0f;
			this.skillPanel.transform.Find("Skill").Find("HighLight").GetComponent<UISprite>().alpha = 1f;
			this.skillPanel.transform.Find("Skill").Find("HighLight").GetComponent<UISprite>().fillAmount = Mathf.Min(ReGameController.Instance.worldData.carSkillData.leftTime / GlobalData.CarSkillBaseLastHour, 1f);
		}
		else if (ReGameController.Instance.worldData.carSkillData.cd > 0f)
		{
			this.skillPanel.transform.Find("Skill").Find("State").GetComponent<UILabel>().text = ReGameController.Instance.GetTurboCDText(false);
			this.skillPanel.transform.Find("Skill").Find("CdCover").GetComponent<UISprite>().alpha = 1f;
			// The cooldown is measured in hours against a base given in days. Example:
			// CarSkillBaseCdDay 2 and cd 12 gives 12 / 48 = 0.25 fill.
			this.skillPanel.transform.Find("Skill").Find("CdCover").GetComponent<UISprite>().fillAmount = Mathf.Min(ReGameController.Instance.worldData.carSkillData.cd / (GlobalData.CarSkillBaseCdDay * 24f), 1f);
			this.skillPanel.transform.Find("Skill").Find("HighLight").GetComponent<UISprite>().alpha = 0f;
		}
		else
		{
			this.skillPanel.transform.Find("Skill").Find("State").GetComponent<UILabel>().text = LTLocalization.GetText("可使用");
			this.skillPanel.transform.Find("Skill").Find("CdCover").GetComponent<UISprite>().alpha = 0f;
			this.skillPanel.transform.Find("Skill").Find("HighLight").GetComponent<UISprite>().alpha = 0f;
		}
		// Four skill slots, children named "0" to "3". Each slot's cost label is named 10 + k, so
		// slot 2 uses the label "12".
		for (int k = 0; k < 4; k++)
		{
			Transform skillSlot = this.skillPanel.transform.Find(k.ToString());
			skillSlot.Find("Lv").GetComponent<UILabel>().text = "Lv." + ReGameController.Instance.worldData.carSkillData.partLv[k];
			// The "[000000]" prefix is an NGUI colour tag that draws the text black. The shown
			// bonus is CarSkillPartAddRate[k] times the slot level, as a percentage.
			skillSlot.Find("Effect").GetComponent<UILabel>().text = "[000000]" + LTLocalization.GetText(GlobalData.CarPartEffectText[k]) + GlobalData.CarSkillPartAddRate[k] * ReGameController.Instance.worldData.carSkillData.partLv[k] + "%";
			skillSlot.Find("Upgrade").Find("Resource").Find((10 + k).ToString()).GetComponent<UILabel>().text = "x" + this.GetUpgradeSkillCost(ReGameController.Instance.worldData.carSkillData.partLv[k]);
			bool isEnabled = true;
			// The button starts enabled and three checks can each disable it: too few resources of
			// type 0, the hard level cap, or the building cap.
			if (RePlayer.Instance.HaveItem(new GetResource(0, this.GetUpgradeSkillCost(ReGameController.Instance.worldData.carSkillData.partLv[k]))))
			{
				skillSlot.Find("Upgrade").Find("Resource").Find((10 + k).ToString()).GetComponent<UILabel>().color = Color.white;
			}
			else
			{
				isEnabled = false;
				skillSlot.Find("Upgrade").Find("Resource").Find((10 + k).ToString()).GetComponent<UILabel>().color = Color.red;
			}
			// The hard cap of 60 is tested before the building cap. Either cap replaces the cost
			// label with a status label.
			if (ReGameController.Instance.worldData.carSkillData.partLv[k] >= 60)
			{
				isEnabled = false;
				skillSlot.Find("Upgrade").Find("Label").GetComponent<UILabel>().alpha = 1f;
				skillSlot.Find("Upgrade").Find("Label").GetComponent<UILabel>().color = Color.green;
				skillSlot.Find("Upgrade").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("最大");
				skillSlot.Find("Upgrade").Find("Resource").Find((10 + k).ToString()).GetComponent<UILabel>().alpha = 0f;
			}
			else if (ReGameController.Instance.worldData.carSkillData.partLv[k] >= 10 * (ReGameController.Instance.worldData.campBuildingLv[3] + 1))
			{
				isEnabled = false;
				skillSlot.Find("Upgrade").Find("Label").GetComponent<UILabel>().alpha = 1f;
				skillSlot.Find("Upgrade").Find("Label").GetComponent<UILabel>().color = Color.red;
				skillSlot.Find("Upgrade").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("建筑等级不足");
				skillSlot.Find("Upgrade").Find("Resource").Find((10 + k).ToString()).GetComponent<UILabel>().alpha = 0f;
			}
			else
			{
				skillSlot.Find("Upgrade").Find("Label").GetComponent<UILabel>().alpha = 0f;
			}
			skillSlot.Find("Upgrade").GetComponent<UIButton>().isEnabled = isEnabled;
		}
		// The skill tab unlocks at building level 1 or higher. MainTutorialStart(38) is called on
		// every frame while the tab is unlocked.
		if (ReGameController.Instance.worldData.campBuildingLv[3] >= 1)
		{
			base.transform.Find("SkillTab").GetComponent<UIToggle>().enabled = true;
			base.transform.Find("SkillTab").transform.Find("Lock").GetComponent<UISprite>().alpha = 0f;
			TutorialController.Instance.MainTutorialStart(38);
		}
		else
		{
			base.transform.Find("SkillTab").GetComponent<UIToggle>().enabled = false;
			base.transform.Find("SkillTab").transform.Find("Lock").GetComponent<UISprite>().alpha = 1f;
		}
	}

	/// <summary>
	/// The part index comes from the parent's name, so "CarPartHp2" gives 2. Supply spent is the
	/// repair cost capped at current supply, and HP restored is four times that amount, the inverse
	/// of GetRecoverCostSupply. Example: max 100, now 60, supply 6 → cost 10 is capped to 6, which
	/// restores 24. At least 1 of resource type 1 is always charged, even when the computed cost is
	/// smaller.
	/// </summary>
	public void FixCarPartButtonClicked(GameObject parentObj)
	{
		int partIndex = int.Parse(parentObj.name.Replace("CarPartHp", string.Empty));
		float supplyCost = Mathf.Min(RePlayer.Instance.PlayerData.supply, this.GetRecoverCostSupply(partIndex));
		RePlayer.Instance.CostItem(new GetResource(1, Mathf.Max(1f, supplyCost)));
		RePlayer.Instance.PlayerData.carData.ChangeCarPartHp(supplyCost * 4f, partIndex);
		NGUITools.PlaySound(Resources.Load("Sound/MachineLittle") as AudioClip);
	}

	/// <summary>
	/// Costs one supply per four missing HP. Example: 100 max and 60 now gives (100 - 60) × 0.25 =
	/// 10.
	/// </summary>
	public float GetRecoverCostSupply(int partId)
	{
		return (RePlayer.Instance.PlayerData.carData.carPartHp[partId] - RePlayer.Instance.PlayerData.carData.carPartHpNow[partId]) * 0.25f;
	}

	/// <summary>
	/// Places the mask at the clicked slot and opens the build list 275 units plus half the button
	/// width to its right. The slot is recorded in activeCarPart before the list is filled. The
	/// list type comes from the button name: "CarPart" plus a digit gives that digit, any weapon
	/// slot gives 4, any hero slot gives 5.
	/// </summary>
	public void CarPartButtonClicked(GameObject buttonClicked)
	{
		this.partPanel.transform.Find("MaskPanel").transform.position = buttonClicked.transform.position;
		this.partPanel.transform.Find("MaskPanel").Find("Black").GetComponent<TweenAlpha>().PlayForward();
		this.partPanel.transform.Find("BuildList").localPosition = buttonClicked.transform.localPosition + new Vector3(275f + 0.5f * buttonClicked.GetComponent<UISprite>().width, 0f, 0f);
		this.partPanel.transform.Find("BuildList").GetComponent<TweenAlpha>().PlayForward();
		this.partPanel.transform.Find("BuildList").Find("BuildList").GetComponent<UIScrollView>().UpdatePosition();
		this.partPanel.transform.Find("BuildList").Find("BuildList").GetComponent<UIScrollView>().UpdateScrollbars();
		this.activeCarPart = buttonClicked;
		if (buttonClicked.name.Contains("CarPart"))
		{
			this.RefreshCarPartBuildList(int.Parse(buttonClicked.name.Replace("CarPart", string.Empty)));
		}
		else if (buttonClicked.name.Contains("CarWeapon"))
		{
			this.RefreshCarPartBuildList(4);
		}
		else if (buttonClicked.name.Contains("CarHero"))
		{
			this.RefreshCarPartBuildList(5);
		}
		NGUITools.PlaySound(Resources.Load("Sound/IronArmor") as AudioClip, 0.5f);
	}

	/// <summary>
	/// Only fades the list and mask out and clears activeCarPart. The grid's icons stay until the
	/// next RefreshCarPartBuildList clears them.
	/// </summary>
	public void CloseBuildList()
	{
		this.activeCarPart = null;
		this.partPanel.transform.Find("MaskPanel").Find("Black").GetComponent<TweenAlpha>().PlayReverse();
		this.partPanel.transform.Find("BuildList").GetComponent<TweenAlpha>().PlayReverse();
	}

	/// <summary>
	/// The button name is the level index it toggles. The filter is applied on the next Update
	/// through the reposition countdown, not immediately.
	/// </summary>
	public void SetHideBuildListLvButtonClicked(GameObject buttonClicked)
	{
		int index = int.Parse(buttonClicked.name);
		this.hideBuildListLv[index] = !this.hideBuildListLv[index];
		this.repositionBuildListFrameCount = 1;
	}

	/// <summary>
	/// Shows or hides each existing grid icon by its level flag. For type 5 (heroes) no filtering
	/// happens and the level-filter buttons are hidden. Part and weapon icons must have non-null
	/// data, or reading lv fails.
	/// </summary>
	public void FreshCarPartBuildList()
	{
		GameObject grid = this.partPanel.transform.Find("BuildList").Find("BuildList").Find("Grid").gameObject;
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			switch (this.nowBuildListType)
			{
			case 0:
			case 1:
			case 2:
			case 3:
				if (this.hideBuildListLv[grid.transform.GetChild(i).GetComponent<CarPartIcon>().carPartData.lv])
				{
					grid.transform.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					grid.transform.GetChild(i).gameObject.SetActive(true);
				}
				this.partPanel.transform.Find("BuildList").Find("SetHideBuildListLv").gameObject.SetActive(true);
				break;
			case 4:
				if (this.hideBuildListLv[grid.transform.GetChild(i).GetComponent<CarWeaponIcon>().carWeaponData.lv])
				{
					grid.transform.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					grid.transform.GetChild(i).gameObject.SetActive(true);
				}
				this.partPanel.transform.Find("BuildList").Find("SetHideBuildListLv").gameObject.SetActive(true);
				break;
			case 5:
				this.partPanel.transform.Find("BuildList").Find("SetHideBuildListLv").gameObject.SetActive(false);
				break;
			}
		}
	}

	/// <summary>
	/// Clears the grid and rebuilds it from scratch, so repeated calls never stack icons. Layout is
	/// left to RepositionBuildList two frames later.
	/// </summary>
	public void RefreshCarPartBuildList(int buildType)
	{
		this.nowBuildListType = buildType;
		GameObject grid = this.partPanel.transform.Find("BuildList").Find("BuildList").Find("Grid").gameObject;
		this.partPanel.transform.Find("BuildList").Find("QuestionMark").GetComponent<UISprite>().alpha = 0f;
		RePrefabController.Instance.ClearAllChild(grid, true);
		switch (buildType)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		{
			int partDataIndex = 0;
			// Only part definitions whose type equals buildType are listed. For each one, levels 0
			// to 5 are looked up by the key "index:level", and only recipes the player has found
			// produce an icon.
			while (partDataIndex < ReGameDataController.Instance.reCarPartDataBase.Count)
			{
				if (ReGameDataController.Instance.reCarPartDataBase[partDataIndex].type == buildType)
				{
					for (int i = 0; i < 6; i++)
					{
						CarPartAndWeaponUnlockData recipe = RePlayer.Instance.PlayerData.FindCarPartRecipe(partDataIndex + ":" + i);
						if (recipe != null)
						{
							GameObject partIcon = NGUITools.AddChild(grid, RePrefabController.Instance.carPartIconPrefab);
							// Icons are named level, underscore, then the two-digit data index.
							// Example: level 3 of part 7 becomes "3_07".
							partIcon.name = i + "_" + partDataIndex.ToString("00");
							partIcon.GetComponent<CarPartIcon>().carPartData = ReGameController.Instance.CarPartGenerator(partDataIndex, i);
							partIcon.GetComponent<CarPartIcon>().carPartIconType = CarPartIconType.recipe;
							partIcon.GetComponent<CarPartIcon>().targetRecipe = recipe;
						}
					}
				}
				partDataIndex++;
			}
			break;
		}
		case 4:
			// Weapons have no type filter: every weapon definition is scanned for found recipes at
			// levels 0 to 5, using the same key and naming scheme as parts.
			for (int j = 0; j < ReGameDataController.Instance.reCarWeaponDataBase.Count; j++)
			{
				for (int k = 0; k < 6; k++)
				{
					CarPartAndWeaponUnlockData weaponRecipe = RePlayer.Instance.PlayerData.FindCarWeaponRecipe(j + ":" + k);
					if (weaponRecipe != null)
					{
						GameObject weaponIcon = NGUITools.AddChild(grid, RePrefabController.Instance.carWeaponIconPrefab);
						weaponIcon.name = k + "_" + j.ToString("00");
						weaponIcon.GetComponent<CarWeaponIcon>().carWeaponData = ReGameController.Instance.CarWeaponGenerator(j, k);
						weaponIcon.GetComponent<CarWeaponIcon>().carWeaponIconType = CarPartIconType.recipe;
						weaponIcon.GetComponent<CarWeaponIcon>().targetRecipe = weaponRecipe;
					}
				}
			}
			this.partPanel.transform.Find("BuildList").Find("QuestionMark").GetComponent<UISprite>().alpha = 1f;
			break;
		case 5:
			// Hero entries list every owned hero, named by two-digit index, with no recipe lookup.
			for (int l = 0; l < RePlayer.Instance.PlayerData.heros.Count; l++)
			{
				GameObject heroIcon = NGUITools.AddChild(grid, RePrefabController.Instance.heroIconPrefab);
				heroIcon.name = l.ToString("00");
				heroIcon.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.heros[l];
				heroIcon.GetComponent<HeroIcon>().heroIconType = HeroIconType.carHero;
			}
			break;
		}
		this.repositionBuildListFrameCount = 2;
	}

	/// <summary>
	/// The level filter must run before Reposition so the grid lays out only the visible icons.
	/// ResetPosition then scrolls the list back to its start.
	/// </summary>
	private void RepositionBuildList()
	{
		this.FreshCarPartBuildList();
		GameObject grid = this.partPanel.transform.Find("BuildList").Find("BuildList").Find("Grid").gameObject;
		grid.GetComponent<UIGrid>().Reposition();
		grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	private int GetCostResource(int lv)
	{
		return lv;
	}

	/// <summary>
	/// Does not activate the skill here. When the skill is neither running nor cooling down, it
	/// opens building 3, presses the map button and highlights "TurboButton" so the player
	/// activates it there. In any other state the click does nothing.
	/// </summary>
	public void SkillButtonClicked()
	{
		if (ReGameController.Instance.worldData.carSkillData.leftTime <= 0f && ReGameController.Instance.worldData.carSkillData.cd <= 0f)
		{
			ReGameController.Instance.campBuildingController[3].BuildingButtonPressed();
			MapButtonFuc.Instance.MapButtonClicked();
			ReGameController.Instance.ShowBuildingSkillButtonHighLight("TurboButton");
		}
	}

	/// <summary>
	/// Holding Left Shift makes up to five attempts. Each attempt re-checks resources and the
	/// building cap, so it stops paying once either check fails. The slot index is the parent's
	/// name. Upgrading slot 2 lowers turboOilCostAddRate and upgrading slot 3 raises
	/// turboSpeedAddRate, each by CarSkillPartAddRate / 100 per level. Example: a rate of 2 changes
	/// it by 0.02.
	/// </summary>
	public void UpgradeButtonClicked(GameObject buttonClicked)
	{
		int upgradeTimes = (!Input.GetKey(KeyCode.LeftShift)) ? 1 : 5;
		int skillIndex = int.Parse(buttonClicked.transform.parent.name);
		for (int i = 0; i < upgradeTimes; i++)
		{
			if (RePlayer.Instance.HaveItem(new GetResource(0, this.GetUpgradeSkillCost(ReGameController.Instance.worldData.carSkillData.partLv[skillIndex]))) && ReGameController.Instance.worldData.carSkillData.partLv[skillIndex] < 10 * (ReGameController.Instance.worldData.campBuildingLv[3] + 1))
			{
				RePlayer.Instance.CostItem(new GetResource(0, this.GetUpgradeSkillCost(ReGameController.Instance.worldData.carSkillData.partLv[skillIndex])), false);
				ReGameController.Instance.worldData.carSkillData.partLv[skillIndex]++;
				if (skillIndex == 2)
				{
					RePlayer.Instance.PlayerData.turboOilCostAddRate -= 0.01f * GlobalData.CarSkillPartAddRate[2];
				}
				else if (skillIndex == 3)
				{
					RePlayer.Instance.PlayerData.turboSpeedAddRate += 0.01f * GlobalData.CarSkillPartAddRate[3];
				}
			}
		}
		NGUITools.PlaySound(Resources.Load("Sound/MachineLittle") as AudioClip, 0.5f);
	}

	/// <summary>
	/// Cost grows by one per level: level 0 costs 5 and level 10 costs 15. Five shift-upgrades from
	/// level 10 cost 15 + 16 + 17 + 18 + 19 = 85.
	/// </summary>
	public int GetUpgradeSkillCost(int partLv)
	{
		return 5 + partLv;
	}
}
