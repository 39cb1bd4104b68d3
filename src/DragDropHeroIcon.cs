/*
 * Lets a hero icon be dragged between the four-slot formation grid and the backup area. While the
 * icon moves, the pointer is mapped to a formation slot or to the backup band, the matching
 * highlight is lit, and an empty placeholder child is kept in the formation grid. Grid children
 * are renamed with two-digit slot names so the grid lays out around the placeholder. On release
 * the hero's data is moved between PlayerData.formation and PlayerData.backup according to the
 * drop container's name, and the army is refreshed. The formation grid is then repositioned for
 * two more frames, and HeroList is flagged dirty.
 */
using UnityEngine;

public class DragDropHeroIcon : UIDragDropItem
{
    /// <summary>
    /// Empty child added to the formation grid while the pointer is over the formation area. It is
    /// named after the hovered slot so that real icons make room for it. It is destroyed when the
    /// pointer leaves the area and on release.
    /// </summary>
    GameObject shadowObj;
    /// <summary>
    /// Hovered slot from 0 to 3, or -1 when the pointer is outside the formation area or no
    /// placeholder could be created. OnDragDropRelease uses it as the insert index.
    /// </summary>
    public int nowID = - 1;
    /// <summary>
    /// Number of frames that still need a forced grid reposition. OnDragDropRelease sets it to 2.
    /// </summary>
    int refreshListCount;

    void Update()
    {
        // Destroy only takes effect at the end of the frame, so repositioning on the following
        // frames lays out the grid once the placeholder is really gone.
        if (refreshListCount > 0)
        {
            HeroList.Instance.formationGrid.GetComponent<UIGrid>().repositionNow = true;
            refreshListCount--;
        }
    }

