/*
 * Drives one medicine slot in the UI. Every frame, Update redraws the slot from medData and the
 * player's stock, and hides and disables it when it holds no named medicine. The medIconType field
 * decides which count text, recipe marker and click action apply. OnPress either hands the
 * medicine to the player or opens its recipe in the hospital UI. OnHover previews, on the shown
 * hero's wound bars, how much this medicine would cure.
 */
using DG.Tweening;
using UnityEngine;

public class MedIcon : MonoBehaviour
{
    public MedIconType medIconType;

    public ReMedicineData medData;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // A null name and an empty name both count as an empty slot, so both fall to the else
        // branch that hides the icon and turns off its collider.
        if (medData != null && medData.name != null && medData.name != string.Empty)
        {
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<UISprite>().alpha = 1;
            transform.Find("Icon").GetComponent<UISprite>().spriteName = medData.name;
            // The background tint comes from rareData indexed by the medicine level, so lv must be
            // a valid index into that list.
            GetComponent<UISprite>().color = ReGameController.Instance.rareData[medData.lv].rareColor;

            //设定物品的数量

            switch (medIconType)
            {
                case MedIconType.use:
                    transform.Find("Num").GetComponent<UILabel>().text = medData.itemNum + string.Empty;
                    break;
                case MedIconType.recipe:
                    break;
                case MedIconType.recipeResource:
                    // Shows needed against held; for example, itemNum 2 while the player holds 5
                    // of that medicine gives "2/5".
                    transform.Find("Num").GetComponent<UILabel>().text = medData.itemNum + "/" + RePlayer.Instance.GetMedNum(medData.name);
                    break;
                case MedIconType.show:
                    transform.Find("Num").GetComponent<UILabel>().text = medData.itemNum + string.Empty;
                    break;
                case MedIconType.shop:
                    transform.Find("Num").GetComponent<UILabel>().alpha = 0;
                    break;
            }

            //设定物品的临时，合成等效果图标
            if (transform.Find("TempIcon") != null)
            {
                if (RePlayer.Instance.PlayerData.tempMeds.Contains(medData))
                {
                    transform.Find("TempIcon").gameObject.SetActive(true);
                }
                else
                {
                    transform.Find("TempIcon").gameObject.SetActive(false);
                }
            }

            if (transform.Find("RecipeIcon") != null)
            {
                // Level 0 medicines never show a recipe marker. Other recipe icons are tinted
                // positive or negative by whether the player holds their craftResource, at 0.75
                // alpha.
                if (medIconType == MedIconType.recipe && medData.lv != 0)
                {
                    if (RePlayer.Instance.HaveItem(medData.craftResource))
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

            //开启合成后，将左侧药品列表降低透明度，无法交互
            if (medIconType == MedIconType.recipe && HospitalUIController.Instance.med.transform.Find("CraftOut").GetComponent<MedIcon>().medData == medData && transform != HospitalUIController.Instance.med.transform.Find("CraftOut"))
            {
                // This runs after the slot was enabled above, so it overrides that every frame.
                // The list copy of the medicine now in the CraftOut slot is faded to 0.2 and made
                // unclickable, while the CraftOut icon itself keeps full alpha.
                GetComponent<UISprite>().alpha = 0.2f;
                GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<UISprite>().alpha = 0;
        }
    }

    void OnPress(bool bpress)
    {
        // bpress is true only on the press, not on the release, and the mouse check limits the
        // action to the left button.
        if (bpress && Input.GetMouseButton(0) && medData != null)
        {
            if (medIconType == MedIconType.use)
            {
                RePlayer.Instance.UseMed(medData);
            }
            else if (medIconType == MedIconType.recipe)
            {
                if (medData.lv == 0)
                {
                    // Level 0 medicines have no recipe, so the click only gives text feedback at
                    // the mouse and an error sound.
                    ReGameController.Instance.ShowTextOnMouse("基础药品无法合成");
                    NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
                }
                else
                {
                    HospitalUIController.Instance.ShowMedRecipe(medData);
                }
            }
        }
    }

    /// <summary>
    /// Declared without the hover flag, so the same refresh runs whichever way the hover state
    /// changes.
    /// </summary>
    void OnHover()
    {
        RefreshMedCureBar(medData);
    }




    void RefreshMedCureBar(ReMedicineData med)
    {
        //只有展示英雄成功后才运行，避免出现bug
        HeroData heroData = RePlayer.Instance.nowShowHero;
        if (heroData != null)
        {
            Transform ItemsMenu = RePlayer.Instance.heroDetails.transform.Find("RightMenu").Find("IllMenu");

            // Each bar's y scale is the smaller of the cure amount and the current wound, both
            // divided by 100. With recoverWound.Infect at -30 and a wound of 20, the scale is
            // min(0.3, 0.2) = 0.2, so the bar never shows more cure than there is wound.
            ItemsMenu.Find("Infect").Find("curebar").localScale = new Vector3(1, Mathf.Min(-med.recoverWound.Infect / 100f, heroData.woundState.Infect / 100f), 1);
            ItemsMenu.Find("Injury").Find("curebar").localScale = new Vector3(1, Mathf.Min(-med.recoverWound.Injury / 100f, heroData.woundState.Injury / 100f), 1);
            ItemsMenu.Find("Fracture").Find("curebar").localScale = new Vector3(1, Mathf.Min(-med.recoverWound.Fracture / 100f, heroData.woundState.Fracture / 100f), 1);
        }
    }
}
