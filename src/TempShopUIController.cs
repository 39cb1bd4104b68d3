/*
 * Holds one stock list per ShopType, fills each list at most once until cleared, and draws the
 * current list into an NGUI grid of icon children. ShowShopItem runs GenerateShopItem only when
 * that type's flag is unset, then RefreshShopItem reuses, creates or destroys icons for up to six
 * items, then plays the opening tweens. ClearShopItem resets every flag and empties every list, so
 * the next ShowShopItem for any type builds new stock. BuyButtonClicked reads an index from the
 * clicked button's parent name and passes the matching item from the list for nowShopType to
 * RePlayer. Awake sets the singleton and sizes the flag array, so it must run before the other
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商店界面的内容
/// 
/// </summary>
public class TempShopUIController : MonoBehaviour
{
    /// <summary>
    /// Parent of the shop icons; it must carry a UIGrid, because RefreshShopItem sets its
    /// repositionNow flag after each rebuild.
    /// </summary>
    public GameObject shopGrid;
    /// <summary>
    /// Passed to ReGameController.RefreshShopSlot together with the shown type each time the list
    /// is redrawn.
    /// </summary>
    public Transform shopSlot;

    /// <summary>
    /// 判断是否已经生成对应的商品列表，已有则不再生成新货物
    /// </summary>
    public bool[] shopItemGenerated;

    /// <summary>
    /// Type currently drawn in the grid; RefreshShopItem compares against it to decide whether old
    /// icons can be reused, and BuyButtonClicked uses it to pick the list to buy from.
    /// </summary>
    public ShopType nowShopType;

    /// <summary>
    /// Grid child i shows entry i of the list for the shown type, and a buy index is used directly
    /// as an index into that list.
    /// </summary>
    public List<ReWeaponData> weaponShopItem;
    public List<ReArmorData> armorShopItem;
    public List<ReDecorationData> decorationShopItem;
    public List<ReMedicineData> medShopItem;
    public List<HeroData> heroShopItem;
    public List<CarPartData> carPartRecipeShopItem;
    public List<CarWeaponData> carWeaponRecipeShopItem;
    public List<ReFoodData> foodRecipeShopItem;

    /// <summary>
    /// Set by the most recent Awake; other code reaches the shop only through this.
    /// </summary>
    public static TempShopUIController Instance
    {
        get { return _instance; }
    }
    private static TempShopUIController _instance;

    void Awake()
    {
        _instance = this;

        // One flag per ShopType name, indexed by (int)shopType, so each ShopType value cast to int
        // must be below the number of names.
        shopItemGenerated = new bool[System.Enum.GetNames(typeof(ShopType)).Length];
    }

    /// <summary>
    /// 移动位置时清空商店商品
    /// </summary>
    public void ClearShopItem()
    {
        // With every flag false, the next ShowShopItem for any type calls GenerateShopItem again.
        for (int i = 0; i < shopItemGenerated.Length; i++)
        {
            shopItemGenerated[i] = false;
        }
        // Emptying the lists matters because GenerateShopItem writes discount and valueAddRate
        // through index i counted from 0, which reaches the item just added only when the list
        // started empty.
        weaponShopItem.Clear();
        armorShopItem.Clear();
        decorationShopItem.Clear();
        medShopItem.Clear();
        heroShopItem.Clear();
        carPartRecipeShopItem.Clear();
        carWeaponRecipeShopItem.Clear();
        foodRecipeShopItem.Clear();
    }

    /// <summary>
    /// 生成商品列表
    /// </summary>
    /// <param name="shopType"></param>
    public void GenerateShopItem(ShopType shopType, int num, float value)
    {
        // The flag is set before generation, so ShowShopItem will not generate this type again
        // even if the list ends up short.
        shopItemGenerated[(int)shopType] = true;
        // Both levels are scaled by value; for example treasureLv 4 with value 1.5 gives 6.
        float treasureLv = ReGameController.Instance.worldData.playerPoint.treasureLv * value;
        float dangerLv = ReGameController.Instance.worldData.playerPoint.dangerLv * value;
        switch (shopType)
        {
            //武器类
            case ShopType.WeaponType:
                for (int i = 0; i < num; i++)
                {
                    // The weapon level is a random float around treasureLv; with treasureLv 6 it
                    // lies between 5 and 7. value is passed on again as well.
                    weaponShopItem.Add(ReGameController.Instance.WeaponGenerator(Random.Range(treasureLv - 1, treasureLv + 1), value, true));
                    weaponShopItem[i].discount = ReGameController.GetRandomDiscount();
                    // Bought goods get valueAddRate 1 here and in the armor, decoration, medicine
                    // and hero cases; the recipe cases below use 0.
                    weaponShopItem[i].valueAddRate = 1;
                }
                break;
            //防具类
            case ShopType.ArmorType:
                for (int i = 0; i < num; i++)
                {
                    // Two rounded random ints; with treasureLv 6 the first range is 1.8 to 7
                    // (rounding to 2..7) and the second is 1.8 to 4 (rounding to 2..4).
                    armorShopItem.Add(ReGameController.Instance.ArmorGenerator(Mathf.RoundToInt(Random.Range(treasureLv * 0.3f, 4 + treasureLv * 0.5f)), Mathf.RoundToInt(Random.Range(treasureLv * 0.3f, 1 + treasureLv * 0.5f)), true));
                    armorShopItem[i].discount = ReGameController.GetRandomDiscount();
                    armorShopItem[i].valueAddRate = 1;
                }
                break;
            //装饰类
            case ShopType.DecorationType:
                for (int i = 0; i < num; i++)
                {
                    // With treasureLv 6 the range is 2.7 to 6, so the rounded argument is 3..6.
                    decorationShopItem.Add(ReGameController.Instance.DecorationGenerator(Mathf.RoundToInt(Random.Range(treasureLv * 0.45f, 3 + treasureLv * 0.5f)), true));
                    decorationShopItem[i].discount = ReGameController.GetRandomDiscount();
                    decorationShopItem[i].valueAddRate = 1;
                }
                break;
            //药品类
            case ShopType.MedType:
                for (int i = 0; i < num; i++)
                {
                    // value scales this range a second time, on top of treasureLv; with treasureLv
                    // 6 and value 1.5 the upper bound is (3 + 1) * 1.5 = 6, so the argument is
                    // 0..6.
                    medShopItem.Add(ReGameController.Instance.MedGenerator(Mathf.RoundToInt(Random.Range(0, (treasureLv * 0.5f + 1) * value))));
                    medShopItem[i].discount = ReGameController.GetRandomDiscount();
                    medShopItem[i].valueAddRate = 1;
                }
                break;
            //市政厅的英雄列表
            case ShopType.HeroType:
                for (int i = 0; i < num; i++)
                {
                    // Heroes use dangerLv instead; dangerLv 4 gives a range of 1 to 4, and
                    // dangerLv 12 gives 3 to 8, which the clamp cuts to 3..5. Heroes get no
                    // discount.
                    heroShopItem.Add(ReGameController.Instance.HeroGenerator(Mathf.Clamp(Mathf.RoundToInt(Random.Range(dangerLv * 0.5f * 0.5f, dangerLv * 0.5f + 2)), 1, 5), false));
                    heroShopItem[i].valueAddRate = 1;
                }
                break;
            //车辆配方列表
            case ShopType.CarPartRecipeType:
                // The recipe helpers choose the entries themselves, so the loop runs over the
                // returned count, which need not equal num.
                List<string> temp1 = LocalEventController.Instance.GetRandomCarPartRecipe(num, value);
                for (int i = 0; i < temp1.Count; i++)
                {
                    carPartRecipeShopItem.Add(ReGameController.Instance.CarPartGenerator(temp1[i]));
                    carPartRecipeShopItem[i].discount = ReGameController.GetRandomDiscount();
                    carPartRecipeShopItem[i].valueAddRate = 0;
                }
                break;

            //车辆武器配方列表
            case ShopType.CarWeaponRecipeType:
                List<string> temp2 = LocalEventController.Instance.GetRandomCarWeaponRecipe(num, value);
                for (int i = 0; i < temp2.Count; i++)
                {
                    carWeaponRecipeShopItem.Add(ReGameController.Instance.CarWeaponGenerator(temp2[i]));
                    carWeaponRecipeShopItem[i].discount = ReGameController.GetRandomDiscount();
                    carWeaponRecipeShopItem[i].valueAddRate = 0;
                }
                break;

            //药剂配方列表
            case ShopType.FoodRecipeType:
                // The returned food objects are stored as they are, so discount and valueAddRate
                // are written onto those same instances.
                List<ReFoodData> temp3 = LocalEventController.Instance.GetRandomFoodRecipe(num, value);
                for (int i = 0; i < temp3.Count; i++)
                {
                    foodRecipeShopItem.Add(temp3[i]);
                    foodRecipeShopItem[i].discount = ReGameController.GetRandomDiscount();
                    foodRecipeShopItem[i].valueAddRate = 0;
                }
                break;
        }
    }

    /// <summary>
    /// 展开商店界面
    /// </summary>
    /// <param name="shopType"></param>
    public void ShowShopItem(ShopType shopType, int num, float value)
    {
        // Stock for a type is built only on the first show after Awake or ClearShopItem; later
        // shows redraw the existing list.
        if (!shopItemGenerated[(int)shopType])
        {
            GenerateShopItem(shopType, num, value);
        }
        // The grid is filled before the scale and alpha tweens start, so the panel opens with its
        // icons in place.
        RefreshShopItem(shopType);
        GetComponent<TweenScale>().PlayForward();
        GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// 收起商店界面
    /// </summary>
    public void UnShowShopItem()
    {
        // Only the tweens are reversed; lists, flags and icon children stay, so reopening the same
        // type reuses them.
        GetComponent<TweenScale>().PlayReverse();
        GetComponent<TweenAlpha>().PlayReverse();
    }

    /// <summary>
    /// 刷新商店界面（不更改玩家的金钱数量）
    /// </summary>
    /// <param name="shopType"></param>
    public void RefreshShopItem(ShopType shopType)
    {
        bool clear = false;
        // Each type uses a different icon prefab, so switching type discards every existing child
        // instead of reusing it.
        if (nowShopType != shopType)
        {
            clear = true;
            // Walking backward keeps the remaining indexes valid while children are removed;
            // DestroyImmediate empties the grid at once, so the loop below sees childCount 0 and
            // creates fresh icons.
            for (int i = shopGrid.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(shopGrid.transform.GetChild(i).gameObject);
            }
        }

        nowShopType = shopType;

        // The -1 argument is passed as is.
        ReGameController.Instance.RefreshShopSlot(shopSlot, nowShopType, -1);

        //刷新列表
        GameObject tempGo = null;
        // At most six items are drawn; entries past index 5 in a list get no icon.
        for (int i = 0; i < 6; i++)
        {
            switch (shopType)
            {
                //武器类
                case ShopType.WeaponType:
                    // Slot i is filled when the list has an item there: an existing child is
                    // reused when the type has not changed, otherwise a new icon is added.
                    if (i < weaponShopItem.Count)
                    {
                        //因为根据图标制作顺序，武器可能的总数量比现有数量要多，如果现在还有多余的东西则销毁
                        if (!clear && i < shopGrid.transform.childCount)
                        {
                            tempGo = shopGrid.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            tempGo = NGUITools.AddChild(shopGrid, RePrefabController.Instance.weaponIconPrefab);
                        }
                        tempGo.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.shop;
                        tempGo.GetComponent<WeaponIcon>().weaponData = weaponShopItem[i];
                    }
                    else
                    {
                        // Slots past the end of the list lose their old child. Destroy is deferred
                        // to the end of the frame, so childCount and the later indexes stay the
                        // same for the rest of this loop.
                        if (i < shopGrid.transform.childCount)
                        {
                            Destroy(shopGrid.transform.GetChild(i).gameObject);
                        }
                        continue;
                    }
                    break;
                //防具类
                case ShopType.ArmorType:
                    // Same reuse, create or destroy steps as the weapon case, with the armor
                    // prefab and icon component.
                    if (i < armorShopItem.Count)
                    {
                        if (!clear && i < shopGrid.transform.childCount)
                        {
                            tempGo = shopGrid.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            tempGo = NGUITools.AddChild(shopGrid, RePrefabController.Instance.armorIconPrefab);
                        }
                        tempGo.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.shop;
                        tempGo.GetComponent<ArmorIcon>().armorData = armorShopItem[i];
                    }
                    else
                    {
                        if (i < shopGrid.transform.childCount)
                        {
                            Destroy(shopGrid.transform.GetChild(i).gameObject);
                        }
                        continue;
                    }
                    break;
                //装饰类
                case ShopType.DecorationType:
                    // Same steps for decorations.
                    if (i < decorationShopItem.Count)
                    {
                        if (!clear && i < shopGrid.transform.childCount)
                        {
                            tempGo = shopGrid.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            tempGo = NGUITools.AddChild(shopGrid, RePrefabController.Instance.decorationIconPrefab);
                        }
                        tempGo.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.shop;
                        tempGo.GetComponent<DecorationIcon>().decorationData = decorationShopItem[i];
                    }
                    else
                    {
                        if (i < shopGrid.transform.childCount)
                        {
                            Destroy(shopGrid.transform.GetChild(i).gameObject);
                        }
                        continue;
                    }
                    break;
                //药品类
                case ShopType.MedType:
                    // Same steps for medicine.
                    if (i < medShopItem.Count)
                    {
                        if (!clear && i < shopGrid.transform.childCount)
                        {
                            tempGo = shopGrid.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            tempGo = NGUITools.AddChild(shopGrid, RePrefabController.Instance.medIconPrefab);
                        }
                        tempGo.GetComponent<MedIcon>().medIconType = MedIconType.shop;
                        tempGo.GetComponent<MedIcon>().medData = medShopItem[i];
                    }
                    else
                    {
                        if (i < shopGrid.transform.childCount)
                        {
                            Destroy(shopGrid.transform.GetChild(i).gameObject);
                        }
                        continue;
                    }
                    break;
                //英雄类
                case ShopType.HeroType:
                    // Same steps for heroes, using the hero prefab.
                    if (i < heroShopItem.Count)
                    {
                        if (!clear && i < shopGrid.transform.childCount)
                        {
                            tempGo = shopGrid.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            tempGo = NGUITools.AddChild(shopGrid, RePrefabController.Instance.heroIconPrefab);
                        }
                        tempGo.GetComponent<HeroIcon>().heroIconType = HeroIconType.shop;
                        tempGo.GetComponent<HeroIcon>().heroData = heroShopItem[i];
                    }
                    else
                    {
                        if (i < shopGrid.transform.childCount)
                        {
                            Destroy(shopGrid.transform.GetChild(i).gameObject);
                        }
                        continue;
                    }
                    break;
                //载具配方最新列表
                case ShopType.CarPartRecipeType:
                    // Recipe icons follow the same pattern, filled from the recipe lists built in
                    // GenerateShopItem.
                    if (i < carPartRecipeShopItem.Count)
                    {
                        if (!clear && i < shopGrid.transform.childCount)
                        {
                            tempGo = shopGrid.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            tempGo = NGUITools.AddChild(shopGrid, RePrefabController.Instance.carPartIconPrefab);
                        }
                        tempGo.GetComponent<CarPartIcon>().carPartIconType = CarPartIconType.shop;
                        tempGo.GetComponent<CarPartIcon>().carPartData = carPartRecipeShopItem[i];
                    }
                    else
                    {
                        if (i < shopGrid.transform.childCount)
                        {
                            Destroy(shopGrid.transform.GetChild(i).gameObject);
                        }
                        continue;
                    }
                    break;
                //载具武器配方最新列表
                case ShopType.CarWeaponRecipeType:
                    if (i < carWeaponRecipeShopItem.Count)
                    {
                        if (!clear && i < shopGrid.transform.childCount)
                        {
                            tempGo = shopGrid.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            tempGo = NGUITools.AddChild(shopGrid, RePrefabController.Instance.carWeaponIconPrefab);
                        }
                        tempGo.GetComponent<CarWeaponIcon>().carWeaponIconType = CarPartIconType.shop;
                        tempGo.GetComponent<CarWeaponIcon>().carWeaponData = carWeaponRecipeShopItem[i];
                    }
                    else
                    {
                        if (i < shopGrid.transform.childCount)
                        {
                            Destroy(shopGrid.transform.GetChild(i).gameObject);
                        }
                        continue;
                    }
                    break;
                //药剂配方最新列表
                case ShopType.FoodRecipeType:
                    // Food recipes use foodRecipePrefab and the FoodIcon component.
                    if (i < foodRecipeShopItem.Count)
                    {
                        if (!clear && i < shopGrid.transform.childCount)
                        {
                            tempGo = shopGrid.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            tempGo = NGUITools.AddChild(shopGrid, RePrefabController.Instance.foodRecipePrefab);
                        }
                        tempGo.GetComponent<FoodIcon>().foodIconType = FoodIconType.shop;
                        tempGo.GetComponent<FoodIcon>().foodData = foodRecipeShopItem[i];
                    }
                    else
                    {
                        if (i < shopGrid.transform.childCount)
                        {
                            Destroy(shopGrid.transform.GetChild(i).gameObject);
                        }
                        continue;
                    }
                    break;
            }
        }
        // Asks the UIGrid to lay out its children again, since icons were added or removed above.
        shopGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 购买按钮
    /// 直接与RePlayer进行沟通
    /// </summary>
    /// <param name="buttonClicked"></param>
    public void BuyButtonClicked(GameObject buttonClicked)
    {
        // The button's parent must be named with a plain integer; int.Parse throws FormatException
        // otherwise, and an index outside the list for nowShopType throws
        // ArgumentOutOfRangeException.
        int index = int.Parse(buttonClicked.transform.parent.name);
        // Buying always uses the list of the type last drawn, not the type the button was created
        // for.
        switch (nowShopType)
        {
            case ShopType.WeaponType:
                RePlayer.Instance.BuyItem(weaponShopItem[index]);
                break;
            case ShopType.ArmorType:
                RePlayer.Instance.BuyItem(armorShopItem[index]);
                break;
            case ShopType.DecorationType:
                RePlayer.Instance.BuyItem(decorationShopItem[index]);
                break;
            case ShopType.MedType:
                RePlayer.Instance.BuyItem(medShopItem[index]);
                break;
            case ShopType.HeroType:
                RePlayer.Instance.BuyItem(heroShopItem[index]);
                break;
            case ShopType.CarPartRecipeType:
                RePlayer.Instance.BuyItem(carPartRecipeShopItem[index]);
                break;
            case ShopType.CarWeaponRecipeType:
                RePlayer.Instance.BuyItem(carWeaponRecipeShopItem[index]);
                break;
            case ShopType.FoodRecipeType:
                RePlayer.Instance.BuyItem(foodRecipeShopItem[index]);
                break;
            // Any other value buys nothing.
            default:
                break;
        }
    }
}
