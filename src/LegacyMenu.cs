/*
 * Shows the legacy-point upgrade grid from stored preference data: the point total, and for each
 * of eight upgrades its name, level, medal and next cost. The grid is refreshed on enable and
 * whenever the panel is opened. The level-up button only shows a notice, so the stored values are
 * never changed here.
 */
using UnityEngine;

public class LegacyMenu : MonoBehaviour
{
    public UILabel legacyNum;
    public GameObject legacyLvGrid;
    public Color legacyColor;

    void OnEnable()
    {
        RefreshMenu();
    }

    public void RefreshMenu()
    {
        // The point total is read from the "LegacyPoint" key, and each level from a "LegacyLevel"
        // key with the upgrade index appended.
        legacyNum.text =  "x" + ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPoint");

        // The grid children are named "0".."7" and match the first eight entries of
        // GlobalData.LegacyUpdateText.
        for (int i = 0; i < 8; i++)
        {
            legacyLvGrid.transform.Find(i.ToString()).Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(GlobalData.LegacyUpdateText[i]);
            int lv = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel" + i);
            legacyLvGrid.transform.Find(i.ToString()).Find("Lv").GetComponent<UILabel>().text = LTLocalization.GetText("等级") + lv;
            // The medal suffix is the level divided by 5, rounded up and capped at 4: level 0
            // gives 0, 7 gives 2, 20 and above give 4.
            legacyLvGrid.transform.Find(i.ToString()).Find("Medal").GetComponent<UISprite>().spriteName = GlobalData.LegacyUpdateText[i] + Mathf.Min(4, Mathf.CeilToInt(lv / 5.0f));
            legacyLvGrid.transform.Find(i.ToString()).Find("Medal").GetComponent<UISprite>().MakePixelPerfect();
            // Upgrade 0 is excluded from the cap, so only upgrades 1–7 show "Max" at level 20.
            // Upgrade 0 always shows a cost.
            if (i > 0 && ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel" + i) >= 20 )
            {
                legacyLvGrid.transform.Find(i.ToString()).Find("Cost").GetComponent<UILabel>().text = "Max";
                legacyLvGrid.transform.Find(i.ToString()).Find("Cost").GetComponent<UILabel>().color = legacyColor;
                legacyLvGrid.transform.Find(i.ToString()).Find("+").gameObject.SetActive(false);
            }
            else if (ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPoint") >= ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel" + i) + 1)
            {
                legacyLvGrid.transform.Find(i.ToString()).Find("Cost").GetComponent<UILabel>().text = "x" + (ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel" + i) + 1).ToString();
                legacyLvGrid.transform.Find(i.ToString()).Find("Cost").GetComponent<UILabel>().color = legacyColor;
                legacyLvGrid.transform.Find(i.ToString()).Find("+").GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                legacyLvGrid.transform.Find(i.ToString()).Find("Cost").GetComponent<UILabel>().text = "x" + (ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel" + i) + 1).ToString();
                legacyLvGrid.transform.Find(i.ToString()).Find("Cost").GetComponent<UILabel>().color = Color.red;
                legacyLvGrid.transform.Find(i.ToString()).Find("+").GetComponent<UIButton>().isEnabled = false;
            }
        }
    }

    /// <summary>
    /// Shows the not-yet-available notice and the wrong-click sound whichever button is passed.
    /// </summary>
    public void LvupButtonClicked(GameObject buttonClicked)
    {
        StartMenu.Instance.ShowTextOnMouse(LTLocalization.GetText("试玩版暂不开放，敬请期待"), false);
        NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
    }

    public void LegacyButtonClicked()
    {
        // Same open/close tween toggle as the info panel. Opening also refreshes the grid so the
        // figures are current.
        if (GetComponent<UISprite>().alpha == 0 || !gameObject.activeInHierarchy)
        {
            NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip);
            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }
            GetComponent<TweenAlpha>().PlayForward();
            GetComponent<TweenScale>().PlayForward();
            GetComponent<TweenPosition>().PlayForward();

            RefreshMenu();
        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 0.6f);
            GetComponent<TweenAlpha>().PlayReverse();
            GetComponent<TweenScale>().PlayReverse();
            GetComponent<TweenPosition>().PlayReverse();
        }
    }
}
