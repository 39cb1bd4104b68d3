/*
 * Keeps an NGUI grid of item icons in step with the player's weapons, armors or decorations,
 * whichever list type is active, and drives the sort button and the sell, throw and recover-sale
 * buttons. RefreshList compares the grid's children with the player's current list and sets
 * nextRefreshMenu to 2. Update then calls RefreshMenu on the next two frames. RefreshMenu renames
 * every icon to a sort key through FreshSortType, applies the GridSetting for the list type and
 * asks the UIGrid to reposition. ChangeListType clears and rebuilds the grid when the tab changes.
 * Awake publishes the last-awoken instance through Instance.
 */
using UnityEngine;

public class TotalList : MonoBehaviour {
	public ListType nowListType;
	public ListSortType sortType;

	public RePlayer playerScript;
	public GameObject grid;
	public GameObject sortTypeButton;
	
	/// <summary>
	/// Set from outside; Update clears it before calling RefreshList, so a request made during that
	/// refresh is handled on the next frame.
	/// </summary>
	public bool listDirty;//是否需要刷新

	/// <summary>
	/// Indexed by (int)nowListType, so it needs one entry for each ListType value in enum order.
	/// </summary>
	public GridSetting[] gridSetting;

	/// <summary>
	/// Frame countdown. While it is above zero, each Update lowers it by one and calls RefreshMenu.
	/// </summary>
	public int nextRefreshMenu=0;
	public UISprite ThrowButton;
	public UISprite SellButton;
	public UISprite RecoverSellButton;

	static TotalList _instance;

