/*
 * Shows the player's formation and backup heroes as two icon grids, and keeps the team-attribute,
 * hero-count and formation-place labels current. Any change to RePlayer's formation or backup
 * lists should set gridDirty. Update turns that flag into three frames of RefreshMenu. RefreshMenu
 * renames icons to their list indexes, removes stale icons, adds missing backup icons, resizes the
 * background and repositions both grids. BuildMenu rebuilds both grids from scratch, and the
 * backup toggle methods show or hide the backup panel and retween the background. The static
 * Instance exposes the most recently awakened copy to other scripts.
 */
using UnityEngine;

public class HeroList : MonoBehaviour
{
	public GameObject formationContainer;
	public GameObject formationGrid;
	public GameObject backupContainer;
	public GameObject backupScrollBar;
	public GameObject backupGrid;
	public GameObject heroPrefab;
	public GameObject showBackupButton;
	public TweenScale fullFormationAnim;
	public GameObject armyAttri;
	public UILabel[] armyAttriLabel;
	/// <summary>
	/// Set whenever the hero lists change; Update clears it and schedules refreshes through
	/// needRefreshTime.
	/// </summary>
	public bool gridDirty;
	/// <summary>
	/// Number of RefreshMenu frames still owed; each Update spends one.
	/// </summary>
	public int needRefreshTime;
	public GameObject background;
	public GameObject[] exchangeButton;
	public UILabel heroNum;
	/// <summary>
	/// While true, Update skips the hover preview of attribute changes.
	/// </summary>
	public bool draggingHeroIcon;
	public GameObject fomationInfo;

	private static HeroList _instance;

	public static HeroList Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake ()
	{
		// The last copy to wake wins; Instance stays null until some HeroList has run Awake.
		_instance = this;
	}

	void Start ()
	{
		// Four formation places, each a child named "0" to "3" with a Label inside. Each
		// multiplier is black when it is exactly 1, the positive color above 1 and the negative
		// color below 1; for example, 1.1 shows positive and 0.9 shows negative.
		for (int i = 0; i < 4; i++)
		{
			fomationInfo.transform.Find((i).ToString ()).Find ("Label").GetComponent<UILabel> ().text = (GlobalData.TeamFormationPlaceAcc [i] == 1f ? "[000000]" : GlobalData.TeamFormationPlaceAcc [i] > 1f ? GlobalData.LabelDarkPositiveColor : GlobalData.LabelDarkNegativeColor) + LTLocalization.GetText ("命中") + GlobalData.TeamFormationPlaceAccMark [i] + "  " + (GlobalData.TeamFormationPlaceEvade [i] == 1f ? "[000000]" : GlobalData.TeamFormationPlaceEvade [i] > 1f ? GlobalData.LabelDarkPositiveColor : GlobalData.LabelDarkNegativeColor) + LTLocalization.GetText ("闪避") + GlobalData.TeamFormationPlaceEvadeMark [i];
		}
	}

