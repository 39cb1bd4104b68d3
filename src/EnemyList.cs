/*
 * Shows icons for the enemy army currently in play. Each frame the fight's enemy army is chosen
 * while a fight is active; otherwise the NpcArmy on the current local event object is used. A
 * change of army replays the slide-in tween and rebuilds the icons. gridDirty triggers a pass that
 * names each icon after its index in npcFormation and repositions the grid. The parent panel's
 * alpha is 0 while no army is shown.
 */
using UnityEngine;

public class EnemyList : MonoBehaviour
{
    public GameObject formationGrid;
    public GameObject heroPrefab;
    public bool gridDirty;

    static EnemyList _instance;
    public static EnemyList Instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// The army whose icons are shown. It is compared to the target by reference each frame.
    /// </summary>
    NpcArmy nowShowArmy;
    void Awake()
    {
        _instance = this;
    }

    void Update()
    {

        NpcArmy targetArmy = null;
        if (FightController.Instance.fightState != FightState.notFighting && FightController.Instance.EnemyArmy != null)
        {
            targetArmy = FightController.Instance.EnemyArmy;
        }
        else if (LocalEventController.Instance.nowEventObject != null && LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>() != null)
        {
            targetArmy = LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>();
        }
        if (nowShowArmy != targetArmy)
        {
            nowShowArmy = targetArmy;
            GetComponent<TweenPosition>().ResetToBeginning();
            GetComponent<TweenPosition>().PlayForward();
            BuildMenu();
        }
        if (gridDirty)
        {
            gridDirty = false;
            RefreshMenu();
        }

        if (transform.parent.GetComponent<UIPanel>() != null)
        {
            if (nowShowArmy != null)
            {
                transform.parent.GetComponent<UIPanel>().alpha = 1f;
            }
            else
            {
                transform.parent.GetComponent<UIPanel>().alpha = 0f;
            }
        }
    }

    /// <summary>
    /// Linear search by reference over the grid's icons; returns null when none holds the data.
    /// </summary>
    public HeroIcon GetHeroIcon(HeroData targetHeroData)
    {
        for (int i = 0; i < formationGrid.transform.childCount; i++)
        {
            if (formationGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData == targetHeroData)
            {
                return formationGrid.transform.GetChild(i).GetComponent<HeroIcon>();
            }
        }
        return null;
    }
    public void BuildMenu()
    {
        ClearMenu();

        if (nowShowArmy != null)
        {
            for (int i = 0; i < nowShowArmy.npcFormation.Count; i++)
            {
                GameObject newHero = NGUITools.AddChild(formationGrid, heroPrefab);
                newHero.GetComponent<HeroIcon>().heroData = nowShowArmy.npcFormation[i];
            }
            // Naming and repositioning are left to RefreshMenu through gridDirty.
            gridDirty = true;
        }
    }

    public void ClearMenu()
    {
        // Destroy is deferred to the end of the frame, so the old children still exist while
        // BuildMenu adds the new ones.
        for (int i = 0; i < formationGrid.transform.childCount; i++)
        {
            GameObject newHero = formationGrid.transform.GetChild(i).gameObject;
            Destroy(newHero);
        }
    }

    void RefreshMenu()
    {
        if (nowShowArmy != null)
        {
            for (int j = 0; j < formationGrid.transform.childCount; j++)
            {
                // Names are the plain index without padding, e.g. "0", "1", "2".
                formationGrid.transform.GetChild(j).name = nowShowArmy.npcFormation.IndexOf(formationGrid.transform.GetChild(j).GetComponent<HeroIcon>().heroData).ToString();
            }
            formationGrid.GetComponent<UIGrid>().repositionNow = true;
            // Also tells RePlayer to refresh hero details after the enemy list changes.
            RePlayer.Instance.AllHeroDetailDirty = true;
        }
    }
}