	public static TotalList Instance {
		get {
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		
	}

	void OnEnable () {

		RefreshList();
	}
	
	// Update is called once per frame
	void Update () {
		// Campbuilding level index 4 at 0 or above shows the sell sprite and hides the throw
		// sprite. Below 0 (for example -1) it does the reverse; only alpha changes, both stay
		// active.
		if(ReGameController.Instance.worldData.campBuildingLv[4]>=0)
		{
			SellButton.alpha=1;
			ThrowButton.alpha=0;
		}else
		{
			SellButton.alpha=0;
			ThrowButton.alpha=1;
		}
		// The recover button is shown while any of the three temporary sold-item slots holds
		// something.
		if(ReGameController.Instance.tempSellWeapon==null&&ReGameController.Instance.tempSellArmor==null
		&&ReGameController.Instance.tempSellDecoration==null)
		{
			RecoverSellButton.gameObject.SetActive(false);
		}else
		{
			RecoverSellButton.gameObject.SetActive(true);
		}
		// Rewritten every frame from the localized SortTypeText cell for the current list and sort
		// type, so it follows sortType even after FreshSortType skips ahead.
		sortTypeButton.transform.Find("Label").GetComponent<UILabel>().text=LTLocalization.GetText(GlobalData.SortTypeText[(int)nowListType,(int)sortType]);
		if(listDirty)
		{
			listDirty=false;
			RefreshList();
		}
		
		
		// Starting from 2, this runs RefreshMenu on two consecutive frames and then stops.
		if(nextRefreshMenu>0)
		{
			nextRefreshMenu--;
			RefreshMenu();
		}
	}

	/// <summary>刷新菜单</summary>
	public void RefreshMenu()
	{
		// Names must be rewritten before repositionNow is set, because the names are the keys the
		// grid is ordered by.
		FreshSortType();

		grid.transform.localPosition=gridSetting[(int)nowListType].pos;
		grid.GetComponent<UIGrid>().cellWidth=gridSetting[(int)nowListType].cellWidth;
		grid.GetComponent<UIGrid>().cellHeight=gridSetting[(int)nowListType].cellHeight;
		grid.GetComponent<UIGrid>().maxPerLine=gridSetting[(int)nowListType].columnLimit;
		// Requests a layout pass with the new cell size and column limit; the scroll view's bars
		// and position are updated afterwards to match.
		grid.GetComponent<UIGrid>().repositionNow=true;
		GetComponent<UIScrollView>().UpdateScrollbars();
		GetComponent<UIScrollView>().UpdatePosition();
	}

	/// <summary>刷新List</summary>
	public void RefreshList()
	{
		switch(nowListType)
		{
			case ListType.WeaponType:
				//从背包删除不在背包内的武器
				for(int i=grid.transform.childCount-1;i>=0;i--)
				{
					if(!playerScript.PlayerData.weapons.Contains(grid.transform.GetChild(i).GetComponent<WeaponIcon>().weaponData))
					{
						Destroy(grid.transform.GetChild(i).gameObject);
					}
				}
				//将背包内的新武器添加至菜单
				for(int i=0;i<playerScript.PlayerData.weapons.Count;i++)
				{
					bool found=false;
					for(int j=0;j<grid.transform.childCount;j++)
					{
						if(grid.transform.GetChild(j).GetComponent<WeaponIcon>().weaponData==
						playerScript.PlayerData.weapons[i])
						{
							found=true;
							break;
						}
					}
					if(!found)
					{
						// AddChild instantiates the prefab under the grid. The data is assigned
						// right after instantiation, before the icon's own Start would run.
						GameObject g=NGUITools.AddChild(grid,RePrefabController.Instance.weaponIconPrefab);
						g.GetComponent<WeaponIcon>().weaponData=playerScript.PlayerData.weapons[i];
					}
				}

			break;
			case ListType.ArmorType:
				//从背包删除不在背包内的防具
				for(int i=grid.transform.childCount-1;i>=0;i--)
				{
					if(!playerScript.PlayerData.armors.Contains(grid.transform.GetChild(i).GetComponent<ArmorIcon>().armorData))
					{
						Destroy(grid.transform.GetChild(i).gameObject);
					}
				}
				//将背包内的新防具添加至菜单
				for(int i=0;i<playerScript.PlayerData.armors.Count;i++)
				{
					bool found=false;
					for(int j=0;j<grid.transform.childCount;j++)
					{
						if(grid.transform.GetChild(j).GetComponent<ArmorIcon>().armorData==
						playerScript.PlayerData.armors[i])
						{
							found=true;
							break;
						}
					}
					if(!found)
					{
						GameObject g=NGUITools.AddChild(grid,RePrefabController.Instance.armorIconPrefab);
						g.GetComponent<ArmorIcon>().armorData=playerScript.PlayerData.armors[i];
					}
				}
			break;
			case ListType.DecorationType:
				//从背包删除不在背包内的饰品
				for(int i=grid.transform.childCount-1;i>=0;i--)
				{
					if(!playerScript.PlayerData.decorations.Contains(grid.transform.GetChild(i).GetComponent<DecorationIcon>().decorationData))
					{
						Destroy(grid.transform.GetChild(i).gameObject);
					}
				}
				//将背包内的新饰品添加至菜单
				for(int i=0;i<playerScript.PlayerData.decorations.Count;i++)
				{
					bool found=false;
					for(int j=0;j<grid.transform.childCount;j++)
					{
						if(grid.transform.GetChild(j).GetComponent<DecorationIcon>().decorationData==
						playerScript.PlayerData.decorations[i])
						{
							found=true;
							break;
						}
					}
					if(!found)
					{
						GameObject g=NGUITools.AddChild(grid,RePrefabController.Instance.decorationIconPrefab);
						g.GetComponent<DecorationIcon>().decorationData=playerScript.PlayerData.decorations[i];
					}
				}
			break;
		}
		nextRefreshMenu=2;//同时循环两帧刷新，以便物品顺序刷新正确。
	}

	/// <summary>刷新当前物品排列方式的字符串</summary>
	public void FreshSortType()
	{
		// Moves past sort types whose text cell is empty for this list type, wrapping from the
		// last enum value to GetTime. The wrap assumes ListSortType values run 0 to count-1. At
		// least one non-empty cell per list type is needed for this loop to end.
		while(GlobalData.SortTypeText[(int)nowListType,(int)sortType]==string.Empty)
		{
			sortType=(int)sortType==System.Enum.GetNames(typeof(ListSortType)).Length-1?ListSortType.GetTime:sortType+1;
		}
		// Each name becomes a sort key followed by getTime as a tie-breaker. The fixed-width
		// formats make text order follow numeric order: Lv 7 becomes "007" and Score 12.34 becomes
		// "0012.3", each with getTime appended.
		for(int i=0;i<grid.transform.childCount;i++)
		{
			switch(nowListType)
			{
				case ListType.WeaponType:
					// This break leaves the list-type switch, so a child without the matching icon
					// component keeps its name.
					if(grid.transform.GetChild(i).GetComponent<WeaponIcon>()==null)
					{
						break;
					}
					switch(sortType)
					{
						case ListSortType.GetTime:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<WeaponIcon>().weaponData.getTime;
							break;
						case ListSortType.Dps:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<WeaponIcon>().weaponData.Score.ToString("0000.0");
							break;
						case ListSortType.Lv:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<WeaponIcon>().weaponData.lv.ToString("000");
							break;
						case ListSortType.RareLv:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<WeaponIcon>().weaponData.rareLv.ToString();
							break;
						case ListSortType.Value:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<WeaponIcon>().weaponData.value.ToString("00000");
							break;
					}
					// Appended after the key, so items with equal keys are ordered by getTime.
					grid.transform.GetChild(i).name+=grid.transform.GetChild(i).GetComponent<WeaponIcon>().weaponData.getTime;
				break;
				case ListType.ArmorType:
					if(grid.transform.GetChild(i).GetComponent<ArmorIcon>()==null)
					{
						break;
					}
					switch(sortType)
					{
						case ListSortType.GetTime:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<ArmorIcon>().armorData.getTime;
							break;
						case ListSortType.Dps:
							// Under the Dps sort type, armors are keyed on def, formatted like a
							// weapon's Score.
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<ArmorIcon>().armorData.def.ToString("0000.0");
							break;
						case ListSortType.Lv:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<ArmorIcon>().armorData.lv.ToString("000");
							break;
						case ListSortType.RareLv:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<ArmorIcon>().armorData.rareLv.ToString();
							break;
						case ListSortType.Value:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<ArmorIcon>().armorData.value.ToString("00000");
							break;
					}
					grid.transform.GetChild(i).name+=grid.transform.GetChild(i).GetComponent<ArmorIcon>().armorData.getTime;
				break;
				case ListType.DecorationType:
					if(grid.transform.GetChild(i).GetComponent<DecorationIcon>()==null)
					{
						break;
					}
					switch(sortType)
					{
						case ListSortType.GetTime:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<DecorationIcon>().decorationData.getTime;
							break;
						// For decorations, Dps and Lv set no key, so the getTime below is appended
						// to the existing name.
						case ListSortType.Dps:
							break;
						case ListSortType.Lv:
							break;
						case ListSortType.RareLv:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<DecorationIcon>().decorationData.rareLv.ToString();
							break;
						case ListSortType.Value:
							grid.transform.GetChild(i).name=grid.transform.GetChild(i).GetComponent<DecorationIcon>().decorationData.value.ToString("00000");
							break;
					}
					grid.transform.GetChild(i).name+=grid.transform.GetChild(i).GetComponent<DecorationIcon>().decorationData.getTime;
				break;
			}
		}
	}

	/// <summary>排序按钮被点击</summary>
	public void SortTypeButtonClicked()
	{
		// Steps to the next sort type and wraps from the last value to GetTime. RefreshMenu's
		// FreshSortType then skips any type with no text for this list.
		if((int)sortType==System.Enum.GetNames(typeof(ListSortType)).Length-1)
		{
			ChangeSortType(ListSortType.GetTime);
		}else
		{
			ChangeSortType((ListSortType)((int)sortType+1));
		}
	}

	/// <summary>改变当前排列类型</summary>
	void ChangeSortType(ListSortType result)
	{
		sortType=result;
		RefreshMenu();
	}
	
	/// <summary>改变列表类型</summary>
	public void ChangeListType(GameObject ButtonClicked)
	{
		// UIToggle.current is the toggle that raised the event. Being switched off, clicking the
		// tab that is already active, or an unknown button name all return without rebuilding.
		if(UIToggle.current.value==true)
		{
			ListType nowType=nowListType;
			switch(ButtonClicked.name)
			{
				case "WeaponTab":
					nowListType=ListType.WeaponType;
					break;
				case "ArmorTab":
					nowListType=ListType.ArmorType;
					break;
				case "ItemTab":
					nowListType=ListType.DecorationType;
					break;
			}
			if(nowType==nowListType)
			{
				return;
			}			
		}else
		{
			return;
		}
		// A full rebuild replaces the diffing used by RefreshList. Old children are destroyed at
		// frame end, after the new icons for the chosen list are added.
		GetComponent<UIScrollView>().ResetPosition();
		for(int i=0;i<grid.transform.childCount;i++)
		{
			GameObject t=grid.transform.GetChild(i).gameObject;
			Destroy(t);
		}
		switch(nowListType)
		{
			case ListType.WeaponType:
				for(int i=0;i<playerScript.PlayerData.weapons.Count;i++)
				{
					GameObject t=NGUITools.AddChild(grid,RePrefabController.Instance.weaponIconPrefab);

					t.GetComponent<WeaponIcon>().weaponData=playerScript.PlayerData.weapons[i];
				}
			break;
			case ListType.ArmorType:
				for(int i=0;i<playerScript.PlayerData.armors.Count;i++)
				{
					GameObject t=NGUITools.AddChild(grid,RePrefabController.Instance.armorIconPrefab);

					t.GetComponent<ArmorIcon>().armorData=playerScript.PlayerData.armors[i];
				}
			break;
			case ListType.DecorationType:
				for(int i=0;i<playerScript.PlayerData.decorations.Count;i++)
				{
					GameObject t=NGUITools.AddChild(grid,RePrefabController.Instance.decorationIconPrefab);

					t.GetComponent<DecorationIcon>().decorationData=playerScript.PlayerData.decorations[i];
				}
			break;
		}
		// Switching tabs discards the pending sale, so Update hides the recover button.
		ReGameController.Instance.ClearTempSellData();
		GetComponent<UIScrollView>().ResetPosition();
		// Has the same effect as the end of RefreshList: RefreshMenu runs on the next two frames
		// to sort and lay out the new icons.
		nextRefreshMenu=2;
	}
	
	/// <summary>改变光标类型被点击时</summary>
	public void ChangeCursorTypeButtonClicked(GameObject changeButton)
	{
		// The button's name must parse as an integer, otherwise int.Parse throws a
		// FormatException.
		CursorManager.Instance.ChangeCursorType(int.Parse(changeButton.name));
	}

	/// <summary>取回最近售卖装备被点击</summary>
	public void RecoverSellButtonClicked()
	{
		// Refunding the sale costs tempSellMoney of resource 0. Only the first non-null slot,
		// checked in the order weapon, armor, decoration, is returned. Afterwards all temp sale
		// data is cleared.
		if(RePlayer.Instance.HaveItem(new GetResource(0,ReGameController.Instance.tempSellMoney)))
		{
			RePlayer.Instance.CostItem(new GetResource(0,ReGameController.Instance.tempSellMoney));
			//复活售卖物
			if(ReGameController.Instance.tempSellWeapon!=null)
			{
				RePlayer.Instance.GetWeapon(ReGameController.Instance.tempSellWeapon,false);
			}else if(ReGameController.Instance.tempSellArmor!=null)
			{
				RePlayer.Instance.GetArmor(ReGameController.Instance.tempSellArmor,false);
			}else if(ReGameController.Instance.tempSellDecoration!=null)
			{
				RePlayer.Instance.GetDecoration(ReGameController.Instance.tempSellDecoration,false);
			}
			ReGameController.Instance.ClearTempSellData();
			NGUITools.PlaySound(Resources.Load("Sound/MaterialLittle") as AudioClip);
		}else
		{
			// On failure nothing is changed; the code only shows a localized message at the mouse
			// and plays an error sound.
			ReGameController.Instance.ShowTextOnMouse(LTLocalization.GetText("金钱不足"));
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
		}
	}
}
