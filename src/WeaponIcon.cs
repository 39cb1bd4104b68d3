/*
 * Refreshes one NGUI weapon slot every frame from weaponData and weaponIconType. With no weapon,
 * the slot hides itself and its labels. Otherwise it fills in the icon, rarity colours, badges and
 * enhance level from child objects found by name. Press events send the weapon to RePlayer or
 * WorkShopUIController depending on the slot type, and hovering an equip slot clears the weapon's
 * new flag.
 */
using UnityEngine;

public class WeaponIcon : MonoBehaviour
{
    public WeaponIconType weaponIconType;
    public ReWeaponData weaponData;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A slot counts as empty when it has no data or a null or empty weapon name. Its frame is
        // hidden by alpha and its collider is turned off so it takes no input.
        if (weaponData == null || weaponData.name == null || weaponData.name == string.Empty)
        {
            GetComponent<UISprite>().alpha = 0f;
            GetComponent<Collider>().enabled = false;
            // The Icon child is looked up without a null check, as EnhanceLv is later. Both must
            // exist, while the other children are optional.
            transform.Find("Icon").GetComponent<UISprite>().enabled = false;
            if (transform.Find("Name") != null)
            {
                transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
            }
            if (transform.Find("Type") != null)
            {
                transform.Find("Type").GetComponent<UILabel>().text = string.Empty;
            }
        }
        else
        {
            // The plain icon type is display only, so it never takes clicks.
            if (weaponIconType != WeaponIconType.icon)
            {
                GetComponent<Collider>().enabled = true;
            }
            else
            {
                GetComponent<Collider>().enabled = false;
            }
            if (transform.Find("BackBox") != null)
            {
                if (weaponIconType == WeaponIconType.equip || weaponIconType == WeaponIconType.shop ||
                    weaponIconType == WeaponIconType.enhance || weaponIconType == WeaponIconType.unequip || weaponIconType == WeaponIconType.show)
                {
                    transform.Find("BackBox").gameObject.SetActive(true);
                    if (UICamera.hoveredObject == gameObject)
                    {
                        // The hover tint comes from the rarity table, except rarity 2, which uses
                        // gray. weaponData.rareLv is used as an index into rareData, so it must be
                        // within range.
                        transform.Find("BackBox").GetComponent<UISprite>().color = weaponData.rareLv == 2 ? Color.gray : ReGameController.Instance.rareData[weaponData.rareLv].rareColor;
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
            GetComponent<UISprite>().color = ReGameController.Instance.rareData[weaponData.rareLv].rareColor; 
            transform.Find("Icon").GetComponent<UISprite>().enabled = true;
            // Sprites are named by weapon ID padded to three digits, so 7 becomes "007" and 123
            // stays "123".
            transform.Find("Icon").GetComponent<UISprite>().spriteName = weaponData.weaponID.ToString("000");
            transform.Find("Icon").GetComponent<UISprite>().MakePixelPerfect();
            if (weaponIconType == WeaponIconType.unequip)
            {
                // Runs after MakePixelPerfect each frame, so unequip slots always show the icon at
                // 1.35 times scale.
                transform.Find("Icon").localScale = Vector3.one * 1.35f;
            }
            if (transform.Find("Name") != null)
            {
                if (weaponIconType != WeaponIconType.icon)
                {
                    transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
                }
                else
                {
                    transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
                }
            }
            if (transform.Find("Type") != null)
            {
                if (weaponIconType != WeaponIconType.icon)
                {
                    transform.Find("Type").GetComponent<UILabel>().text = string.Empty;
                }
                else
                {
                    transform.Find("Type").GetComponent<UILabel>().text = string.Empty;
                }
            }
            if (transform.Find("SpeRareDec") != null)
            {
                // Only rarity 6 shows this decoration. The active check means SetActive is called
                // only when the state actually changes.
                if (weaponData.rareLv == 6 && !transform.Find("SpeRareDec").gameObject.activeInHierarchy)
                {
                    transform.Find("SpeRareDec").gameObject.SetActive(true);
                }
                else if (weaponData.rareLv != 6 && transform.Find("SpeRareDec").gameObject.activeInHierarchy)
                {
                    transform.Find("SpeRareDec").gameObject.SetActive(false);
                }
            }
            if (transform.Find("NowEquip") != null)
            {
                // Compares by reference, so the badge shows only when the hero being shown holds
                // this exact weapon object.
                if (weaponIconType == WeaponIconType.equip && RePlayer.Instance.nowShowHero != null && RePlayer.Instance.nowShowHero.weapon == weaponData)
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
                if (weaponIconType == WeaponIconType.equip || weaponIconType == WeaponIconType.enhance)
                {
                    // Shows the localised name of the hero holding the weapon. When no hero holds
                    // it, the label is hidden through alpha.
                    if (weaponData.equipHero != null && weaponData.equipHero != string.Empty)
                    {
                        transform.Find("Equiped").GetComponent<UILabel>().alpha = 1f;
                        transform.Find("Equiped").GetComponent<UILabel>().text = LTLocalization.GetText(weaponData.equipHero);
                    }
                    else
                    {
                        transform.Find("Equiped").GetComponent<UILabel>().alpha = 0f;
                    }
                }
                else
                {
                    transform.Find("Equiped").GetComponent<UILabel>().alpha = 0f;
                }
            }
            if (transform.Find("New") != null)
            {
                // Only equip slots show the badge, and OnHover clears isNew, so the badge goes
                // away after the first hover.
                transform.Find("New").GetComponent<UISprite>().alpha = (weaponIconType == WeaponIconType.equip && weaponData.isNew) ? 1 : 0;
            }
            // Level 0 shows nothing and level 3 shows "+3".
            transform.Find("EnhanceLv").GetComponent<UILabel>().text = weaponData.enhanceLv == 0 ? string.Empty : "+" + weaponData.enhanceLv.ToString();

            // In the enhance list, this dims any other slot holding the same weapon as the current
            // enhance target. The disable comes after the collider was enabled earlier in this
            // frame, so it wins for the frame.
            if (weaponIconType == WeaponIconType.enhance && WorkShopUIController.Instance.enhanceTarget.GetComponent<WeaponIcon>().weaponData == weaponData && gameObject != WorkShopUIController.Instance.enhanceTarget)
            {
                GetComponent<UISprite>().alpha = 0.2f;
                GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// NGUI calls this on both hover start and hover end, and either call clears the new flag.
    /// </summary>
    void OnHover(bool isOver)
    {
        if (weaponIconType == WeaponIconType.equip)
        {
            weaponData.isNew = false;
        }
    }

    void OnPress(bool bpress)
    {
        // Acts only on press down while the left button is held, and ignores empty slots.
        if (bpress && Input.GetMouseButton(0) && weaponData != null)
        {
            if (weaponIconType == WeaponIconType.equip)
            {
                // A normal cursor equips the weapon. Any other cursor type discards it instead.
                if (CursorManager.Instance.cursorType == CursorType.normal)
                {
                    RePlayer.Instance.EquipItem(weaponData, transform.position);
                }
                else
                {
                    RePlayer.Instance.AbandonItem(weaponData);
                }
            }
            else if (weaponIconType == WeaponIconType.unequip)
            {
                RePlayer.Instance.UnEquipItem(weaponData, transform.position);
            }
            else if (weaponIconType == WeaponIconType.enhance)
            {
                WorkShopUIController.Instance.EnhanceIconClicked(weaponData);
            }
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