    protected override void OnDragDropStart()
    {
        HeroList.Instance.draggingHeroIcon = true;
        // The icon is enlarged by 15% while dragged; OnDragDropRelease sets the scale back to one.
        transform.localScale = Vector3.one * 1.15f;
        QuickDetail.Instance.DisableDescribe();
        base.OnDragDropStart();
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        // The same screen point is converted into the local space of both containers. The backup
        // test further down reuses the formation collider's height.
        Vector3 formationPos = HeroList.Instance.formationContainer.transform.InverseTransformPoint(UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
        Vector3 backupPos = HeroList.Instance.backupContainer.transform.InverseTransformPoint(UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
        float formationSizeX = HeroList.Instance.formationContainer.GetComponent<BoxCollider>().size.x;
        float formationSizeY = HeroList.Instance.formationContainer.GetComponent<BoxCollider>().size.y;
        bool nowInContainer = false;
        nowID = -1;
        // Treats the collider as centred on the container's origin: the pointer is inside when |x|
        // is below half the width and |y| is below half the height.
        if (formationPos.x < 0.5f * formationSizeX && formationPos.x > -0.5f * formationSizeX)
        {
            if (formationPos.y < 0.5f * formationSizeY && formationPos.y > -0.5f * formationSizeY)
            {
                nowInContainer = true;
                // Slots are counted from right to left by quarters of the width. For a width of
                // 400: x=150 gives slot 0, x=50 gives 1, x=-50 gives 2 and x=-150 gives 3.
                if (formationPos.x > 0.25f * formationSizeX)
                {
                    nowID = 0;
                }
                else if (formationPos.x > 0f)
                {
                    nowID = 1;
                }
                else if (formationPos.x > -0.25f * formationSizeX)
                {
                    nowID = 2;
                }
                else
                {
                    nowID = 3;
                }
                // A slot highlight is switched only when its state changes, so the tick sound
                // plays once per slot entered rather than on every move.
                for (int i = 0; i < 4; i++)
                {
                    if (i == nowID)
                    {
                        if (!HeroList.Instance.transform.Find("FormationHighLightGrid").Find("FormationHighLight" + i).gameObject.activeInHierarchy)
                        {
                            HeroList.Instance.transform.Find("FormationHighLightGrid").Find("FormationHighLight" + i).gameObject.SetActive(true);
                            NGUITools.PlaySound(Resources.Load("Sound/LittleSharp") as AudioClip, 0.1f);
                        }

                    }
                    else
                    {
                        if (HeroList.Instance.transform.Find("FormationHighLightGrid").Find("FormationHighLight" + i).gameObject.activeInHierarchy)
                        {
                            HeroList.Instance.transform.Find("FormationHighLightGrid").Find("FormationHighLight" + i).gameObject.SetActive(false);
                        }
                    }
                }
                if (HeroList.Instance.transform.Find("BackupHighLight").gameObject.activeInHierarchy)
                {
                    HeroList.Instance.transform.Find("BackupHighLight").gameObject.SetActive(false);
                }
            }
            else
            {
                // The pointer is outside the formation area vertically but within the backup band,
                // and the backup button is visible. Unlocked heroes open the backup grid if it is
                // closed, and only the backup highlight is lit.
                if (HeroList.Instance.showBackupButton.activeInHierarchy && backupPos.y < 0.5f * formationSizeY && backupPos.y > -0.5f * formationSizeY)
                {
                    if (!GetComponent<HeroIcon>().heroData.locked && !HeroList.Instance.backupGrid.activeInHierarchy)
                    {
                        HeroList.Instance.ShowBackupButtonClicked();
                    }
                    for (int i = 0; i < 4; i++)
                    {

                        if (HeroList.Instance.transform.Find("FormationHighLightGrid").Find("FormationHighLight" + i).gameObject.activeInHierarchy)
                        {
                            HeroList.Instance.transform.Find("FormationHighLightGrid").Find("FormationHighLight" + i).gameObject.SetActive(false);
                        }
                    }
                    if (!HeroList.Instance.transform.Find("BackupHighLight").gameObject.activeInHierarchy)
                    {
                        HeroList.Instance.transform.Find("BackupHighLight").gameObject.SetActive(true);
                        NGUITools.PlaySound(Resources.Load("Sound/LittleSharp") as AudioClip, 0.1f);
                    }
                }
                else
                {
                    UnshowAllHighLight();
                }
            }
        }
        else
        {
            UnshowAllHighLight();
        }
        if (nowInContainer)
        {
            // A placeholder is only created while the grid has fewer than four children. With a
            // full grid there is no placeholder, and nowID is reset to -1 so the release does not
            // target a slot.
            if (shadowObj == null && HeroList.Instance.formationGrid.transform.childCount < 4)
            {
                shadowObj = NGUITools.AddChild(HeroList.Instance.formationGrid);
            }
            if (shadowObj != null)
            {
                shadowObj.name = nowID.ToString("00");
            }
            else
            {
                nowID = -1;
            }
        }
        else if (!nowInContainer && shadowObj != null)
        {
            Destroy(shadowObj);
            shadowObj = null;
        }
        // Renaming pass over the slot names "00" to "03". For each empty slot i, the real child
        // named i+1 is renamed to i, which closes gaps. When the hovered slot holds a real icon,
        // that icon and up to two icons after it are shifted down by one. Example: children 00,
        // 01, 02 with the pointer on slot 1 give 00, placeholder 01, 02 renamed to 03, and the old
        // 01 renamed to 02.
        for (int i = 0; i < 4; i++)
        {
            if (HeroList.Instance.formationGrid.transform.Find(i.ToString("00")) == null)
            {
                for (int j = 0; j < HeroList.Instance.formationGrid.transform.childCount; j++)
                {
                    if (HeroList.Instance.formationGrid.transform.GetChild(j).gameObject != shadowObj)
                    {
                        if (HeroList.Instance.formationGrid.transform.GetChild(j).name == (i + 1).ToString("00"))
                        {
                            HeroList.Instance.formationGrid.transform.GetChild(j).name = i.ToString("00");
                        }
                    }
                }
            }
            else
            {
                if (i == nowID)
                {
                    for (int j = 0; j < HeroList.Instance.formationGrid.transform.childCount; j++)
                    {
                        if (HeroList.Instance.formationGrid.transform.GetChild(j).gameObject != shadowObj)
                        {
                            if (HeroList.Instance.formationGrid.transform.GetChild(j).name == nowID.ToString("00"))
                            {
                                if (HeroList.Instance.formationGrid.transform.Find((nowID + 1).ToString("00")) != null)
                                {
                                    if (HeroList.Instance.formationGrid.transform.Find((nowID + 2).ToString("00")) != null)
                                    {
                                        HeroList.Instance.formationGrid.transform.Find((nowID + 2).ToString("00")).name = (nowID + 3).ToString("00");
                                    }
                                    HeroList.Instance.formationGrid.transform.Find((nowID + 1).ToString("00")).name = (nowID + 2).ToString("00");
                                }
                                HeroList.Instance.formationGrid.transform.GetChild(j).name = (nowID + 1).ToString("00");
                            }
                        }
                    }
                }
            }
        }
        // Asks the grid to lay out its children again on every move, so renamed icons take their
        // new places.
        HeroList.Instance.formationGrid.GetComponent<UIGrid>().repositionNow = true;
        base.OnDragDropMove(delta);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        HeroList.Instance.draggingHeroIcon = false;
        // The placeholder is deactivated before Destroy because the object would otherwise stay
        // active until the end of the frame.
        if (shadowObj != null)
        {
            shadowObj.SetActive(false);
            Destroy(shadowObj);
            shadowObj = null;
        }
        // A null surface means the icon was dropped on nothing. In that case only the shared
        // cleanup at the end runs.
        UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
        if (container != null)
        {
            HeroData nowData = GetComponent<HeroIcon>().heroData;
            if (container.name == "FormationContainer")
            {
                // A hero from backup enters the formation only when fewer than four heroes are in
                // it. The index is clamped to the count: with 2 heroes and nowID 3, the hero is
                // inserted at 2, the end.
                if (RePlayer.Instance.PlayerData.backup.Contains(nowData))
                {
                    if (RePlayer.Instance.PlayerData.formation.Count < 4)
                    {
                        RePlayer.Instance.PlayerData.backup.Remove(nowData);
                        RePlayer.Instance.PlayerData.formation.Insert(Mathf.Min(nowID, RePlayer.Instance.PlayerData.formation.Count), nowData);
                        NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 1f);
                    }
                    else
                    {
                        // When the formation is full, the full-formation tween is replayed and an
                        // error sound plays; the hero stays in backup.
                        HeroList.Instance.fullFormationAnim.ResetToBeginning();
                        HeroList.Instance.fullFormationAnim.PlayForward();
                        NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
                    }
                }
                else
                {
                    // Reorders a hero already in the formation by removing it and then inserting
                    // it. The count drops by one first: with 4 heroes and a drop on slot 3, the
                    // hero goes back in at index 3, the end.
                    RePlayer.Instance.PlayerData.formation.Remove(nowData);
                    RePlayer.Instance.PlayerData.formation.Insert(Mathf.Min(nowID, RePlayer.Instance.PlayerData.formation.Count), nowData);
                    NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 1f);
                }
                if (PlayerArmy.Instance != null)
                {
                    PlayerArmy.Instance.RefreshArmy();
                }
                // The voice clip path combines the hero's sex, "Meet" and a random 0 or 1 (the int
                // Random.Range excludes its upper bound). It is played at the hero's own pitch.
                RePrefabController.PlayNPCSound(
                Resources.Load("Sound/NPC/" + nowData.sex.ToString() + "Meet" + Random.Range(0, 2).ToString()) as AudioClip,
                1f,
                nowData.pitch);
            }
            else if (container.name == "BackupContainer")
            {
                // A formation hero is appended to the backup list. A hero already in backup is
                // removed and re-added, which moves it to the end.
                if (RePlayer.Instance.PlayerData.formation.Contains(nowData))
                {
                    RePlayer.Instance.PlayerData.backup.Add(nowData);
                    RePlayer.Instance.PlayerData.formation.Remove(nowData);
                }
                else
                {
                    RePlayer.Instance.PlayerData.backup.Remove(nowData);
                    RePlayer.Instance.PlayerData.backup.Add(nowData);
                }
                if (PlayerArmy.Instance != null)
                {
                    PlayerArmy.Instance.RefreshArmy();
                }
                NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 1f);
                RePrefabController.PlayNPCSound(
                    Resources.Load("Sound/NPC/" + nowData.sex.ToString() + "Meet" + Random.Range(0, 2).ToString()) as AudioClip,
                    1f,
                    nowData.pitch);

            }
        }
        // Runs for every release, whatever the drop target was.
        transform.localScale = Vector3.one;
        UnshowAllHighLight();
        nowID = -1;
        refreshListCount = 2;
        HeroList.Instance.gridDirty = true;
        base.OnDragDropRelease(surface);
    }


    /// <summary>
    /// Turns off the four slot highlights and the backup highlight, changing only those that are
    /// active.
    /// </summary>
    void UnshowAllHighLight()
    {
        for (int a = 0; a < 4; a++)
        {
            if (HeroList.Instance.transform.Find("FormationHighLightGrid").Find("FormationHighLight" + a).gameObject.activeInHierarchy)
            {
                HeroList.Instance.transform.Find("FormationHighLightGrid").Find("FormationHighLight" + a).gameObject.SetActive(false);
            }
        }

        if (HeroList.Instance.transform.Find("BackupHighLight").gameObject.activeInHierarchy)
        {
            HeroList.Instance.transform.Find("BackupHighLight").gameObject.SetActive(false);
        }
    }
}
