/*
 * Holds the main and branch mission templates plus the special equipment templates, and moves
 * missions into the world's mission list. Each Get method fills in a target point, adds the
 * template to worldData.Missions and calls RefreshMissionTable. That call syncs the icon table,
 * may open the log for unseen missions and updates the main map. Finish methods mark a template
 * finished, report it through ReGameController.FinishMission and grant rewards. String parameters
 * are parsed as integer indices, so text that is not a number throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionController : MonoBehaviour
{
    public GameObject missionLog;
    public GameObject missionTable;

    public GameObject missionButton;

    public List<ReMissionData> mainMissions;
    public List<ReMissionData> branchMissions;

    public List<ReWeaponData> speWeaponData;
    public List<ReArmorData> speArmorData;
    public List<ReDecorationData> speDecorationData;

    /// <summary>
    /// True while the mission log is shown. MissionButtonClicked flips it, and UnshowMission and
    /// RefreshMissionTable read it.
    /// </summary>
    public bool missionShow;

    private static MissionController _instance;

    public static MissionController Instance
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


    /// <summary>
    /// Gives the player one generated item per special template, passing each list index as a
    /// string to the single-item methods.
    /// </summary>
    public void GetAllSpeEquipment()
    {
        for (int i = 0; i < speWeaponData.Count; i++)
        {
            GetSpeWeapon(i.ToString());
        }
        for (int i = 0; i < speArmorData.Count; i++)
        {
            GetSpeArmor(i.ToString());
        }
        for (int i = 0; i < speDecorationData.Count; i++)
        {
            GetSpeDecoration(i.ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    #region Required by mission behaviour

    /// <summary>
    /// ため武器を取得
    /// </summary>
    public void GetSpeWeapon(string weaponidstring)
    {
        int weaponid = int.Parse(weaponidstring);

        ReWeaponData re;

        // The generator takes a list of allowed types, so the template's single weapon type is
        // wrapped in a one-item list.
        List<int> weaponTypes = new List<int>();
        weaponTypes.Add(speWeaponData[weaponid].weaponType);

        // The weapon is generated at the player's current point's treasure level. Only the special
        // bonus data and the special name are then copied from the template.
        re = ReGameController.Instance.WeaponGenerator(ReGameController.Instance.worldData.playerPoint.treasureLv, 3, weaponTypes, true);

        re.speAddData = speWeaponData[weaponid].speAddData;
        re.speName = speWeaponData[weaponid].speName;

        RePlayer.Instance.GetWeapon(re, true);
    }

    /// <summary>
    /// ため防具を取得
    /// </summary>
    public void GetSpeArmor(string armoridstring)
    {
        int armorid = int.Parse(armoridstring);
        ReArmorData re;
        List<int> heavyLv = new List<int>();
        heavyLv.Add(speArmorData[armorid].heavyLv);

        // The second argument is a random 30 to 50 percent of the treasure level, rounded; with
        // treasureLv 10 it comes out as 3, 4 or 5.
        re = ReGameController.Instance.ArmorGenerator(6, Mathf.RoundToInt(UnityEngine.Random.Range(ReGameController.Instance.worldData.playerPoint.treasureLv * 0.3f, ReGameController.Instance.worldData.playerPoint.treasureLv * 0.5f)), heavyLv, true);

        re.speAddData = speArmorData[armorid].speAddData;
        re.speName = speArmorData[armorid].speName;

        RePlayer.Instance.GetArmor(re, true);
    }

    /// <summary>
    /// ため同行者を取得
    /// </summary>
    public void GetSpeDecoration(string decorationidstring)
    {
        int decorationid = int.Parse(decorationidstring);
        // Unlike the weapon and armor paths, this one also takes name and decorationType from the
        // template, overwriting the generated values.
        ReDecorationData re = ReGameController.Instance.DecorationGenerator(6, true);

        re.speAddData = speDecorationData[decorationid].speAddData;
        re.speName = speDecorationData[decorationid].speName;
        re.name = speDecorationData[decorationid].name;
        re.decorationType = speDecorationData[decorationid].decorationType;

        RePlayer.Instance.GetDecoration(re, true);
    }


    /// <summary>
    /// MissionButton on Clicked
    /// </summary>
    public void MissionButtonClicked()
    {
        missionShow = !missionShow;
        // Both tweens play forward when the log is being shown and in reverse when it is being
        // hidden.
        missionLog.GetComponent<TweenScale>().Play(missionShow);
        missionLog.GetComponent<TweenPosition>().Play(missionShow);
        // Whenever the log object is active at this point, every mission in the world list is
        // marked seen, on closing as well as on opening.
        if (missionLog.activeInHierarchy)
        {
            for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++)
            {
                ReGameController.Instance.worldData.Missions[i].missionSeen = true;
            }
        }

        // repositionNow asks the table to lay out its children again.
        missionTable.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// 立即关闭任务菜单
    /// </summary>
    public void UnshowMission()
    {
        // Guarded so that a call while the log is hidden does nothing instead of opening it.
        if (missionShow)
        {
            MissionButtonClicked();
        }
    }

    /// <summary>
    /// 刷新任务列表
    /// </summary>
    public void RefreshMissionTable()
    {
        // Walks backwards so index i stays valid for children not yet visited. Removes icons whose
        // mission is no longer in the world list.
        for (int i = missionTable.transform.childCount - 1; i >= 0; i--)
        {
            if (!ReGameController.Instance.worldData.Missions.Contains(missionTable.transform.GetChild(i).GetComponent<MissionIcon>().missionData))
            {
                Destroy(missionTable.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++)
        {
            bool haveMission = false;
            for (int j = 0; j < missionTable.transform.childCount; j++)
            {
                if (missionTable.transform.GetChild(j).GetComponent<MissionIcon>().missionData == ReGameController.Instance.worldData.Missions[i])
                {
                    haveMission = true;
                    break;
                }
            }

            if (!haveMission)
            {
                GameObject mission = NGUITools.AddChild(missionTable, RePrefabController.Instance.missionPrefab);
                mission.GetComponent<MissionIcon>().missionData = ReGameController.Instance.worldData.Missions[i];

                // Icons are named by the numeric source type, so type 2 gives "2" and icons from
                // the same source share a name.
                mission.name = ((int)ReGameController.Instance.worldData.Missions[i].missionSourceType).ToString();
            }
        }

        //任务未看过的情况下，又接到了任务，主动显示悬浮框提示
        if (!missionShow)
        {
            // An auto-open goes through MissionButtonClicked, which marks missions seen when the
            // log object is active, so the same missions do not reopen the log on the next
            // refresh.
            bool unSeenMission = false;
            for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++)
            {
                if (ReGameController.Instance.worldData.Missions[i].missionSeen == false)
                {
                    unSeenMission = true;
                    break;
                }
            }

            if (unSeenMission)
            {
                MissionButtonClicked();
            }
        }

        ReGameController.Instance.UpdateMainMap();
        missionTable.GetComponent<UITable>().repositionNow = true;
    }

    #endregion

    #region 支线任务

    /// <summary>
    /// 获得支线任务0
    /// </summary>
    public void GetBranchMission0()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        // The target is drawn with GetMaxPointDistance scaled to three quarters and in full, for
        // example 600 and 800 when the maximum is 800. The point is then fully revealed and marked
        // not passed.
        branchMissions[0].targetPoint = ReGameController.Instance.GetRandomPointWithLimit(9, 9, ReGameController.Instance.GetMaxPointDistance() * 3f / 4f, ReGameController.Instance.GetMaxPointDistance());
        SetPointAllSeen(branchMissions[0].targetPoint);
        branchMissions[0].targetPoint.passed = false;
        // The numbered getters add the template without checking the list; GetBranchMission is the
        // variant that skips missions already present.
        ReGameController.Instance.worldData.Missions.Add(branchMissions[0]);
        RefreshMissionTable();
    }

    /// <summary>
    /// 获得支线任务1
    /// </summary>
    public void GetBranchMission1()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        branchMissions[1].targetPoint = ReGameController.Instance.GetRandomPointWithLimit(9, 9, ReGameController.Instance.GetMaxPointDistance() * 3f / 4f, ReGameController.Instance.GetMaxPointDistance());
        SetPointAllSeen(branchMissions[1].targetPoint);
        branchMissions[1].targetPoint.passed = false;
        ReGameController.Instance.worldData.Missions.Add(branchMissions[1]);
        RefreshMissionTable();
    }

    /// <summary>
    /// 获得支线任务12
    /// </summary>
    public void GetBranchMission12()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        // Missions 12, 14 and 15 limit the target by GlobalData.MissionDistance rather than by the
        // map-wide maximum distance.
        branchMissions[12].targetPoint = ReGameController.Instance.GetRandomPointWithLimit(2, GlobalData.MissionDistance);
        SetPointAllSeen(branchMissions[12].targetPoint);
        branchMissions[12].targetPoint.passed = false;
        ReGameController.Instance.worldData.Missions.Add(branchMissions[12]);
        RefreshMissionTable();
    }
    /// <summary>
    /// 获得支线任务13
    /// </summary>
    public void GetBranchMission13()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        // No target point is set; MissionIcon hides its show-target button for missions whose
        // targetPoint is null.
        branchMissions[13].targetPoint = null;
        ReGameController.Instance.worldData.Missions.Add(branchMissions[13]);
        RefreshMissionTable();
    }

    /// <summary>
    /// 获得支线任务14
    /// </summary>
    public void GetBranchMission14()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        branchMissions[14].targetPoint = ReGameController.Instance.GetRandomPointWithLimit(2, GlobalData.MissionDistance);
        SetPointAllSeen(branchMissions[14].targetPoint);
        branchMissions[14].targetPoint.passed = false;
        ReGameController.Instance.worldData.Missions.Add(branchMissions[14]);
        RefreshMissionTable();

    }
    /// <summary>
    /// 获得支线任务15
    /// </summary>
    public void GetBranchMission15()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        branchMissions[15].targetPoint = ReGameController.Instance.GetRandomPointWithLimit(7, GlobalData.MissionDistance);
        SetPointAllSeen(branchMissions[15].targetPoint);
        branchMissions[15].targetPoint.passed = false;
        ReGameController.Instance.worldData.Missions.Add(branchMissions[15]);
        RefreshMissionTable();
    }

    /// <summary>
    /// 获得支线任务16
    /// </summary>
    public void GetBranchMission16()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        branchMissions[16].targetPoint = null;
        ReGameController.Instance.worldData.Missions.Add(branchMissions[16]);
        RefreshMissionTable();
    }

    /// <summary>
    /// 获得支线任务17
    /// </summary>
    public void GetBranchMission17()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        branchMissions[17].targetPoint = null;
        ReGameController.Instance.worldData.Missions.Add(branchMissions[17]);
        RefreshMissionTable();
    }

    /// <summary>
    /// Generic branch getter. It does nothing if the template is already in the world list.
    /// Otherwise it limits the target by 1.5 times MissionDistance and sets only the point's seen
    /// flag rather than all reveal flags. It also records id in BranchMissionHappened.
    /// </summary>
    public void GetBranchMission(int id)
    {
        if (!ReGameController.Instance.worldData.Missions.Contains(branchMissions[id]))
        {
            NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
            branchMissions[id].targetPoint = ReGameController.Instance.GetRandomPointWithLimit(4, 1.5f * GlobalData.MissionDistance);
            branchMissions[id].targetPoint.seen = true;
            branchMissions[id].targetPoint.passed = false;

            ReGameController.Instance.worldData.Missions.Add(branchMissions[id]);
            RefreshMissionTable();

            ReGameController.Instance.worldData.BranchMissionHappened.Add(id);
        }
    }

    /// <summary>
    /// 完成支线任务
    /// </summary>
    public void FinishBranchMission(string normalID)
    {
        // normalID is one-based, so "1" selects branchMissions[0].
        int missionID = int.Parse(normalID) - 1;
        branchMissions[missionID].finished = true;
        ReGameController.Instance.FinishMission(branchMissions[missionID].name);
    }

    /// <summary>
    /// 支线任务失败
    /// </summary>
    public void BranchMissionFailed(string normalID)
    {
        int missionID = int.Parse(normalID) - 1;

        //获取移除任务的位置
        int removeMissionID = -1;
        // The loop has no break, so if several entries share the name, the last one wins.
        for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++)
        {
            if (ReGameController.Instance.worldData.Missions[i].name == branchMissions[missionID].name)
            {
                removeMissionID = i;
            }
        }

        // Gives up only a mission that was found and is not already finished. The message is the
        // localized mission name followed by the localized failure text.
        if (removeMissionID != -1 && !ReGameController.Instance.worldData.Missions[removeMissionID].finished)
        {
            ReGameController.Instance.GiveUpMission(ReGameController.Instance.worldData.Missions[removeMissionID], LTLocalization.GetText(ReGameController.Instance.worldData.Missions[removeMissionID].name) + LTLocalization.GetText("任务失败！"));
        }
    }

    /// <summary>
    /// Reveals the point itself along with its treasure, danger, building type and special buff
    /// information.
    /// </summary>
    public void SetPointAllSeen(LocalPoint targetPoint)
    {
        targetPoint.seen = true;
        targetPoint.treasureLvSeen = true;
        targetPoint.dangerLvSeen = true;
        targetPoint.buildingTypeSeen = true;
        targetPoint.speLocalBuffSeen = true;
    }

    #endregion

    #region Main Mission

    /// <summary>
    /// Main Mission1
    /// </summary>
    public void GetMainMission1()
    {
        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        //主线任务1，总是集市
        mainMissions[0].targetPoint = ReGameController.Instance.worldData.localPoints[0];
        mainMissions[0].showHourCount = true;
        // The start is stored as an absolute hour count, so day 2 at hour 5 gives 53.
        mainMissions[0].StartHour = ReGameController.Instance.worldData.day * 24 + ReGameController.Instance.worldData.hour;
        ReGameController.Instance.worldData.Missions.Add(mainMissions[0]);
        RefreshMissionTable();

        #region 尝试
        //以下部分用于角色帐本记录

        //记录拜娜妮的主线任务开始，"广场先遣队"
        ReGameDataController.playerPrefData.playerPrefData.SetKey("ForceCollectionID0", 1);

        //记录克里斯SPD帐本记录开始
        ReGameDataController.playerPrefData.playerPrefData.SetKey("CharacterCollectionID9", 1);
        #endregion

        //DemoVersion
        if (ReGameDataController.Instance.Version == Version.DemoVersion)
        {
            // In the demo build, the confirmation menu's text is set first, then CallSureMenu
            // opens the menu.
            ReGameController.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("欢迎来到归家异途2。这段试玩是对于本作的初次窥探，仅开放部分内容及关卡。游戏仍在开发中，不代表最终版本。\n\n[b]请注意，本次试玩流程将在探索10个地点，或是抵达霸主国秘密基地后结束[/b]。");
            ReGameController.Instance.CallSureMenu(string.Empty, string.Empty, string.Empty, false);
        }
    }

    /// <summary>
    /// Main Mission2
    /// </summary>
    public void GetMainMission2()
    {
        #region 尝试
        //以下部分用于角色帐本记录

        //记录克里斯的主线任务开始，"派系-沙"\n\n[拜娜妮与克里斯达成合作]
        ReGameDataController.playerPrefData.playerPrefData.SetKey("CharacterCollectionID10", 1);

        //记录克里斯的出场
        //记录克里斯原名"克里斯汀娜"
        if (RePlayer.Instance.PlayerData.GetHeroData("克里斯") != null)
        {
            // Only when that hero is in the party is the first line of its life description
            // replaced with its loading text.
            RePlayer.Instance.PlayerData.GetHeroData("克里斯").baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText("克里斯").describe;
        }
        #endregion

        NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
        // The target band centres on a quarter of GetMaxPointDistance, plus or minus 100; a
        // maximum of 800 gives bounds of 100 and 300.
        mainMissions[1].targetPoint = ReGameController.Instance.GetRandomPointWithLimit(3, 3, ReGameController.Instance.GetMaxPointDistance() / 4f - 100f, ReGameController.Instance.GetMaxPointDistance() / 4f + 100f);
        SetPointAllSeen(mainMissions[1].targetPoint);
        mainMissions[1].targetPoint.passed = false;
        ReGameController.Instance.worldData.Missions.Add(mainMissions[1]);
        RefreshMissionTable();
        // Taking this mission also unlocks the camp building with index 3.
        ReGameController.Instance.UnlockBuilding(3);
    }
    public void GetMainMission3()
    {
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(ReGameController.Instance.EndDemoVersionGame());
        ReGameController.Instance.worldData.Missions.Add(mainMissions[2]);
    }

    #endregion

    #region 完成任务所执行的方法

    /// <summary>
    /// FinishBranchMission1 and 2 map to branchMissions[0] and [1], while FinishBranchMission15 to
    /// 17 use the same index as their number.
    /// </summary>
    public void FinishBranchMission1()
    {
        branchMissions[0].finished = true;
        ReGameController.Instance.FinishMission(branchMissions[0].name);
        // The main character gets +1 on every base attribute through AddMainPlayerAttriLittle.
        AddMainPlayerAttriLittle();
    }

    public void FinishBranchMission2()
    {
        branchMissions[1].finished = true;
        ReGameController.Instance.FinishMission(branchMissions[1].name);

        // Schedules a newspaper event with a delay drawn from 24 to 47, because the integer
        // Random.Range excludes its upper bound.
        ReGameController.Instance.AddNewspaperEventTimeLine("研究设施意外起火！", UnityEngine.Random.Range(24, 48));
        AddMainPlayerAttriLittle();
    }

    public void FinishBranchMission15()
    {
        branchMissions[15].finished = true;
        ReGameController.Instance.FinishMission(branchMissions[15].name);
        // Adds 2 to each base attribute of the named hero, if that hero is in the party.
        ChangeHeroAttri("克里斯", 2);
    }

    public void FinishBranchMission16()
    {
        branchMissions[16].finished = true;
        ReGameController.Instance.FinishMission(branchMissions[16].name);
        // The shift is unclamped and stacks on repeated calls; rates of 1.0 become 0.9 and 1.1.
        RePlayer.Instance.PlayerData.cookCostRate -= 0.1f;
        RePlayer.Instance.PlayerData.cookExpRate += 0.1f;
    }

    public void FinishBranchMission17()
    {
        branchMissions[17].finished = true;
        ReGameController.Instance.FinishMission(branchMissions[17].name);
        ChangeHeroAttri("哈里西", 2);
    }

    #endregion

    #region 主线任务完成任务所执行的方法

    public void FinishMainMission1()
    {
        mainMissions[0].finished = true;
        ReGameController.Instance.FinishMission(mainMissions[0].name);

        // Grants the first special NPC to the player as a hero.
        RePlayer.Instance.GetHero(ReGameController.Instance.reSpeNpcData[0], true);
        //兰卡雷服役记录
        ReGameDataController.playerPrefData.playerPrefData.SetKey("CharacterCollectionID11", 1);
        ReGameController.Instance.AddNewspaperEventTimeLine("通缉犯哈里西流窜作案", UnityEngine.Random.Range(24, 48));

        // Sends a GameAnalytics design event marking main quest 1 as complete.
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("FinishMainQuest_1");
    }

    public void FinishMainMission2()
    {
        mainMissions[1].finished = true;
        ReGameController.Instance.FinishMission(mainMissions[1].name);

        //亲卫队女战士服役记录
        ReGameDataController.playerPrefData.playerPrefData.SetKey("CharacterCollectionID15", 1);
        ReGameController.Instance.AddNewspaperEventTimeLine("亲卫队女战士因公殉职", UnityEngine.Random.Range(24, 48));

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("FinishMainQuest_2");
    }
    #endregion

    #region 改变英雄属性方法

    /// <summary>
    /// 改变英雄属性
    /// </summary>
    public void ChangeHeroAttri(string name, int num)
    {
        // Adds num to every base attribute, and an unknown name is ignored. With num 2, attributes
        // [5, 7] become [7, 9].
        HeroData heroData = RePlayer.Instance.PlayerData.GetHeroData(name);
        if (heroData != null)
        {
            for (int i = 0; i < heroData.baseAttri.Count; i++)
            {
                heroData.baseAttri[i] = heroData.baseAttri[i] + num;
            }
        }
    }


    /// <summary>
    /// 给主角属性加点
    /// </summary>
    public void AddMainPlayerAttri()
    {
        // Gives +5 to each base attribute of the main character; the Little variant gives +1.
        ChangeHeroAttri("拜娜妮", 5);
    }

    /// <summary>
    /// 给主角属性加点
    /// </summary>
    public void AddMainPlayerAttriLittle()
    {
        ChangeHeroAttri("拜娜妮", 1);
    }

    #endregion
}
