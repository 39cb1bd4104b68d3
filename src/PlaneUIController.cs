/*
 * Runs the plane skill panel. Each frame, Update reads the shared world data in ReGameController
 * and the player's items in RePlayer. It then rewrites the skill cooldown display and, for the
 * four parts found as children named "0" to "3" under parts, their level, effect, cost and
 * upgrade-button state. The button handlers change that same world data, so the next Update shows
 * any upgrade or use. Instance is only set in Awake, so other code must not read it before this
 * object has awoken.
 */
using UnityEngine;

public class PlaneUIController : MonoBehaviour {
    /// <summary>
    /// Holds the most recently awoken controller, reassigned on every Awake.
    /// </summary>
    private static PlaneUIController _instance;

    public GameObject parts;

    public static PlaneUIController Instance
    {
        get
        {
            return _instance;
        }
    }
    
	void Awake () {
        _instance = this;
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        parts.transform.Find("Skill").GetComponent<SimpleDetailText>().text = ReGameController.Instance.GetScanDescribe(false);

        // A positive cooldown shows a fill overlay equal to the remaining cd divided by the base
        // cooldown in hours. For example, a base of 2 days gives 48, so cd 24 fills half, and
        // Mathf.Min caps the fill at 1 when cd is larger than the base.
        if (ReGameController.Instance.worldData.planeSkillData.cd > 0)
        {
            parts.transform.Find("Skill").Find("State").GetComponent<UILabel>().text = ReGameController.Instance.GetScanCDText(false);
            parts.transform.Find("Skill").Find("CdCover").GetComponent<UISprite>().alpha = 1;
            parts.transform.Find("Skill").Find("CdCover").GetComponent<UISprite>().fillAmount = Mathf.Min((ReGameController.Instance.worldData.planeSkillData.cd/(GlobalData.PlaneSkillBaseCdDay*24f)),1);
            parts.transform.Find("Skill").Find("HighLight").GetComponent<UISprite>().alpha = 0;
        }
        else
        {
            parts.transform.Find("Skill").Find("State").GetComponent<UILabel>().text = LTLocalization.GetText("可使用");
            parts.transform.Find("Skill").Find("CdCover").GetComponent<UISprite>().alpha = 0;
            parts.transform.Find("Skill").Find("HighLight").GetComponent<UISprite>().alpha = 0;
        }

        // Each part's resource label is the child named 10 plus the part index, so part 2 uses
        // "12".
        for (int i = 0; i < 4; i++)
        {
            Transform part=parts.transform.Find(i.ToString());
            part.Find("Lv").GetComponent<UILabel>().text = "Lv."+ReGameController.Instance.worldData.planeSkillData.partLv[i];
            // The effect percent is the per-level rate times the current level, prefixed with the
            // NGUI colour tag for black.
            part.Find("Effect").GetComponent<UILabel>().text = "[000000]" + LTLocalization.GetText(GlobalData.PlanePartEffectText[i]) + GlobalData.PlaneSkillPartAddRate[i] * ReGameController.Instance.worldData.planeSkillData.partLv[i] + "%";
            
            //升级消耗的资源
            part.Find("Upgrade").Find("Resource").Find((10 + i).ToString()).GetComponent<UILabel>().text = "x" + GetUpgradeSkillCost(ReGameController.Instance.worldData.planeSkillData.partLv[i]);
            
            // isActive starts true and any failed check below clears it, so the button is enabled
            // only when resource 0 covers the cost and neither level cap is reached.
            bool isActive = true;
            #region 资源够不够
            if (RePlayer.Instance.HaveItem(new GetResource(0, GetUpgradeSkillCost(ReGameController.Instance.worldData.planeSkillData.partLv[i]))))
            {
                part.Find("Upgrade").Find("Resource").Find((10 + i).ToString()).GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                isActive = false;
                part.Find("Upgrade").Find("Resource").Find((10 + i).ToString()).GetComponent<UILabel>().color = Color.red;
            }
            #endregion

            // Level 60 is checked first as the hard cap. Below it, the cap is 10 times one more
            // than camp building 5's level, so building level 2 allows up to level 30.
            if (ReGameController.Instance.worldData.planeSkillData.partLv[i] >= 60)
            {
                isActive = false;
                part.Find("Upgrade").Find("Label").GetComponent<UILabel>().alpha = 1;
                part.Find("Upgrade").Find("Label").GetComponent<UILabel>().color = Color.green;
                part.Find("Upgrade").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("最大");
                part.Find("Upgrade").Find("Resource").Find((10 + i).ToString()).GetComponent<UILabel>().alpha = 0;
            }
            else if(ReGameController.Instance.worldData.planeSkillData.partLv[i] >= 10*(ReGameController.Instance.worldData.campBuildingLv[5]+1))
            {
                isActive = false;
                part.Find("Upgrade").Find("Label").GetComponent<UILabel>().alpha = 1;
                part.Find("Upgrade").Find("Label").GetComponent<UILabel>().color = Color.red;
                part.Find("Upgrade").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("建筑等级不足");
                part.Find("Upgrade").Find("Resource").Find((10 + i).ToString()).GetComponent<UILabel>().alpha = 0;
            }
            else
            {
                part.Find("Upgrade").Find("Label").GetComponent<UILabel>().alpha = 0;
            }

            
            part.Find("Upgrade").GetComponent<UIButton>().isEnabled = isActive;
        }
	}

