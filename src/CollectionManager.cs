/*
 * Drives a ten-tab collection screen that lists achievements, papers, characters, forces, weapons,
 * armor, medicine, jobs, tactics and food. It compares the game data lists in ReGameDataController
 * with keys saved in playerPrefData to count unlocked items per tab. It writes each tab's
 * percentage, pays each achievement's reward once, and sets some achievement keys when a tab is
 * complete. RefreshCollectionText rebuilds the entry list for the tab in nowShowID, and
 * CollectionEntryClicked fills the info panel. CollectionButtonClicked opens the screen and pauses
 * the game by setting the time scale to 0, and it restores the saved time scale on close.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectionManager : MonoBehaviour
{
    /// <summary>
    /// Size limits for the info picture, in NGUI widget pixels, used when CollectionEntryClicked
    /// scales a picture down.
    /// </summary>
    private float maxPicWidth = 500;
    private float maxPicHeight = 300;

    /// <summary>
    /// The open tab, from 0 to 9. It picks the RefreshCollectionText case and indexes picAtlas.
    /// </summary>
    public int nowShowID = 0;

    public GameObject colEntryPrefab;

    public GameObject listGrid;
    public GameObject tabGrid;
    public GameObject info;

    /// <summary>
    /// Both lists are written by index 0 to 9, so they must already hold at least ten elements. The
    /// percentage loop reads one "Tab" child per element of colNum.
    /// </summary>
    public List<int> colNum;
    public List<int> maxColNum;
    public List<UIAtlas> picAtlas;

    static CollectionManager _instance;
    public static CollectionManager Instance { get { return _instance; } }

    private float originTimeScale;

    void Awake()
    {
        // Each new instance replaces the static reference, and Instance stays null until one has
        // woken.
        _instance = this;
    }

    void OnEnable()
    {
        // CountCurrentColNum divides by maxColNum, so the totals are filled first.
        CountMaxColNum();
        CountCurrentColNum();
        RefreshCollectionText();
    }

    private void CountMaxColNum()
    {
        maxColNum[0] = ReGameDataController.Instance.reAchievementData.Count;
        maxColNum[1] = ReGameDataController.Instance.reTextData.Count;
        maxColNum[2] = 0;
        maxColNum[3] = 0;
        // The loading texts make up two tabs. Type "人物" counts toward index 2 and "势力" toward
        // index 3, and any other type counts toward neither.
        for (int i = 0; i < ReGameDataController.Instance.LoadingTextData.Count; i++)
        {
            if (ReGameDataController.Instance.LoadingTextData[i].type == "人物") maxColNum[2]++;
            else if (ReGameDataController.Instance.LoadingTextData[i].type == "势力") maxColNum[3]++;
        }
        maxColNum[4] = ReGameDataController.Instance.reWeaponData.Count;
        maxColNum[5] = ReGameDataController.Instance.reArmorData.Count;
        maxColNum[6] = ReGameDataController.Instance.reMedicineData.Count;
        maxColNum[7] = ReGameDataController.Instance.jobDataBase.Count;
        maxColNum[8] = ReGameDataController.Instance.tacticDataBase.Count;
        maxColNum[9] = ReGameDataController.Instance.reFoodData.Count;
    }

    public void CountCurrentColNum()
    {
        // The counts are reset first because every loop below only increments them.
        for (int i = 0; i < colNum.Count; i++)
        {
            colNum[i] = 0;
        }

        for (int i = 0; i < ReGameDataController.Instance.reAchievementData.Count; i++)
        {
            // An achievement counts as finished when its saved float progress reaches its goal.
            if (ReGameDataController.playerPrefData.playerPrefData.GetFloat("AchData" + i) >= ReGameDataController.Instance.reAchievementData[i].goal)
            {
                colNum[0]++;
                // A finished achievement pays its legacy points once, collected at the start menu.
                if (ReGameDataController.playerPrefData.playerPrefData.GetString("AchRewarded" + i) != "true")
                {
                    // The AchRewarded flag is set together with the payout, so later calls skip
                    // this achievement and the reward is added to LegacyPointWaitToCollect only
                    // once.
                    ReGameDataController.playerPrefData.playerPrefData.SetKey("AchRewarded" + i, "true");
                    ReGameDataController.playerPrefData.playerPrefData.SetKey("LegacyPointWaitToCollect", ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPointWaitToCollect") + GlobalData.AchLegacyPointReward);
                }
            }

        }

        for (int i = 0; i < ReGameDataController.Instance.reTextData.Count; i++)
        {
            // Papers, characters, forces, weapons, armor and medicine are keyed by their list
            // index, so reordering those data lists changes which items count as collected.
            if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("PapertextCollection" + i))
            {
                colNum[1]++;
            }
               
        }

        for (int i = 0; i < ReGameDataController.Instance.LoadingTextData.Count; i++)
        {
            if (ReGameDataController.Instance.LoadingTextData[i].type == "人物" && ReGameDataController.playerPrefData.playerPrefData.ContainsKey("CharacterCollectionID" + i))
            {
                colNum[2]++;
            }
            else if (ReGameDataController.Instance.LoadingTextData[i].type == "势力" && ReGameDataController.playerPrefData.playerPrefData.ContainsKey("ForceCollectionID" + i))
            {
                colNum[3]++;
            }
        }

        for (int i = 0; i < ReGameDataController.Instance.reWeaponData.Count; i++)
        {
            if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("WeaponCollectionID" + i))
            {
                colNum[4]++;
            }
        }

        for (int i = 0; i < ReGameDataController.Instance.reArmorData.Count; i++)
        {
            if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("ArmorCollectionID" + i))
            {
                colNum[5]++;
            }
        }

        for (int i = 0; i < ReGameDataController.Instance.reMedicineData.Count; i++)
        {
            if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("MedCollectionID" + i))
            {
                colNum[6]++;
            }
        }

        for (int i = 0; i < ReGameDataController.Instance.jobDataBase.Count; i++)
        {
            // Jobs are keyed by id, while tactics and food below are keyed by name, so these keys
            // survive reordering but not renaming.
            if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("JobCollectionID" + ReGameDataController.Instance.jobDataBase[i].id))
            {
                colNum[7]++;
            }
        }

        for (int i = 0; i < ReGameDataController.Instance.tacticDataBase.Count; i++)
        {
            if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("TacticCollectionID" + ReGameDataController.Instance.tacticDataBase[i].name))
            {
                colNum[8]++;
            }
        }

        for (int i = 0; i < ReGameDataController.Instance.reFoodData.Count; i++)
        {
            if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("FoodCollectionID" + ReGameDataController.Instance.reFoodData[i].name))
            {
                colNum[9]++;
            }
        }

        for (int i = 0; i < colNum.Count; i++)
        {
            // The percentage is rounded to whole numbers by "f0". For example, 3 of 12 collected
            // gives 25 and shows "25%".
            tabGrid.transform.Find("Tab" + i).Find("Percent").GetComponent<UILabel>().text = (colNum[i] * 100f / maxColNum[i]).ToString("f0") + "%";

            // A full tab writes 1 to a fixed achievement key, and only tabs 1, 3, 4, 7 and 8 do
            // so. The achievement loop at the top has already run, so a key set here is counted on
            // a later call.
            if(colNum[i] == maxColNum[i])
            {
                switch (i)
                {
                    case 1:
                        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData25", 1);
                        break;
                    case 3:
                        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData28", 1);
                        break;
                    case 4:
                        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData26", 1);
                        break;
                    case 7:
                        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData24", 1);
                        break;
                    case 8:
                        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData27", 1);
                        break;
                }
            }
        }
    }

    public void CollectionEntryClicked(CollectionEntry entry)
    {
        // Playing, rewinding and playing again restarts the fade-in from the beginning, even if
        // the panel is already shown.
        info.GetComponent<TweenAlpha>().PlayForward();
        info.GetComponent<TweenAlpha>().ResetToBeginning();
        info.GetComponent<TweenAlpha>().PlayForward();
        info.transform.Find("Title").GetComponent<UILabel>().text = entry.title;
        // Data text stores line breaks as the two characters backslash and n, which are turned
        // into real newlines here.
        info.transform.Find("DescribePanel").Find("Describe").GetComponent<UILabel>().text = entry.describe.Replace(@"\n", "\n");
        info.transform.Find("Pic").GetComponent<UISprite>().atlas = picAtlas[nowShowID];
        info.transform.Find("Pic").GetComponent<UISprite>().spriteName = entry.pic;
        // MakePixelPerfect sets the sprite to its native size, which the checks below compare
        // against the limits.
        info.transform.Find("Pic").GetComponent<UISprite>().MakePixelPerfect();
        if (info.transform.Find("Pic").GetComponent<UISprite>().width > maxPicWidth || info.transform.Find("Pic").GetComponent<UISprite>().height > maxPicHeight)
        {
            // The sprite scales down uniformly by the tighter ratio. For example, 1000 by 300
            // gives min(0.5, 1) = 0.5, a size of 500 by 150.
            info.transform.Find("Pic").localScale = Vector3.one * Mathf.Min(maxPicWidth / info.transform.Find("Pic").GetComponent<UISprite>().width, maxPicHeight / info.transform.Find("Pic").GetComponent<UISprite>().height);
        }
        else if(info.transform.Find("Pic").GetComponent<UISprite>().height < 120)
        {
            // Short pictures are scaled up to a height of 120. For example, a height of 60 gives a
            // scale of 2.
            info.transform.Find("Pic").localScale = Vector3.one * (120f / info.transform.Find("Pic").GetComponent<UISprite>().height);
        }
        info.transform.Find("DescribePanel").GetComponent<UIScrollView>().ResetPosition();

        // This marks the entry as viewed. The caller, CollectionEntry, then hides its New marker.
        ReGameDataController.playerPrefData.playerPrefData.SetKey(entry.name + "Showed", 1);
    }

    public GameObject CreateEntry(string entryName, string title, string describe, string pic)
    {
        // The entry is added as a child of listGrid. RefreshCollectionText positions the grid's
        // children afterward.
        GameObject tempEntry = NGUITools.AddChild(listGrid, colEntryPrefab);
        // The GameObject name doubles as the key prefix for the "Showed" flag, so each entry name
        // must be unique.
        tempEntry.name = entryName;
        tempEntry.transform.Find("Label").GetComponent<UILabel>().text = title;
        tempEntry.GetComponent<CollectionEntry>().title = title;
        tempEntry.GetComponent<CollectionEntry>().describe = describe;
        tempEntry.GetComponent<CollectionEntry>().pic = pic;
        tempEntry.GetComponent<CollectionEntry>().RefreshNewIcon();
        return tempEntry;
    }

    public void CreateEntry(string entryName, string title, string describe, string pic, bool achFinished)
    {
        GameObject tempEntry = CreateEntry(entryName, title, describe, pic);
        // Only achievement entries use this overload. It shows the star in full color when the
        // achievement is finished and dark grey otherwise.
        tempEntry.transform.Find("AchStar").GetComponent<UISprite>().alpha = 1;
        tempEntry.transform.Find("AchStar").GetComponent<UISprite>().color = achFinished ? Color.white : new Color(.3f, .3f, .3f);
    }

    public void RefreshCollectionText()
    {
        //清除所有记录
        for (int i = listGrid.transform.childCount - 1; i >= 0; i--)
        {
            // This loop removes all of the current tab's entries before the list is rebuilt.
            Destroy(listGrid.transform.GetChild(i).gameObject);
        }
        // Clearing the info panel keeps the previous tab's details from showing while no entry is
        // selected.
        info.transform.Find("Title").GetComponent<UILabel>().text = string.Empty;
        info.transform.Find("DescribePanel").Find("Describe").GetComponent<UILabel>().text = string.Empty;
        info.transform.Find("Pic").GetComponent<UISprite>().spriteName = string.Empty;

        switch (nowShowID)
        {
            case 0://成就
                for (int i = 0; i < ReGameDataController.Instance.reAchievementData.Count; i++)
                {
                    string achGoalProgress = string.Empty;
                    // This is the same finished test that CountCurrentColNum uses.
                    bool achFinished = ReGameDataController.playerPrefData.playerPrefData.GetFloat("AchData" + i) >= ReGameDataController.Instance.reAchievementData[i].goal;
                    // Achievements with a true-or-false result show "(0/1)" until done. Counted
                    // ones show their saved progress as an integer over the goal, such as "
                    // (3/10)".
                    if (ReGameDataController.Instance.reAchievementData[i].dataType == AchDataType._bool)
                    {
                        achGoalProgress = achFinished ? "(" + LTLocalization.GetText("已达成") + ")" : "(0/1)";
                    }
                    else
                    {
                        achGoalProgress = achFinished ? "(" + LTLocalization.GetText("已达成") + ")" : " (" + ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData" + i)
                            + "/" + ReGameDataController.Instance.reAchievementData[i].goal + ")";
                    }
                    // Every achievement shows the same reward amount,
                    // GlobalData.AchLegacyPointReward, with a received tag once its AchRewarded
                    // flag is set.
                    achGoalProgress += "\n" + LTLocalization.GetText("完成奖励") + " " + LTLocalization.GetText("革命遗产") + " x" + GlobalData.AchLegacyPointReward;
                    if (ReGameDataController.playerPrefData.playerPrefData.GetString("AchRewarded" + i) == "true")
                    {
                        achGoalProgress += "("+ LTLocalization.GetText("已获取") + ")";
                    }
                    // Unlike the other tabs, every achievement is listed, finished or not. "#num#"
                    // in the description is replaced with the goal as a whole number, and achName
                    // also serves as the sprite name.
                    CreateEntry("AchCollection" + i.ToString(),
                                LTLocalization.GetText(ReGameDataController.Instance.reAchievementData[i].achName),
                                LTLocalization.GetText(ReGameDataController.Instance.reAchievementData[i].achDescribe).Replace("#num#", ReGameDataController.Instance.reAchievementData[i].goal.ToString("f0"))+achGoalProgress,
                                ReGameDataController.Instance.reAchievementData[i].achName,
                                achFinished
                                );
                }
                break;
            case 1://遗书
                for (int i = 0; i < ReGameDataController.Instance.reTextData.Count; i++)
                {
                    // Only collected items are listed here and in the tabs below, using the same
                    // keys that CountCurrentColNum checks.
                    if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("PapertextCollection" + i))
                    {
                        CreateEntry("PapertextCollection" + i.ToString(),
                            LTLocalization.GetText(ReGameDataController.Instance.reTextData[i].title),
                            LTLocalization.GetText(ReGameDataController.Instance.reTextData[i].describe),
                            i.ToString()
                            );
                    }
                }
                break;
            case 2://人物
                for (int i = 0; i < ReGameDataController.Instance.LoadingTextData.Count; i++)
                {
                    if (ReGameDataController.Instance.LoadingTextData[i].type == "人物"
                        && ReGameDataController.playerPrefData.playerPrefData.ContainsKey("CharacterCollectionID" + i))
                    {
                        CreateEntry("CharacterCollectionID" + i.ToString(),
                                LTLocalization.GetText(ReGameDataController.Instance.LoadingTextData[i].title),
                                LTLocalization.GetText(ReGameDataController.Instance.LoadingTextData[i].describe),
                                ReGameDataController.Instance.LoadingTextData[i].picName
                                );
                    }
                }
                break;
            case 3://势力
                for (int i = 0; i < ReGameDataController.Instance.LoadingTextData.Count; i++)
                {
                    if (ReGameDataController.Instance.LoadingTextData[i].type == "势力"
                        && ReGameDataController.playerPrefData.playerPrefData.ContainsKey("ForceCollectionID" + i))
                    {
                        CreateEntry("ForceCollectionID" + i.ToString(),
                                LTLocalization.GetText(ReGameDataController.Instance.LoadingTextData[i].title),
                                LTLocalization.GetText(ReGameDataController.Instance.LoadingTextData[i].describe),
                                ReGameDataController.Instance.LoadingTextData[i].picName
                                );
                    }
                }
                break;
            case 4://武器
                for (int i = 0; i < ReGameDataController.Instance.reWeaponData.Count; i++)
                {
                    if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("WeaponCollectionID" + i))
                    {
                        // The weapon title is passed without LTLocalization. The sprite name is
                        // the index padded to three digits, so 7 becomes "007".
                        CreateEntry("WeaponCollectionID" + i.ToString(),
                                ReGameDataController.Instance.reWeaponData[i].name,
                                LTLocalization.GetText(ReGameDataController.Instance.reWeaponData[i].detail) + "\n\n" + ReGameDataController.Instance.reWeaponData[i].GetDataText(),
                                i.ToString("000")
                                );
                    }
                }
                break;
            case 5://防具
                for (int i = 0; i < ReGameDataController.Instance.reArmorData.Count; i++)
                {
                    if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("ArmorCollectionID" + i))
                    {
                        // Armor, medicine, jobs, tactics and food use their own name as the sprite
                        // name in the tab's atlas.
                        CreateEntry("ArmorCollectionID" + i.ToString(),
                                LTLocalization.GetText(ReGameDataController.Instance.reArmorData[i].name),
                                LTLocalization.GetText(ReGameDataController.Instance.reArmorData[i].detail) + "\n\n" + ReGameDataController.Instance.reArmorData[i].GetDataText(),
                                ReGameDataController.Instance.reArmorData[i].name
                                );
                    }
                }
                break;
            case 6://药品
                for (int i = 0; i < ReGameDataController.Instance.reMedicineData.Count; i++)
                {
                    if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("MedCollectionID" + i))
                    {
                        CreateEntry("MedCollectionID" + i.ToString(),
                                LTLocalization.GetText(ReGameDataController.Instance.reMedicineData[i].name),
                                LTLocalization.GetText(ReGameDataController.Instance.reMedicineData[i].detail) + "\n\n" + ReGameDataController.Instance.reMedicineData[i].GetDataText(),
                                ReGameDataController.Instance.reMedicineData[i].name
                                );
                    }
                }
                break;
            case 7://职业
                for (int i = 0; i < ReGameDataController.Instance.jobDataBase.Count; i++)
                {
                    if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("JobCollectionID" + ReGameDataController.Instance.jobDataBase[i].id))
                    {
                        CreateEntry("JobCollectionID" + ReGameDataController.Instance.jobDataBase[i].id,
                                LTLocalization.GetText(ReGameDataController.Instance.jobDataBase[i].name),
                                LTLocalization.GetText(ReGameDataController.Instance.jobDataBase[i].describe),
                                ReGameDataController.Instance.jobDataBase[i].name
                                );
                    }
                }
                break;
            case 8://战法
                for (int i = 0; i < ReGameDataController.Instance.tacticDataBase.Count; i++)
                {
                    if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("TacticCollectionID" + ReGameDataController.Instance.tacticDataBase[i].name))
                    {
                        CreateEntry("TacticCollectionID" + ReGameDataController.Instance.tacticDataBase[i].name,
                                LTLocalization.GetText(ReGameDataController.Instance.tacticDataBase[i].name),
                                LTLocalization.GetText(ReGameDataController.Instance.tacticDataBase[i].describe) + "\n"+LTLocalization.GetText("升级方法")+": " + LTLocalization.GetText(ReGameDataController.Instance.tacticDataBase[i].upgrade) + "\n" + ReGameDataController.Instance.tacticDataBase[i].tacticSkill.GetSkillDescribe(),
                                ReGameDataController.Instance.tacticDataBase[i].name
                                );
                    }
                }
                break;
            case 9://食物
                for (int i = 0; i < ReGameDataController.Instance.reFoodData.Count; i++)
                {
                    if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("FoodCollectionID" + ReGameDataController.Instance.reFoodData[i].name))
                    {
                        CreateEntry("FoodCollectionID" + ReGameDataController.Instance.reFoodData[i].name,
                                LTLocalization.GetText(ReGameDataController.Instance.reFoodData[i].name),
                                LTLocalization.GetText("持续时间") + " " + ReGameDataController.Instance.reFoodData[i].lastDay + LTLocalization.GetText("天")+"\n"
                                + LTLocalization.GetText("消耗补给") + " " + ReGameDataController.Instance.reFoodData[i].supplyCost+"\n"
                                + "\n" + ReGameDataController.Instance.GetSpeDescribeText(ReGameDataController.Instance.reFoodData[i].speAddData),
                                ReGameDataController.Instance.reFoodData[i].name
                                );
                    }
                }
                break;
        }

        // Repositioning the grid and resetting the scroll view shows the rebuilt list from its
        // start.
        listGrid.GetComponent<UIGrid>().Reposition();
        listGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    public void CollectionTabClicked(GameObject tabClicked)
    {
        // NGUI toggles report both being turned on and off, so only the tab that turns on acts.
        if (UIToggle.current.value)
        {
            // The tab's index comes from its GameObject name, so "Tab3" gives 3. Tabs must keep
            // the "Tab" plus number naming.
            int tempID = int.Parse(tabClicked.name.Replace("Tab", string.Empty));
            if(tempID != nowShowID)
            {
                // The info panel fades out because its contents belong to the tab being left.
                info.GetComponent<TweenAlpha>().PlayReverse();
                nowShowID = tempID;
                RefreshCollectionText();
            }
        }
    }

    public void CollectionButtonClicked()
    {
        // The screen opens when it is inactive or fully transparent, and closes otherwise.
        if (GetComponent<UISprite>().alpha == 0 || !gameObject.activeInHierarchy)
        {
            NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip);
            if (!gameObject.activeInHierarchy)
            {
                // Activating the object runs OnEnable, which recounts the totals before the counts
                // below run.
                gameObject.SetActive(true);
            }
            GetComponent<TweenAlpha>().PlayForward();
            GetComponent<TweenScale>().PlayForward();
            GetComponent<TweenPosition>().PlayForward();
            CountCurrentColNum();
            RefreshCollectionText();

            // The current time scale is saved so closing can restore it, including any value other
            // than 1.
            originTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, .6f);
            GetComponent<TweenAlpha>().PlayReverse();
            GetComponent<TweenScale>().PlayReverse();
            GetComponent<TweenPosition>().PlayReverse();

            // The time scale saved when the screen opened is restored.
            Time.timeScale = originTimeScale;
        }
    }
}
