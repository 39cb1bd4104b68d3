/*
 * Connects the game to the WeGame rail SDK for achievement progress and DLC ownership, but only in
 * the WeGame build; other builds destroy the object at Start. Start initializes the SDK and issues
 * three asynchronous requests, each keeping its immediate return in a Temp result field.
 * Registered callbacks, fired from RailFireEvents in Update, promote those into the Load result
 * fields. Update then merges server achievement progress into local player preferences once, and
 * afterwards uploads local progress on a timer and again at quit, before the SDK is finalized.
 */
using LitJson;
using UnityEngine;

using System;
using rail;

public class WegameManager : MonoBehaviour {

    /// <summary>
    /// 成就及统计数据上传间隔
    /// </summary>
    public float UpdateTime;

    /// <summary>
    /// Set when the countdown expires and cleared in the same frame once both save results read
    /// success.
    /// </summary>
    private bool m_bStoreStats;   //是否上传状态信息
    /// <summary>
    /// Countdown to the next upload; it starts at 10 in Start, so the first upload comes after 10
    /// seconds' worth of RealTime.deltaTime once both loads finish, and later ones every
    /// UpdateTime.
    /// </summary>
    private float lastStoreTimeCount;
    RailGameID gameID;
    RailID player;
    RailDlcID endlessDlcID;
    IRailStatisticHelper stats_helper;
    IRailPlayerStats player_stats;
    /// <summary>
    /// Each feature has a Temp result (whether the request was accepted) and a Load result that its
    /// callback sets to success only if the Temp result was success; all start as kFailure in
    /// Start.
    /// </summary>
    public static RailResult staTempLoadResult;//玩家数据临时保存结果
    public static RailResult staLoadResult;//下载结果
    public static RailResult staSaveResult;//存储结果
    IRailAchievementHelper ach_helper;
    IRailPlayerAchievement player_ach;
    public static RailResult achTempLoadResult;//玩家数据临时保存结果
    public static RailResult achLoadResult;//下载结果
    public static RailResult achSaveResult;//存储结果
    IRailDlcHelper dlc_helper;
    public static RailResult dlcTempLoadResult;//玩家数据临时保存结果
    public static RailResult dlcLoadResult;//下载结果

    // Use this for initialization
    void Start () {
        // Runs only in the WeGame build; DontDestroyOnLoad keeps the object and its SDK session
        // alive across scene loads.
        if (ReGameDataController.Instance.Version != Version.WeGameVersion)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        //初始化 runtime 参数
        lastStoreTimeCount = 10;
        gameID = new RailGameID();
        player = new RailID();
        endlessDlcID = new RailDlcID();
        gameID.id_ = 0;//WeGame game id
        player.id_ = 0;//get user from weGame
        endlessDlcID.id_ = 2000356;//dlc3
        staTempLoadResult = RailResult.kFailure;
        staLoadResult = RailResult.kFailure;
        staSaveResult = RailResult.kFailure;
        achTempLoadResult = RailResult.kFailure;
        achLoadResult = RailResult.kFailure;
        achSaveResult = RailResult.kFailure;
        dlcTempLoadResult = RailResult.kFailure;
        dlcLoadResult = RailResult.kFailure;

        if (rail_api.RailNeedRestartAppForCheckingEnvironment(gameID, 0, null))
        {
            Application.Quit();
        }

        if (!rail_api.RailInitialize())
        {
            Application.Quit();
        }
        // The requests are issued after RailInitialize; their callbacks arrive later, from
        // RailFireEvents in Update.
        StartStats();
        StartAch();
        StartDlc();


    }

    void StartStats()
    {
        //注册玩家数据回调
        rail_api.CSharpRailRegisterEvent(RAILEventID.kRailEventStatsPlayerStatsReceived, PlayerStatsReceived);
        stats_helper = rail_api.RailFactory().RailStatisticHelper();
        player_stats = stats_helper.CreatePlayerStats(player);
        // The return value only says whether the request was accepted; PlayerStatsReceived checks
        // it before marking the load done.
        staTempLoadResult = player_stats.AsyncRequestStats("");
    }

    void StartAch()
    {
        rail_api.CSharpRailRegisterEvent(RAILEventID.kRailEventAchievementPlayerAchievementReceived, PlayerAchievementReceived);
        ach_helper = rail_api.RailFactory().RailAchievementHelper();
        player_ach = ach_helper.CreatePlayerAchievement(player);
        achTempLoadResult = player_ach.AsyncRequestAchievement("");
    }

    void StartDlc()
    {
        rail_api.CSharpRailRegisterEvent(RAILEventID.kRailEventDlcCheckAllDlcsStateReadyResult, Instance_OnDLCReceived);
        dlc_helper = rail_api.RailFactory().RailDlcHelper();
        dlcTempLoadResult = dlc_helper.AsyncCheckAllDlcsStateReady("");
    }
    /// <summary>
    /// Asks about the endless DLC only after the all-DLC state check has reported in.
    /// </summary>
    void CheckDLCState()
    {
        if (dlcLoadResult == RailResult.kSuccess)
        {
            dlc_helper.IsOwnedDlc(endlessDlcID);
        }
    }