    int GetCostResource(int lv)
    {
        return lv;
    }

    /// <summary>
    /// 点击技能按键
    /// </summary>
    public void SkillButtonClicked()
    {
        // The click only acts when the cooldown has run out and otherwise does nothing.
        if (ReGameController.Instance.worldData.planeSkillData.cd <= 0)
        {
            ReGameController.Instance.campBuildingController[5].BuildingButtonPressed();
            MapButtonFuc.Instance.MapButtonClicked();
            ReGameController.Instance.ShowBuildingSkillButtonHighLight("ScanButton");
        }
    }

    public void UpgradeButtonClicked(GameObject buttonClicked)
    {
        // Holding left Shift tries five upgrades. Each pass rechecks the cost and the building cap
        // against the level just raised, so from level 3 with enough resource it spends 8, 9, 10,
        // 11 and 12.
        int upgradeNum = Input.GetKey(KeyCode.LeftShift) ? 5 : 1;
        // The button's parent must be named with the part index, because int.Parse throws on a
        // non-numeric name.
        int partNum = int.Parse(buttonClicked.transform.parent.name);
        for (int i = 0; i < upgradeNum; i++)
        {
            if (RePlayer.Instance.HaveItem(new GetResource(0, GetUpgradeSkillCost(ReGameController.Instance.worldData.planeSkillData.partLv[partNum]))) && ReGameController.Instance.worldData.planeSkillData.partLv[partNum] < 10 * (ReGameController.Instance.worldData.campBuildingLv[5] + 1))
            {
                RePlayer.Instance.CostItem(new GetResource(0, GetUpgradeSkillCost(ReGameController.Instance.worldData.planeSkillData.partLv[partNum])), false);
                ReGameController.Instance.worldData.planeSkillData.partLv[partNum] += 1;
                // Parts 2 and 3 also raise the player's scan and spy rates by their percent rate
                // turned into a fraction, matching the percent shown in Update.
                if (partNum == 2)
                {
                    RePlayer.Instance.PlayerData.scanRate += 0.01f * GlobalData.PlaneSkillPartAddRate[2];
                }
                else if (partNum == 3)
                {
                    RePlayer.Instance.PlayerData.spyRate += 0.01f * GlobalData.PlaneSkillPartAddRate[3];
                }
            }
        }
        // The sound plays even when no upgrade passed its checks.
        NGUITools.PlaySound(Resources.Load("Sound/MachineLittle") as AudioClip, 0.5f);
    }

    public int GetUpgradeSkillCost(int partLv)
    {
        // Cost starts at 5 and grows by one per level, so level 0 costs 5 and level 10 costs 15.
        return 5 + partLv;
    }

}
