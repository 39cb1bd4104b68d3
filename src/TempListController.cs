/*
 * Slides a temporary item list and its toggle button in and out, and fills the list with
 * display-only weapon, armor or decoration icons. Update shows the button only while the local map
 * is active and AreaGameStartController is disabled. Leaving that state slides the button back and
 * closes an open list through TempListButtonClicked. The two bool flags record the current state,
 * so each tween plays only on a change.
 */
using UnityEngine;

public class TempListController : MonoBehaviour
{

    private static TempListController _instance;

    public static TempListController Instance
    {
        get { return _instance; }
    }

    public bool tempListShow = false;

    public GameObject table;

    public bool tempListButtonShowed = false;
    public GameObject tempListButton;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (ReGameController.Instance.localMap.activeInHierarchy
            && !AreaGameStartController.Instance.enabled)
        {
            if (!tempListButtonShowed)
            {
                tempListButtonShowed = true;
                tempListButton.GetComponent<TweenPosition>().PlayForward();
            }
        }
        else
        {
            if (tempListButtonShowed)
            {
                tempListButtonShowed = false;
                tempListButton.GetComponent<TweenPosition>().PlayReverse();
            }

            if (tempListShow)
            {
                TempListButtonClicked();
            }
        }
    }

    public void TempListButtonClicked()
    {
        tempListShow = !tempListShow;
        // Play(true) runs the tween forward to open and Play(false) runs it in reverse to close,
        // so scale and position always follow tempListShow.
        GetComponent<TweenScale>().Play(tempListShow);
        GetComponent<TweenPosition>().Play(tempListShow);
        table.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// 想要获得的新物品，都可以进入这个列表看看
    /// </summary>
    public void AddNewTempIcon(ReWeaponData weaponData)
    {
        // Each icon is built in show mode and bound to the data. The table is then asked to
        // relayout so the new entry is placed.
        GameObject nowTempIcon = NGUITools.AddChild(table, RePrefabController.Instance.weaponIconPrefab);
        nowTempIcon.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.show;
        nowTempIcon.GetComponent<WeaponIcon>().weaponData = weaponData;
        table.GetComponent<UITable>().repositionNow = true;
    }

    public void AddNewTempIcon(ReArmorData armorData)
    {
        GameObject nowTempIcon = NGUITools.AddChild(table, RePrefabController.Instance.armorIconPrefab);
        nowTempIcon.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.show;
        nowTempIcon.GetComponent<ArmorIcon>().armorData = armorData;
        table.GetComponent<UITable>().repositionNow = true;
    }

    public void AddNewTempIcon(ReDecorationData decorationData)
    {
        GameObject nowTempIcon = NGUITools.AddChild(table, RePrefabController.Instance.decorationIconPrefab);
        nowTempIcon.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.show;
        nowTempIcon.GetComponent<DecorationIcon>().decorationData = decorationData;
        table.GetComponent<UITable>().repositionNow = true;
    }

    public void ClearTempList()
    {
        // Destroy only removes objects at the end of the frame, so childCount stays the same
        // during the loop and every child gets destroyed.
        for (int i = 0; i < table.transform.childCount; i++)
        {
            Destroy(table.transform.GetChild(i).gameObject);
        }
    }
}