	void Update ()
	{
		if (gridDirty)
		{
			// Clearing the flag and counting to three spreads RefreshMenu over three frames.
			// Destroy only takes effect at the end of a frame, so the later passes see the child
			// lists after the removals have landed.
			gridDirty = false;
			needRefreshTime = 3;
		}
		if (needRefreshTime > 0)
		{
			needRefreshTime--;
			RefreshMenu();
		}

		armyAttri.GetComponent<SimpleDetailText>().text = LTLocalization.GetText("团队属性[sup](取战斗队员最大值)[/sup]") + "\n" + LTLocalization.GetText("团队战利品率") + " " + (RePlayer.Instance.PlayerData.armyTrophieRate * 100).ToString() + "%";

		// All labels are rewritten from scratch every frame, so the hover preview below can append
		// suffixes without them piling up.
		for (int i = 0; i < armyAttriLabel.Length; i++)
		{
			armyAttriLabel[i].text = GlobalData.LabelAttriColor[i] + LTLocalization.GetText(GlobalData.AttriShortName[i]) + "[-] " + RePlayer.Instance.PlayerData.armyAttri[i];
		}

		// The preview appears only for a normal hero icon under the cursor, while the camp is open
		// and nothing is being dragged.
		if (ReGameController.Instance.campObj.activeInHierarchy && UICamera.hoveredObject != null && UICamera.hoveredObject.GetComponent<HeroIcon>() != null && UICamera.hoveredObject.GetComponent<HeroIcon>().heroIconType == HeroIconType.normal && !draggingHeroIcon)
		{
			if (RePlayer.Instance.PlayerData.formation.Contains(UICamera.hoveredObject.GetComponent<HeroIcon>().heroData))
			{
				for (int i = 0; i < armyAttriLabel.Length; i++)
				{
					// Only a hero at or above the team value can be holding that value up. The
					// preview shows what the value would fall to without this hero. With formation
					// values 8, 5 and 3 and a team value of 8, hovering the 8 finds a maximum of 5
					// among the others and appends ▼5. maxAttri starts at 0, so a lone formation
					// member previews 0.
					if (UICamera.hoveredObject.GetComponent<HeroIcon>().heroData.totalAttri[i] >= RePlayer.Instance.PlayerData.armyAttri[i])
					{
						int maxAttri = 0;
						for (int j = 0; j < RePlayer.Instance.PlayerData.formation.Count; j++)
						{
							// The hovered hero is skipped by position, so another member with an
							// equal value still counts. On a tie, no drop is shown.
							if (j != RePlayer.Instance.PlayerData.formation.IndexOf(UICamera.hoveredObject.GetComponent<HeroIcon>().heroData) && RePlayer.Instance.PlayerData.formation[j].totalAttri[i] > maxAttri)
							{
								maxAttri = RePlayer.Instance.PlayerData.formation[j].totalAttri[i];
							}
						}
						if (maxAttri < RePlayer.Instance.PlayerData.armyAttri[i])
						{
							armyAttriLabel[i].text += GlobalData.LabelNegativeColor + "[sub]▼" + maxAttri + "[/sub]";
						}
					}
				}
			}
			else if (RePlayer.Instance.PlayerData.backup.Contains(UICamera.hoveredObject.GetComponent<HeroIcon>().heroData))
			{
				for (int i = 0; i < armyAttriLabel.Length; i++)
				{
					// A backup hero only raises the team value when strictly above it. The suffix
					// shows the value the team would reach; for example, team 5 and hero 7 appends
					// ▲7.
					if (UICamera.hoveredObject.GetComponent<HeroIcon>().heroData.totalAttri[i] > RePlayer.Instance.PlayerData.armyAttri[i])
					{
						armyAttriLabel[i].text += GlobalData.LabelPositiveColor + "[sup]▲" + UICamera.hoveredObject.GetComponent<HeroIcon>().heroData.totalAttri[i] + "[/sup]";
					}
				}
			}
		}

		heroNum.text = RePlayer.Instance.PlayerData.heros.Count.ToString() + "/" + RePlayer.Instance.PlayerData.maxMemberNum;
		// An over-capacity count turns red, except while the local map is open, where the count
		// always stays white.
		if (!ReGameController.Instance.localMap.activeInHierarchy)
		{
			heroNum.color = RePlayer.Instance.PlayerData.heros.Count > RePlayer.Instance.PlayerData.maxMemberNum ? Color.red : Color.white;
		}
		else
		{
			heroNum.color = Color.white;
		}

		// Keeps the stored "AchData9" entry at the highest hero count seen; this code only ever
		// raises it.
		if (RePlayer.Instance.PlayerData.heros.Count > ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData9"))
		{
			ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData9", RePlayer.Instance.PlayerData.heros.Count);
		}
	}

	public void ExchangeButtonClicked(GameObject buttonClicked)
	{
		// The button name carries the position; for example, "ExchangePos1" swaps places 1 and 2.
		// int.Parse throws if the remainder is not a number.
		string placeNumStr = buttonClicked.name.Replace("ExchangePos", string.Empty);
		int placeNum = int.Parse(placeNumStr);

		// The last occupied place has no neighbour to swap with. With 2 heroes, "ExchangePos1"
		// gives 2 < 2, so nothing happens.
		if (placeNum + 1 < RePlayer.Instance.PlayerData.formation.Count)
		{
			HeroData tempH = RePlayer.Instance.PlayerData.formation[placeNum];
			RePlayer.Instance.PlayerData.formation[placeNum] = RePlayer.Instance.PlayerData.formation[placeNum + 1];
			RePlayer.Instance.PlayerData.formation[placeNum + 1] = tempH;
			gridDirty = true;
			// Keeps the army view in step with the new order when one exists.
			if (PlayerArmy.Instance != null)
			{
				PlayerArmy.Instance.RefreshArmy();
			}
		}
	}

	public HeroIcon GetHeroIcon(HeroData targetHeroData)
	{
		// Looks up an icon by hero reference, formation grid first and then backup. A hero in both
		// grids resolves to its formation icon; the result is null when neither grid holds the
		// hero.
		for (int i = 0; i < formationGrid.transform.childCount; i++)
		{
			if (formationGrid.transform.GetChild(i).GetComponent<HeroIcon>() != null && formationGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData == targetHeroData)
			{
				return formationGrid.transform.GetChild(i).GetComponent<HeroIcon>();
			}
		}
		for (int i = 0; i < backupGrid.transform.childCount; i++)
		{
			if (backupGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData == targetHeroData)
			{
				return backupGrid.transform.GetChild(i).GetComponent<HeroIcon>();
			}
		}
		return null;
	}

	public void BuildMenu()
	{
		// Destroy is deferred, so old and new icons coexist until the frame ends. The gridDirty
		// set below lets the following refresh frames name and lay out the final set.
		for (int i = 0; i < formationGrid.transform.childCount; i++)
		{
			GameObject formation = formationGrid.transform.GetChild(i).gameObject;
			Destroy(formation);
		}
		// Generate Formation Grid
		for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
		{
			GameObject newHeroTab = NGUITools.AddChild(formationGrid, heroPrefab);
			newHeroTab.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.formation[i];
		}
		for (int i = 0; i < backupGrid.transform.childCount; i++)
		{
			Destroy(backupGrid.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < RePlayer.Instance.PlayerData.backup.Count; i++)
		{
			GameObject newHeroTab = NGUITools.AddChild(backupGrid, heroPrefab);
			newHeroTab.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.backup[i];
		}
		gridDirty = true;
	}

	public void RefreshMenu()
	{
		// Each icon is named by its list index as two digits (index 3 becomes "03"), so name order
		// follows list order up to 100 entries. Icons whose hero has left the list are destroyed.
		for (int i = 0; i < formationGrid.transform.childCount; i++)
		{
			if (formationGrid.transform.GetChild(i).GetComponent<HeroIcon>() != null && RePlayer.Instance.PlayerData.formation.Contains(formationGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData))
			{
				// rename the GameObject
				formationGrid.transform.GetChild(i).name = RePlayer.Instance.PlayerData.formation.IndexOf(formationGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData).ToString("00");
			}
			else
			{
				Destroy(formationGrid.transform.GetChild(i).gameObject);
			}
		}

		for (int i = 0; i < backupGrid.transform.childCount; i++)
		{
			if (RePlayer.Instance.PlayerData.backup.Contains(backupGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData))
			{
				backupGrid.transform.GetChild(i).name = RePlayer.Instance.PlayerData.backup.IndexOf(backupGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData).ToString("00");
			}
			else
			{
				Destroy(backupGrid.transform.GetChild(i).gameObject);
			}
		}

		// Only the backup grid gets missing icons added here; in this class, formation icons are
		// created only by BuildMenu.
		for (int i = 0; i < RePlayer.Instance.PlayerData.backup.Count; i++)
		{
			bool hasHeroIcon = false;
			for (int j = 0; j < backupGrid.transform.childCount; j++)
			{
				if (backupGrid.transform.GetChild(j).GetComponent<HeroIcon>().heroData == RePlayer.Instance.PlayerData.backup[i])
				{
					hasHeroIcon = true;
					break;
				}
			}
			if (!hasHeroIcon)
			{
				GameObject newHeroTab = NGUITools.AddChild(backupGrid, heroPrefab);
				newHeroTab.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.backup[i];
			}
		}

		RefreshHeroListBackground();

		// Both grids lay out again on their next update, and the scroll bar is forced to match the
		// new content size. AllHeroDetailDirty flags hero details for a refresh.
		formationGrid.GetComponent<UIGrid>().repositionNow = true;
		backupGrid.GetComponent<UIGrid>().repositionNow = true;
		backupScrollBar.GetComponent<UIScrollBar>().ForceUpdate();

		RePlayer.Instance.AllHeroDetailDirty = true;
	}

	public void ShowBackupButtonClicked()
	{
		// Toggles the backup panel. The arrow tween direction is read after the SetActive calls:
		// it plays forward when the backup grid ends up visible and backward when hidden.
		backupContainer.SetActive(!backupContainer.activeInHierarchy);
		backupScrollBar.SetActive(!backupScrollBar.activeInHierarchy);
		showBackupButton.GetComponent<TweenRotation>().Play(backupGrid.activeInHierarchy);
		gridDirty = true;
		RefreshHeroListBackground();
	}

	public void UnshowBackup()
	{
		// Does nothing when the backup panel is already hidden, so repeated calls do not replay
		// the tween.
		if (backupContainer.activeInHierarchy)
		{
			backupContainer.SetActive(false);
			backupScrollBar.SetActive(false);
			showBackupButton.GetComponent<TweenRotation>().Play(backupGrid.activeInHierarchy);
			gridDirty = true;
			RefreshHeroListBackground();
		}
	}

	public void RefreshHeroListBackground()
	{
		// Tweens only the y scale, starting from the current scale, so an interrupted tween
		// continues from where it stopped. Equal heights skip the tween.
		float backScale = GetBackScale();
		if (background.transform.localScale.y != backScale)
		{
			background.GetComponent<TweenScale>().from = background.transform.localScale;
			background.GetComponent<TweenScale>().to = new Vector3(background.transform.localScale.x, backScale, background.transform.localScale.z);
			background.GetComponent<TweenScale>().ResetToBeginning();
			background.GetComponent<TweenScale>().PlayForward();
		}
	}

	private float GetBackScale()
	{
		// 1.9 when the backup grid shows and 1 otherwise; these are the y scales the background
		// tweens between.
		if (backupGrid.activeInHierarchy)
		{
			return 1.9f;
		}
		return 1f;
	}
}