    /// <summary>
    /// Uploads one last time before RailFinalize, while the SDK is still initialized.
    /// </summary>
    void OnApplicationQuit()
    {
        UploadPlayerStateAndAch();
        rail_api.RailFinalize();
    }
    /// <summary>
    /// Static, so they stay set for the rest of the session and each download runs only once.
    /// </summary>
    public static bool playerStaLoaded = false;
    public static bool playerAchLoaded = false;
    // Update is called once per frame
    void Update () {

        // Dispatches pending SDK events; the registered callbacks run inside this call, so the
        // Load results checked below can change in this same frame.
        rail_api.RailFireEvents();
        if (dlcLoadResult== RailResult.kSuccess)
        {
            CheckDLCState();
        }
        if (staLoadResult == RailResult.kSuccess && !playerStaLoaded)
        {
            DownloadPlayerState();//更新下载完玩家状态保存信息
        }
        if (achLoadResult == RailResult.kSuccess && !playerAchLoaded)
        {
            DownloadPlayerAch();//下载成就信息
        }
        if (playerAchLoaded && playerStaLoaded)
        {

            // Counts down only after both downloads, so local progress has been merged with the
            // server's before any upload.
            lastStoreTimeCount -=RealTime.deltaTime;
            if (lastStoreTimeCount < 0)
            {
                m_bStoreStats = true;
                lastStoreTimeCount = UpdateTime;
            };
            if (m_bStoreStats)
            {
                UploadPlayerStateAndAch();//上传状态
                CheckDLCState();
                // The task stays pending until both save results report success.
                m_bStoreStats = !(staSaveResult == RailResult.kSuccess && achSaveResult == RailResult.kSuccess);//上传成功则结束上传任务
            }
        }

    }
    
    /// <summary>
    /// Sends each achievement's locally stored progress as Ach{i}, skipping indices with no
    /// AchData{i} key.
    /// </summary>
    void UploadPlayerStateAndAch()//上传玩家状态信息和成就信息
    {
        // Set up front; a failed trigger is only logged and does not change this value. No stats
        // are kept in this build, so their part succeeds as well.
        achSaveResult = RailResult.kSuccess;
        staSaveResult = RailResult.kSuccess;
        for (int i = 0; i < ReGameDataController.Instance.reAchievementData.Count; i++)
        {
            if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("AchData" + i))
            {
                uint increment = 0;
                // For dataType 0 a float is stored; it is truncated toward zero, made non-negative
                // and cast to uint, so -3.7 becomes 3 and 12.9 becomes 12.
                if (ReGameDataController.Instance.reAchievementData[i].dataType == 0)
                {
                    increment = (uint)Mathf.Abs((int)ReGameDataController.playerPrefData.playerPrefData.GetFloat("AchData" + i));//成就达成值
                }
                else
                {
                    increment = (uint)Mathf.Abs((int)ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData" + i));//成就达成值
                }
                // A failed trigger for one index is logged, and the loop moves on to the next.
                RailResult res = player_ach.AsyncTriggerAchievementProgress("Ach" + i, increment);
                if (res != RailResult.kSuccess)
                    Debug.Log("上传成就出错: Ach" + i + ": " + res.ToString());
            }
        }
        Debug.Log("成就信息上传结果" + achSaveResult.ToString());
    }
    /// <summary>
    /// Reads each Ach{i} from the server and raises the local AchData{i} value when the server's is
    /// higher, so local progress never decreases: local 5 with server 8 gives 8, while server 3
    /// leaves 5.
    /// </summary>
    void DownloadPlayerAch()
    {
        Debug.Log("开始下载成就数据");
        int achCount = ReGameDataController.Instance.reAchievementData.Count;
        // 连续检查achCount个
        string buff = "";
        int i = 0;
        while (i < achCount)
        {
            // buff is reused for every index; entries that return anything but success are skipped
            // and keep their local value.
            RailResult res = player_ach.GetAchievementInfo("Ach" + i, ref buff);
            if (res == RailResult.kSuccess)
            {
              
                JsonData jdPlayerAchData = LitJson.JsonMapper.ToObject(buff);
                if (ReGameDataController.Instance.reAchievementData[i].dataType == 0)
                {
                    float st = float.Parse(jdPlayerAchData["cur_value"].ToString());
                    if (st>ReGameDataController.playerPrefData.playerPrefData.GetFloat("AchData" + i))
                    {
                        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData" + i, st);
                    }
                }
                else
                {
                    int st = int.Parse(jdPlayerAchData["cur_value"].ToString());
                    if (st > ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData" + i))
                    {
                        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData" + i, st);
                    }
                }

            }
            i++;
        }
        // Set even if every lookup failed, so the download is not retried.
        playerAchLoaded = true;
        Debug.Log("下载玩家成就数据完成！");

    }

    void DownloadPlayerState()
    {
        // Only marks the stats load as done, which, together with playerAchLoaded, lets the upload
        // timer in Update start.
        playerStaLoaded = true;
    }
    // Add some functions to be a listener.
    public void Instance_OnDLCReceived(RAILEventID event_id, IntPtr data)
    {
        if (dlcTempLoadResult == RailResult.kSuccess)
        {
            dlcLoadResult = RailResult.kSuccess;
        }
    }
    public void PlayerStatsReceived(RAILEventID event_id, IntPtr data)
    {
        // Same pattern as the DLC listener: the load counts as done only if AsyncRequestStats was
        // accepted.
        if (staTempLoadResult == RailResult.kSuccess)
        {
            staLoadResult = RailResult.kSuccess;
        }
    }
    public void PlayerAchievementReceived(RAILEventID event_id, IntPtr data)
    {
        // Promotes the achievement load to success only if AsyncRequestAchievement was accepted,
        // which lets Update run DownloadPlayerAch.
        if (achTempLoadResult == RailResult.kSuccess)
        {
            achLoadResult = RailResult.kSuccess;
        }
    }
    public void PlayerStatsStored(RAILEventID event_id, IntPtr data)
    {
    }
    public void PlayerAchievementStored(RAILEventID event_id, IntPtr data)
    {
    }

}
