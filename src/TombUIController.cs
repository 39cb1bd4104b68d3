/*
 * Mirrors the player's dismissedHeros and deadHeros lists into two grids of HeroIcon children, on
 * enable and again every frame. Each refresh first renames children whose hero is still listed to
 * that hero's list index and destroys the rest, then adds an icon for every listed hero that no
 * child shows yet, asks both grids to reposition, and rewrites the daily strength label. Heroes
 * are matched by reference equality on heroData.
 */
using UnityEngine;

/// <summary>
/// 勇士之墓的界面
/// </summary>
public class TombUIController : MonoBehaviour
{
    public UIGrid dismissedHeroGrid;
    public UIGrid deadHeroGrid;

    public static TombUIController Instance
    {
        get { return _instance; }
    }
    private static TombUIController _instance;
    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The lists are scanned in full every frame, so the work grows with the number of heroes times
    /// the number of icons.
    /// </summary>
    void Update()
    {
        RefreshTombUI();
    }

    void OnEnable()
    {
        RefreshTombUI();
    }

    private void RefreshTombUI()
    {
        //删除不需要的
        for (int i = 0; i < dismissedHeroGrid.transform.childCount; i++)
        {
            // A kept child is renamed to its hero's current index in dismissedHeros, so the names
            // follow the list order even after entries before it are removed.
            if (RePlayer.Instance.PlayerData.dismissedHeros.Contains(dismissedHeroGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData))
            {
                dismissedHeroGrid.transform.GetChild(i).name
                    = RePlayer.Instance.PlayerData.dismissedHeros.IndexOf(
                          dismissedHeroGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData) + "";
            }
            else
            {
                // Destroy is deferred, so the child still counts in childCount and in the matching
                // loop below during this call.
                Destroy(dismissedHeroGrid.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < deadHeroGrid.transform.childCount; i++)
        {
            if (RePlayer.Instance.PlayerData.deadHeros.Contains(deadHeroGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData))
            {
                deadHeroGrid.transform.GetChild(i).name = RePlayer.Instance.PlayerData.deadHeros.IndexOf(
                          deadHeroGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData) + "";
            }
            else
            {
                Destroy(deadHeroGrid.transform.GetChild(i).gameObject);
            }
        }

        //添加新的
        for (int i = 0; i < RePlayer.Instance.PlayerData.dismissedHeros.Count; i++)
        {
            // notFind is set to true when a child already shows this hero; an icon is added only
            // when it stays false.
            bool notFind = false;
            for (int j = 0; j < dismissedHeroGrid.transform.childCount; j++)
            {
                if (dismissedHeroGrid.transform.GetChild(j).GetComponent<HeroIcon>().heroData == RePlayer.Instance.PlayerData.dismissedHeros[i])
                {
                    notFind = true;
                    break;
                }
            }
            if (!notFind)
            {
                // New icons take their numeric name on the next refresh, when the first loop
                // renames them.
                GameObject temp = NGUITools.AddChild(dismissedHeroGrid.gameObject, HeroList.Instance.heroPrefab);
                temp.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.dismissedHeros[i];
                temp.GetComponent<HeroIcon>().heroIconType = HeroIconType.show;
            }
        }
        // Same matching for the dead heroes grid.
        for (int i = 0; i < RePlayer.Instance.PlayerData.deadHeros.Count; i++)
        {
            bool notFind = false;
            for (int j = 0; j < deadHeroGrid.transform.childCount; j++)
            {
                if (deadHeroGrid.transform.GetChild(j).GetComponent<HeroIcon>().heroData == RePlayer.Instance.PlayerData.deadHeros[i])
                {
                    notFind = true;
                    break;
                }
            }
            if (!notFind)
            {
                GameObject temp = NGUITools.AddChild(deadHeroGrid.gameObject, HeroList.Instance.heroPrefab);
                temp.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.deadHeros[i];
                temp.GetComponent<HeroIcon>().heroIconType = HeroIconType.show;
            }
        }

        // Repositioning is requested on every refresh, including frames where nothing changed.
        dismissedHeroGrid.repositionNow = true;
        deadHeroGrid.repositionNow = true;

        //加上的text
        transform.Find("StrengthPerDayText").GetComponent<UILabel>().text = LTLocalization.GetText("每日革命士气") + " +"
            + RePlayer.Instance.PlayerData.heroResistStrengthPerDay.ToString("f2");
    }
}
