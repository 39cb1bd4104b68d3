/*
 * Refreshes an NGUI item slot every frame from armorData according to armorIconType. With no data
 * or an empty name, the slot is hidden and cannot be clicked. Otherwise it sets the rarity colours
 * and icon sprite, and updates each optional child found by name: highlight box, equipped markers,
 * recipe state, exp bar, new flag and enhance level. OnPress sends clicks to the player or the
 * workshop depending on the slot type.
 */
using UnityEngine;

public class ArmorIcon : MonoBehaviour {
	public ArmorIconType armorIconType;
	public ReArmorData armorData;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Empty slots fade out and lose their collider, so OnPress never fires for them.
		if (armorData == null || armorData.name == null || armorData.name == string.Empty) 
		{
			GetComponent<UISprite>().alpha = 0;
			GetComponent<Collider>().enabled = false;
			transform.Find ("Icon").GetComponent<UISprite> ().enabled = false;
			if(transform.Find("Type") != null)
			{
			transform.Find ("Type").GetComponent<UILabel> ().text = string.Empty;
			}
			return;
		} 
		else 
		{
			// Plain icon slots are display-only; every other type can be clicked.
			if(armorIconType != ArmorIconType.icon)
				GetComponent<Collider>().enabled = true;
			else
				GetComponent<Collider>().enabled = false;

			if(transform.Find("BackBox") != null )
			{
			if(armorIconType == ArmorIconType.equip ||  armorIconType == ArmorIconType.shop || armorIconType == ArmorIconType.recipe || armorIconType == ArmorIconType.enhance || armorIconType == ArmorIconType.unequip|| armorIconType == ArmorIconType.show)
			{
				transform.Find("BackBox").gameObject.SetActive(true);
				if(UICamera.hoveredObject == gameObject)
				{
					// When hovered, the box takes the rarity colour, except rareLv 2, which uses
					// gray; otherwise it stays white.
					transform.Find("BackBox").GetComponent<UISprite>().color = (armorData.rareLv == 2)? Color.gray : ReGameController.Instance.rareData[armorData.rareLv].rareColor;
				}
				else
				{
					transform.Find("BackBox").GetComponent<UISprite>().color = Color.white;
				}
			}
			else
			{
				transform.Find("BackBox").gameObject.SetActive(false);
			}
			}

			GetComponent<UISprite> ().color = ReGameController.Instance.rareData [armorData.rareLv].rareColor;
			transform.Find ("Icon").GetComponent<UISprite> ().enabled = true;
			// The localized random-quality text is stripped so that such items share the base
			// item's sprite.
			transform.Find ("Icon").GetComponent<UISprite> ().spriteName = armorData.name.Replace (LTLocalization.GetText("随机品质"), string.Empty);
			transform.Find ("Icon").GetComponent<UISprite> ().MakePixelPerfect ();

			if (armorIconType == ArmorIconType.unequip) 
			{
				transform.Find ("Icon").localScale = Vector3.one * 1.35f;
			}

			if(transform.Find("Type") != null)
			{
				transform.Find ("Type").GetComponent<UILabel> ().text = string.Empty;
			}

			if (transform.Find ("NowEquip") != null) 
			{
				// Compared by reference: only the exact object the shown hero wears gets the
				// marker.
				if(armorIconType == ArmorIconType.equip && RePlayer.Instance.nowShowHero != null && RePlayer.Instance.nowShowHero.armor == armorData)
				{
					transform.Find ("NowEquip").gameObject.SetActive (true);
				}
				else
				{
					transform.Find ("NowEquip").gameObject.SetActive (false);
				}
			}

			if (transform.Find ("Equiped") != null) 
			{
				if(armorIconType == ArmorIconType.equip ||  armorIconType == ArmorIconType.enhance)
				{
					
					if(armorData.equipHero != null && armorData.equipHero != string.Empty)
					{
						transform.Find ("Equiped").GetComponent<UILabel>().alpha = 1;
						transform.Find ("Equiped").GetComponent<UILabel> ().text = LTLocalization.GetText (armorData.equipHero);
					}
					else
					{
						transform.Find ("Equiped").GetComponent<UILabel>().alpha = 0;
					}

				}
				else
				{
					transform.Find ("Equiped").GetComponent<UILabel>().alpha = 0;
				}
			}

			if(transform.Find("RecipeIcon") != null)
			{
				if(armorIconType == ArmorIconType.recipe)
				{
					// Green or red depending on whether the player holds the craft resource.
					if (RePlayer.Instance.HaveItem(armorData.craftResource)) 
					{
						transform.Find ("RecipeIcon").GetComponent<UISprite> ().color = GlobalData.PositiveColor;
					}
					else
					{
						transform.Find ("RecipeIcon").GetComponent<UISprite> ().color = GlobalData.NegativeColor;
					}
					transform.Find ("RecipeIcon").GetComponent<UISprite>().alpha = 0.75f;
				}
				else
				{
					transform.Find ("RecipeIcon").GetComponent<UISprite>().alpha = 0;
				}
			}

			if (transform.Find ("SpeRareDec") != null) 
			{
				// The decoration for rareLv 6 is toggled only when its active state differs from
				// what is wanted.
				if (armorData.rareLv == 6 && !transform.Find ("SpeRareDec").gameObject.activeInHierarchy) 
				{
					transform.Find ("SpeRareDec").gameObject.SetActive (true);
				} 
				else if (armorData.rareLv != 6 && transform.Find ("SpeRareDec").gameObject.activeInHierarchy) {
					transform.Find ("SpeRareDec").gameObject.SetActive (false);
				}
			}

			if (transform.Find ("ExpBar") != null && armorIconType == ArmorIconType.recipe) 
			{
				// Experience is treated as a percentage; e.g. 45 gives slider 0.45 and a label
				// ending in "45%". This branch needs a BarBack child beside ExpBar.
				int exp = RePlayer.Instance.PlayerData.armorExp[armorData.armorID];

				transform.Find ("ExpBar").gameObject.SetActive (true);
				transform.Find ("BarBack").gameObject.SetActive (true);
				transform.Find ("ExpBar").GetComponent<UISlider> ().value = exp / 100f;
				transform.Find ("BarBack").GetComponent<SimpleDetailText> ().text = LTLocalization.GetText("熟练度") + exp + "%";
			}

			if (transform.Find ("New") != null) 
			{
				transform.Find ("New").GetComponent<UISprite> ().alpha = (armorIconType == ArmorIconType.equip && armorData.isNew)? 1:0;
			}

			if (transform.Find ("EnhanceLv") != null) 
			{
				transform.Find ("EnhanceLv").GetComponent<UILabel> ().text = (armorData.enhanceLv == 0)? string.Empty : "+"+armorData.enhanceLv.ToString();
			}
				
			// In the enhance list, the copy of the armor currently in the enhance target slot is
			// dimmed to 0.2 and made unclickable; the target slot itself is left alone.
			if (armorIconType == ArmorIconType.enhance && WorkShopUIController.Instance.enhanceTarget.GetComponent<ArmorIcon> ().armorData == armorData && transform.gameObject != WorkShopUIController.Instance.enhanceTarget ) 
			{
				GetComponent<UISprite>().alpha = 0.2f;
				GetComponent<BoxCollider> ().enabled = false;
			}

			// Same dimming for the recipe whose armor is shown in the CraftOut slot.
			if (armorIconType == ArmorIconType.recipe && WorkShopUIController.Instance.armor.transform.Find ("CraftOut").GetComponent<ArmorIcon> ().armorData == armorData && transform != WorkShopUIController.Instance.armor.transform.Find ("CraftOut") ) 
			{
				GetComponent<UISprite>().alpha = 0.2f;
				GetComponent<BoxCollider> ().enabled = false;
			}
		}
	}

	/// <summary>
	/// Fires on both hover in and hover out, clearing the new flag for inventory slots.
	/// </summary>
	void OnHover(bool isOver)
	{
		if (armorIconType == ArmorIconType.equip) 
		{
			armorData.isNew = false;
		}
	}


	/// <summary>
	/// Acts only on press-down with the left button held. Equip slots equip with the normal cursor
	/// and abandon the item under any other cursor type.
	/// </summary>
	void OnPress(bool bpress)
	{
		if (bpress && Input.GetMouseButton (0) && armorData != null) 
		{
			
				if (armorIconType == ArmorIconType.equip) 
				{	
					if(CursorManager.Instance.cursorType == CursorType.normal)
					{
						RePlayer.Instance.EquipItem (armorData, this.transform.position);
					}
					else
					{
						RePlayer.Instance.AbandonItem (armorData);
					}
				}
				else if(armorIconType == ArmorIconType.unequip)
				{
					RePlayer.Instance.UnEquipItem (armorData, this.transform.position);
				}
				else if(armorIconType == ArmorIconType.recipe)
				{
					WorkShopUIController.Instance.ShowArmorRecipe (armorData);
				}
				else if(armorIconType == ArmorIconType.enhance)
				{
					WorkShopUIController.Instance.EnhanceIconClicked (armorData);
				}

		}
	}

	public void DestroySelf()
	{
		Destroy (this.gameObject);
	}
}
