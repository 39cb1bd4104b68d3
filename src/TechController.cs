/*
 * Builds and keeps current an NGUI list of technology rows, one grid per camp building, from the
 * tech table in ReGameDataController, the player's tech levels in RePlayer and the building levels
 * in ReGameController. Awake registers the static Instance. Start does a first pass with init set,
 * so stars already earned appear without animation, and Update repeats the pass every frame so
 * labels, prices and button states follow changes in resources and levels. Each pass creates any
 * missing rows, then rewrites text, stars, costs and the upgrade button for every tech tied to an
 * active building grid. GetTechCost supplies the scaled price used both for display and for the
 * affordability checks.
 */
using System.Collections.Generic;
using UnityEngine;


public class TechController : MonoBehaviour
{
    /// <summary>
    /// Indexed in step with campBuildingDataBase and worldData.campBuildingLv: entry i is the
    /// UIGrid parent for building i's tech rows, and null or inactive entries are skipped.
    /// </summary>
    public List<GameObject> buildingTechGrid;
    private static TechController _instance;
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so it is null before any Awake has run.
    /// </summary>
    public static TechController Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }
 
    void Start()
    {
        RefreshTech(true);
    }
    void Update()
    {
        RefreshTech();
    }
    /// <summary>
    /// Returns a new list with one entry per base entry and the same sourceID, where num is scaled
    /// by (techLv + 1) and the player's techCost multiplier, then rounded. For example, num 10,
    /// techLv 2 and techCost 1.5 give 10 × 3 × 1.5 = 45. Callers pass the current level, so the
    /// price is for reaching the next one.
    /// </summary>
    public List<GetResource> GetTechCost(List<GetResource> baseCost,int techLv)
    {
        List<GetResource> result = new List<GetResource>();
        for (int i = 0; i < baseCost.Count; i++)
        {
            result.Add(new GetResource(baseCost[i].sourceID, Mathf.RoundToInt(baseCost[i].num * (techLv + 1) * RePlayer.Instance.PlayerData.techCost)));
        }
        return result;
    }

    public void RefreshTech()
    {
        RefreshTech(false);
    }

    /// <summary>
    /// init only decides whether newly shown stars play their TweenScale; everything else is
    /// rewritten the same way on every call.
    /// </summary>
    public void RefreshTech(bool init)
    {
        for (int i = 0; i < ReGameController.Instance.campBuildingDataBase.Count; i++)
        {
            if (buildingTechGrid[i] != null && buildingTechGrid[i].gameObject.activeInHierarchy)
            {
                for (int j = 0; j < ReGameDataController.Instance.reTechData.Count; j++)
                {
                    // A tech belongs to a building when its building field equals that building's
                    // name; j also indexes PlayerData.technologyLv.
                    if (ReGameDataController.Instance.reTechData[j].building == ReGameController.Instance.campBuildingDataBase[i].name)
                    {
                        // When Version equals Version.CheckVersion, techs whose name contains any
                        // of these three substrings are skipped here, and the icon line below uses
                        // one fixed sprite for every row.
                        if (ReGameDataController.Instance.Version == Version.CheckVersion && (ReGameDataController.Instance.reTechData[j].name.Contains("返利") || ReGameDataController.Instance.reTechData[j].name.Contains("翻译优化插件") || ReGameDataController.Instance.reTechData[j].name.Contains("高清通话设备")))
                        {
                            continue;
                        }
                        // Rows are named by the tech index j, so later passes find and reuse the
                        // existing row instead of adding a duplicate.
                        Transform child = buildingTechGrid[i].transform.Find(j.ToString());
                        if (child == null)
                        {
                            child = NGUITools.AddChild(buildingTechGrid[i], RePrefabController.Instance.techColumnPrefab).transform;
                            child.name = j.ToString();
                            // Asks the grid to lay out its children again so the new row takes its
                            // place.
                            buildingTechGrid[i].GetComponent<UIGrid>().repositionNow = true;
                        }
                        child.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(ReGameDataController.Instance.reTechData[j].name);
                        child.Find("TechIcon").GetComponent<UISprite>().spriteName = ReGameDataController.Instance.Version == Version.CheckVersion ? "CampBuildingIcon6" : ReGameDataController.Instance.reTechData[j].name;
                        child.Find("Describe").GetComponent<UILabel>().text = (ReGameDataController.Instance.reTechData[j].changePerLv > 0 ? LTLocalization.GetText("提升") : LTLocalization.GetText("降低")) + ": " + LTLocalization.GetText(ReGameDataController.Instance.reTechData[j].changeTarget);
                        // Values of 1 or more are shown as they are, and smaller ones as a
                        // percentage: 0.5 gives "+50%", 2 gives "+2", and -0.25 gives "-25%" with
                        // no plus, because the sign comes from ToString.
                        string describeText = LTLocalization.GetText("每级") + " " + LTLocalization.GetText(ReGameDataController.Instance.reTechData[j].changeTarget) + " " +
                            (ReGameDataController.Instance.reTechData[j].changePerLv > 0 ? "+" : string.Empty) +
                            (ReGameDataController.Instance.reTechData[j].changePerLv >= 1f ? ReGameDataController.Instance.reTechData[j].changePerLv.ToString() : (ReGameDataController.Instance.reTechData[j].changePerLv * 100).ToString() + "%");
                        child.Find("Describe").GetComponent<SimpleDetailText>().text = describeText;

                        // There are five stars, named 0 to 4, and at level 3 stars 0, 1 and 2 are
                        // on. A star plays its tween only when it switches from hidden to shown
                        // outside init, so the per-frame refresh does not replay animations.
                        for (int k = 0; k < 5; k++)
                        {
                            if (k < RePlayer.Instance.PlayerData.technologyLv[j])
                            {
                                if (child.Find("LvStars").Find(k.ToString()).gameObject.activeInHierarchy == false)
                                {
                                    child.Find("LvStars").Find(k.ToString()).gameObject.SetActive(true);
                                    if (init == false)
                                    {
                                        child.Find("LvStars").Find(k.ToString()).GetComponent<TweenScale>().PlayForward();
                                    }
                                }
                            }
                            else
                            {
                                child.Find("LvStars").Find(k.ToString()).gameObject.SetActive(false);
                            }
                        }
                        child.Find("LvStars").GetComponent<UIGrid>().repositionNow = true;
                        // The price shows only for levels 0 to 4, since level 5 has no next
                        // upgrade.
                        if (RePlayer.Instance.PlayerData.technologyLv[j] + 1 < 6)
                        {
                            child.Find("Price").gameObject.SetActive(true);
                            // All three price slots are hidden first, then only the slots named by
                            // a cost's sourceID are shown, so each sourceID in craftResource needs
                            // a matching child under Price.
                            for (int k = 0; k < 3; k++)
                            {
                                child.Find("Price").Find(k.ToString()).gameObject.SetActive(false);
                            }
                            for (int k = 0; k < ReGameDataController.Instance.reTechData[j].craftResource.Count; k++)
                            {
                                child.Find("Price").Find(ReGameDataController.Instance.reTechData[j].craftResource[k].sourceID.ToString()).gameObject.SetActive(true);
                                child.Find("Price").Find(ReGameDataController.Instance.reTechData[j].craftResource[k].sourceID.ToString()).GetComponent<UILabel>().text = "x" +
                                    GetTechCost(ReGameDataController.Instance.reTechData[j].craftResource, RePlayer.Instance.PlayerData.technologyLv[j])[k].num.ToString();
                                // Each cost entry turns white when the player holds enough of that
                                // resource and red otherwise, checked one entry at a time.
                                if (RePlayer.Instance.HaveItem(GetTechCost(ReGameDataController.Instance.reTechData[j].craftResource, RePlayer.Instance.PlayerData.technologyLv[j])[k]))
                                {
                                    child.Find("Price").Find(ReGameDataController.Instance.reTechData[j].craftResource[k].sourceID.ToString()).GetComponent<UILabel>().color = Color.white;
                                }
                                else
                                {
                                    child.Find("Price").Find(ReGameDataController.Instance.reTechData[j].craftResource[k].sourceID.ToString()).GetComponent<UILabel>().color = Color.red;
                                }
                            }
                            child.Find("Price").GetComponent<UIGrid>().repositionNow = true;
                        }
                        else
                        {
                            child.Find("Price").gameObject.SetActive(false);
                        }
                        // The tech level is capped by the level of its building i. Reaching the
                        // cap disables the button: level 5 shows the maximum label with no lock,
                        // while lower levels show the lock sprite and its detail text.
                        if (RePlayer.Instance.PlayerData.technologyLv[j] >= ReGameController.Instance.worldData.campBuildingLv[i])
                        {
                            child.Find("UpgradeButton").GetComponent<UIButton>().isEnabled = false;
                            if (RePlayer.Instance.PlayerData.technologyLv[j] == 5)
                            {
                                child.Find("UpgradeButton").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("最高");
                                child.Find("UpgradeButton").Find("Lock").GetComponent<UISprite>().alpha = 0;
                            }
                            else
                            {
                                child.Find("UpgradeButton").Find("Label").GetComponent<UILabel>().text = string.Empty;
                                child.Find("UpgradeButton").Find("Lock").GetComponent<UISprite>().alpha = 1;
                                child.Find("UpgradeButton").Find("Lock").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("建筑等级不足");
                            }
                        }
                        else
                        {
                            child.Find("UpgradeButton").Find("Lock").GetComponent<UISprite>().alpha = 0;
                            // Below the cap, the button is enabled only if HaveItem accepts the
                            // whole scaled cost list at once.
                            if (RePlayer.Instance.HaveItem(GetTechCost(ReGameDataController.Instance.reTechData[j].craftResource, RePlayer.Instance.PlayerData.technologyLv[j])))
                            {
                                child.Find("UpgradeButton").GetComponent<UIButton>().isEnabled = true;
                                child.Find("UpgradeButton").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("升级");
                            }
                            else
                            {
                                child.Find("UpgradeButton").GetComponent<UIButton>().isEnabled = false;
                                child.Find("UpgradeButton").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("资源不足");
                            }
                        }
                    }
                }
            }
        }
    }
}
