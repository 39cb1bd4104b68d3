/*
 * Keeps a scrolling grid of medicine icons in step with the player's temporary and regular
 * medicine lists. RebuildMedList removes icons whose medicine has left both lists and adds one
 * use-type icon per missing medicine. It then arms a countdown so that Update repositions the grid
 * and scroll view on each of the next two frames. Instance points to the last MedList that ran
 * Awake.
 */
using UnityEngine;

public class MedList : MonoBehaviour
{
    public GameObject grid;

    public GameObject medIconPrefab;

    private int nextRefreshMenu;

    private static MedList _instance;

    public static MedList Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        // RebuildMedList sets this to 2. Each frame lowers it by one and refreshes, so the layout
        // is redone after Unity's deferred Destroy calls have taken effect at the end of the
        // frame.
        if (nextRefreshMenu > 0)
        {
            nextRefreshMenu = nextRefreshMenu - 1;
            RefreshMenu();

        }
    }

    public void RefreshMenu()
    {
        grid.GetComponent<UIGrid>().Reposition();
        GetComponent<UIScrollView>().ResetPosition();
        GetComponent<UIScrollView>().UpdateScrollbars();
        GetComponent<UIScrollView>().UpdatePosition();
    }

    //if new item produced
    public void RebuildMedList()
    {
        //delete old obj
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            // Destroy is deferred, so childCount does not shrink inside this loop and every child
            // is checked once. Icons destroyed here still sit in the grid during the add passes
            // below, but they never match a listed medicine.
            bool haveItem = false;
            if (RePlayer.Instance.PlayerData.tempMeds.Contains(grid.transform.GetChild(i).GetComponent<MedIcon>().medData) || RePlayer.Instance.PlayerData.meds.Contains(grid.transform.GetChild(i).GetComponent<MedIcon>().medData))
            {
                haveItem = true;
            }

            if (!haveItem)
            {
                GameObject delObj = grid.transform.GetChild(i).gameObject;
                Destroy(delObj);
            }
        }
        //临时药品
        for (int i = 0; i < RePlayer.Instance.PlayerData.tempMeds.Count; i++)
        {
            bool haveItem = false;
            for (int j = 0; j < grid.transform.childCount; j++)
            {
                if (grid.transform.GetChild(j).GetComponent<MedIcon>().medData == RePlayer.Instance.PlayerData.tempMeds[i])
                {
                    haveItem = true;
                }
            }

            if (!haveItem)
            {
                GameObject item = NGUITools.AddChild(grid, medIconPrefab);
                // Temporary icons get a "0" prefix on the medicine ID, so ID 12 gives "012"
                // against "12" for a regular icon, and the two kinds carry different object names.
                item.name = "0" + ReGameController.Instance.GetMedID(RePlayer.Instance.PlayerData.tempMeds[i].name);
                item.GetComponent<MedIcon>().medData = RePlayer.Instance.PlayerData.tempMeds[i];
                item.GetComponent<MedIcon>().medIconType = MedIconType.use;
            }
        }
        // A medicine already given an icon in the temporary pass matches an existing child here
        // and gets no second icon.
        for (int i = 0; i < RePlayer.Instance.PlayerData.meds.Count; i++)
        {
            bool haveItem = false;
            for (int j = 0; j < grid.transform.childCount; j++)
            {
                if (grid.transform.GetChild(j).GetComponent<MedIcon>().medData == RePlayer.Instance.PlayerData.meds[i])
                {
                    haveItem = true;
                }
            }

            if (!haveItem)
            {
                GameObject item = NGUITools.AddChild(grid, medIconPrefab);
                item.name = ReGameController.Instance.GetMedID(RePlayer.Instance.PlayerData.meds[i].name) + "";
                item.GetComponent<MedIcon>().medData = RePlayer.Instance.PlayerData.meds[i];
                item.GetComponent<MedIcon>().medIconType = MedIconType.use;
            }
        }

        nextRefreshMenu = 2;
    }
}
