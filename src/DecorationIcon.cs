/*
 * Keeps a decoration slot widget in sync with its ReDecorationData every frame, and turns presses
 * on it into equip, drop, unequip or recipe actions. Update hides everything when there is no data
 * or the name is empty. Otherwise it colors the frame by rarity and turns each optional child on
 * or off according to decorationIconType. Children are found by name each frame, and most are
 * skipped when absent, so one script can serve several prefab layouts.
 */
using UnityEngine;

public class DecorationIcon : MonoBehaviour
{
    public DecorationIconType decorationIconType;
    public ReDecorationData decorationData;

    private void Update()
    {
        // An unset slot counts as empty: the frame goes transparent and unclickable, and the icon
        // and type label are cleared, so a reused widget shows nothing from its previous item.
        if (decorationData == null || decorationData.name == null || decorationData.name == string.Empty)
        {
            GetComponent<UISprite>().alpha = 0;
            GetComponent<Collider>().enabled = false;
            transform.Find("Icon").GetComponent<UISprite>().enabled = false;
            if (transform.Find("Type") != null)
            {
                transform.Find("Type").GetComponent<UILabel>().text = string.Empty;
            }
        }
        else
        {
            // Every type except the plain icon accepts clicks; the recipe check at the end can
            // switch the collider off again for this frame.
            if (decorationIconType != DecorationIconType.icon)
            {
                GetComponent<Collider>().enabled = true;
            }
            else
            {
                GetComponent<Collider>().enabled = false;
            }
            if (transform.Find("BackBox") != null)
            {
                if (decorationIconType == DecorationIconType.equip ||
                    decorationIconType == DecorationIconType.shop ||
                    decorationIconType == DecorationIconType.recipe ||
                    decorationIconType == DecorationIconType.unequip ||
                    decorationIconType == DecorationIconType.show)
                {
                    transform.Find("BackBox").gameObject.SetActive(true);
                    // While hovered, the back box takes the rarity color, except rarity level 2,
                    // which is drawn gray; otherwise it stays white.
                    if (UICamera.hoveredObject == gameObject)
                    {
                        transform.Find("BackBox").GetComponent<UISprite>().color = decorationData.rareLv == 2 ? Color.gray : ReGameController.Instance.rareData[decorationData.rareLv].rareColor;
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
            // rareLv indexes rareData directly, so it must lie within that array for every
            // decoration shown.
            GetComponent<UISprite>().color = ReGameController.Instance.rareData[decorationData.rareLv].rareColor;
            transform.Find("Icon").GetComponent<UISprite>().enabled = true;
            transform.Find("Icon").GetComponent<UISprite>().spriteName = GlobalData.DecorationTypeName[decorationData.decorationType];
            transform.Find("Icon").GetComponent<UISprite>().MakePixelPerfect();
            // Applied after MakePixelPerfect, so unequip icons end up at three quarters of the
            // icon's pixel-perfect size.
            if (decorationIconType == DecorationIconType.unequip)
            {
                transform.Find("Icon").localScale = Vector3.one * 0.75f;
            }
            if (transform.Find("Type") != null)
            {
                transform.Find("Type").GetComponent<UILabel>().text = string.Empty;
            }
            if (transform.Find("NowEquip") != null)
            {
                // The current-equip marker appears only in the equip list, and only when the hero
                // on display already holds this exact decoration object.
                if (decorationIconType == DecorationIconType.equip && RePlayer.Instance.nowShowHero != null &&
                    RePlayer.Instance.nowShowHero.decoration.Contains(decorationData))
                {
                    transform.Find("NowEquip").gameObject.SetActive(true);
                }
                else
                {
                    transform.Find("NowEquip").gameObject.SetActive(false);
                }
            }
            if (transform.Find("Equiped") != null)
            {
                // Shows the localized name of the hero wearing the item; the label is hidden by
                // alpha rather than deactivated.
                if (decorationIconType == DecorationIconType.equip && decorationData.equipHero != null && decorationData.equipHero != string.Empty)
                {
                    transform.Find("Equiped").GetComponent<UILabel>().alpha = 1;
                    transform.Find("Equiped").GetComponent<UILabel>().text = LTLocalization.GetText(decorationData.equipHero);
                }
                else
                {
                    transform.Find("Equiped").GetComponent<UILabel>().alpha = 0;
                }
            }
            if (transform.Find("RecipeIcon") != null)
            {
                if (decorationIconType == DecorationIconType.recipe)
                {

                    // The recipe marker is tinted positive when the player holds the craft
                    // resource and negative when not.
                    if (RePlayer.Instance.HaveItem(decorationData.craftResource))
                    {
                        transform.Find("RecipeIcon").GetComponent<UISprite>().color = GlobalData.PositiveColor;
                    }
                    else
                    {
                        transform.Find("RecipeIcon").GetComponent<UISprite>().color = GlobalData.NegativeColor;
                    }
                    transform.Find("RecipeIcon").GetComponent<UISprite>().alpha = 0.75f;
                }
                else
                {
                    transform.Find("RecipeIcon").GetComponent<UISprite>().alpha = 0;
                }
            }
            if (transform.Find("SpeRareDec") != null)
            {
                // Activation changes only when it differs from the wanted state, so rarity 6 items
                // get the special object without it being reactivated every frame.
                if (decorationData.rareLv == 6 && !transform.Find("SpeRareDec").gameObject.activeInHierarchy)
                {
                    transform.Find("SpeRareDec").gameObject.SetActive(true);
                }
                else if (decorationData.rareLv != 6 && transform.Find("SpeRareDec").gameObject.activeInHierarchy)
                {
                    transform.Find("SpeRareDec").gameObject.SetActive(false);
                }
            }
            
            if (transform.Find("ExpBar") != null && decorationIconType == DecorationIconType.recipe)
            {
                // Proficiency is stored per rarity starting at rarity 2, hence the offset: a
                // rarity 2 recipe reads index 0. With Exp 45, the slider shows 0.45 and the label
                // ends in 45%.
                int Exp = RePlayer.Instance.PlayerData.decorationExp[decorationData.rareLv - 2];
                transform.Find("ExpBar").gameObject.SetActive(true);
                transform.Find("BarBack").gameObject.SetActive(true);
                transform.Find("ExpBar").GetComponent<UISlider>().value = Exp / 100.0f;
                transform.Find("BarBack").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("熟练度") + Exp + "%";
            }
            if (transform.Find("New") != null)
            {
                transform.Find("New").GetComponent<UISprite>().alpha = (decorationIconType == DecorationIconType.equip && decorationData.isNew ? 1 : 0);
            }
            if (decorationIconType == DecorationIconType.recipe)
            {
                // A recipe already loaded into the workshop's CraftOut slot is dimmed to 0.2 and
                // made unclickable in the list, while the CraftOut icon itself is left alone. This
                // runs after the collider was enabled above, so it wins for the frame.
                if (WorkShopUIController.Instance.armor.transform.Find("CraftOut").GetComponent<DecorationIcon>().decorationData == decorationData && transform != WorkShopUIController.Instance.armor.transform.Find("CraftOut"))
                {
                    GetComponent<UISprite>().alpha = 0.2f;
                    GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }

    private void OnHover(bool isOver)
    {
        // isOver isn't checked, so both entering and leaving an equip-list item clear its new
        // flag.
        if (decorationIconType == DecorationIconType.equip)
        {
            decorationData.isNew = false;
        }
    }

    private void OnPress(bool bpress)
    {
        // Acts on press-down only, and only while the left mouse button is held.
        if (bpress && Input.GetMouseButton(0))
        {
            if (decorationData != null)
            {
                if (decorationIconType == DecorationIconType.equip)
                {
                    // With the normal cursor a press equips the item from the icon's position; any
                    // other cursor mode drops it instead.
                    if (CursorManager.Instance.cursorType == CursorType.normal)
                    {
                        RePlayer.Instance.EquipItem(decorationData, transform.position);
                    }
                    else
                    {
                        RePlayer.Instance.AbandonItem(decorationData);
                    }
                }
                else if (decorationIconType == DecorationIconType.unequip)
                {
                    RePlayer.Instance.UnEquipItem(decorationData, transform.position);
                }
                else if (decorationIconType == DecorationIconType.recipe)
                {
                    WorkShopUIController.Instance.ShowDecorationRecipe(decorationData);
                }
            }
        }
    }

    /// <summary>
    /// Destroys the whole icon GameObject, not just this component.
    /// </summary>
    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
