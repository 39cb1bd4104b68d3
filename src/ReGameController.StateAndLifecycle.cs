/*
 * Runs the world-map scene as a singleton. Awake works out whether the scene was entered for a new
 * game or a loaded save by finding and destroying marker objects. Start then either generates a
 * fresh map and starting army, or restores saved world data and rebuilds the point, road and
 * government-army visuals from it; after that it syncs the player icon, shops, missions, building
 * states and mist positions. LateUpdate runs every frame after that. It handles Escape and F5,
 * shows queued newspaper and unlock popups, fires plot and tutorial triggers, and applies
 * day-night colours and area particles. It also moves government armies, and most of these steps
 * are gated by HaveNoSpeUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public partial class ReGameController : MonoBehaviour {
	/// <summary>
	/// Set by EndDemoVersionGame before its first yield. LateUpdate can start that coroutine on
	/// many frames, so this flag makes the closing sequence run only once.
	/// </summary>
	public bool endDemoGameCalled;
	/// <summary>
	/// noWarFog, freeMove and allScaned are always set together in Start: all true for a non-normal
	/// new game or a loaded test-version save, and all false otherwise. When neither marker object
	/// is found, Start leaves them at their serialized values.
	/// </summary>
	public bool noWarFog;
	public bool freeMove;
	public bool allScaned;
	public bool allPassed;
	public bool dieChangePos;
	public WorldData worldData;
    /// <summary>
    /// Indexed by pointId in Start and LateUpdate to reach the icon of the player's point, so
    /// GenerateMainMap or GenerateFullPoint must have filled it before Start reads it.
    /// </summary>
    public List<LocalPointFull> localPointsFull = new List<LocalPointFull>();
    public GameObject[] backGroundNow = new GameObject[3];
    public GameObject[] backGroundNext = new GameObject[3];
	public List<GameObject> GovArmyIcon;
	public List<RareData> rareData;
    public List<LocalSizeData> localSizeData;
    public List<AreaType> areaTypeData;
	public List<ReWeaponTypeData> reWeaponTypeData;
    public List<ReDecorationData> reDecorationCraftResource;

    public List<DiplomacyForceData> diplomacyForceDataBase;
    public List<CampBuildingData> campBuildingDataBase;
	public List<ReMissionTypeData> reMissionTypeData;
	public List<EnemyArmyData> reEnemyBossData;
	public List<HeroData> reBossData;
	public List<HeroData> reSpeNpcData;
	public List<ReSimpleMissionData> simpleMissionDataBase;
	public List<GodData> godData;
	public List<LocalSpeEventData> reLocalSpeEventDataBase;
	public List<GovArmyDataBase> govArmyDataBase;
	public List<AncientTreasureData> TreasureNameBefore;
	public List<AncientTreasureData> TreasureMaterial;
	public List<AncientTreasureData> TreasureName;
	public List<RoadType> RoadTypeData;
	public GameObject GameUI;
	public GameObject AbovePanel;
	public GameObject MostTopPanel;
	public GameObject EventIconPanel;
	public GameObject armyDetailTab;
	public int totalLocalPointNum;
	public int resistPointNum;
	public float minPointDistance;
	public GameObject mainMapPanel;
	public GameObject localMap;
	public GameObject localMapUI;
	public GameObject campObj;
	public GameObject campButtonUI;
	/// <summary>
	/// Start refreshes one controller per entry of worldData.campBuildingLv, so this array must be
	/// at least that long. On Escape, only the first controller with open UI is closed.
	/// </summary>
	public BuildingController[] campBuildingController;
    public GameObject campFire;
	public GameObject playerIcon;
	public GameObject moveTargetIcon;
	public Transform localStartPoint;
	public Transform localEndPoint;
	public GameObject localPointPrefab;
	public GameObject roadPrefab;
	public GameObject localMapButton;
	public GameObject mapButton;
	public GameObject retreatButton;
    public GameObject skipTimeButton;
	public GameObject traderButton;
	public GameObject caravanSkeleton;
	public GameObject blackBack;
	public GameObject sureMenu;
	public bool playerMoving;
	public PointRoad nowRoad;
	/// <summary>
	/// While this is non-null, Escape does not close the main map.
	/// </summary>
	public LocalPointFull targetPoint;
	public bool middleRoadEventHappened;
	public GameObject settingMenu;
    public GameObject smokePrefab;
    public GameObject gameLosePanel;
    public GameObject gameEndBlack;
    public GameObject nowLocalPoint;
    /// <summary>
    /// mistObj and mistStartPos are parallel arrays. If mistStartPos is empty at Start, it captures
    /// the current positions; otherwise every mist object is moved back to its stored position, so
    /// both arrays must then have the same length.
    /// </summary>
    public GameObject[] mistObj;
    public Vector3[] mistStartPos;
    public float mistSelfSpeed;
    public float mistFullAlpha;
    public float tempSellMoney;
	public ReWeaponData tempSellWeapon;
	public ReArmorData tempSellArmor;
	public ReDecorationData tempSellDecoration;
    private Color sunAndCloudColorOffset;

    //---------------------------------------
    private bool isNewStart;
    private bool isLoadGame;
    /// <summary>
    /// Assigned in Awake, so Instance is null until a controller has woken, and a later Awake
    /// replaces it.
    /// </summary>
    private static ReGameController _instance;
    public static ReGameController Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Reads the two scene-entry markers. If neither exists, Start falls back to generating a map
    /// with the test army.
    /// </summary>
    private void Awake()
    {
        _instance = this;

        // GameObject.Find returns only an active object with this exact name. Its presence alone
        // is the signal, and the object is destroyed once read so the flag is consumed.
        GameObject newGameDataObj = GameObject.Find("NewStart");
        if (newGameDataObj != null)
        {
            isNewStart = true;
            Destroy(newGameDataObj);
        }
        else
        {
            isNewStart = false;
        }

        GameObject loadDataObj = GameObject.Find("LoadGame");
        if (loadDataObj != null)
        {
            isLoadGame = true;
            Destroy(loadDataObj);
        }
        else
        {
            isLoadGame = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        // There are three start paths: a new game (normal or test), a loaded save, or no marker at
        // all.
        if (isNewStart)
        {
            // A new game that is not a normal start turns on the debug flags: no fog, free
            // movement and everything scanned.
            if (!NewGameData.Instance.normalStart)
            {
                noWarFog = true;
                freeMove = true;
                allScaned = true;
            }
            else
            {
                noWarFog = false;
                freeMove = false;
                allScaned = false;
            }

            // The player starts on localPoints[0], with lastPoint set to the same point, so
            // generation must produce at least one point.
            GenerateMainMap();
            worldData.playerPoint = worldData.localPoints[0];
            worldData.lastPoint = worldData.playerPoint;
            if (NewGameData.Instance.normalStart)
            {
                // testVersion is stored in worldData so that a later load can restore the matching
                // debug flags.
                NormalBuildPlayerArmy();
                worldData.testVersion = false;
            }
            else
            {
                RePlayer.Instance.TestBuildPlayerArmy();
                worldData.testVersion = true;
            }
        }
        else
        {
            if (isLoadGame)
            {
                // Load must run before worldData.testVersion is read, because the flags below
                // depend on the saved value.
                ReGameDataController.Instance.Load();
                if (worldData.testVersion)
                {
                    noWarFog = true;
                    freeMove = true;
                    allScaned = true;
                }
                else
                {
                    noWarFog = false;
                    freeMove = false;
                    allScaned = false;
                }

                // For a loaded save, only the visuals are rebuilt from the restored data: points,
                // roads, government-army icons and their facing. Nothing is regenerated.
                GenerateFullPoint();
                CreateRoadObj();
                GenerateGovArmyIcon(false);
                RefreshAllGovArmyDirection();
            }
            else
            {
                // With no marker, a map is generated and the test army is built, but testVersion
                // and the debug flags are left untouched.
                GenerateMainMap();
                worldData.playerPoint = worldData.localPoints[0];
                worldData.lastPoint = worldData.playerPoint;
                RePlayer.Instance.TestBuildPlayerArmy();
            }
        }

        // Places the player icon exactly on the map icon of the current point.
        playerIcon.transform.localPosition = localPointsFull[worldData.playerPoint.pointId].icon.transform.localPosition;

        EnvironmentController.Instance.ResetNowWeather();

        // IndexOf gives -1 if playerPoint is not an element of localPoints. LateUpdate recomputes
        // this value every frame.
        worldData.playerPointID = worldData.localPoints.IndexOf(worldData.playerPoint);



        SetBackgroundSprite();
        // Only fresh worlds roll new special events, shops and missions; a loaded save keeps the
        // ones it stored.
        if (!isLoadGame)
        {
            RefreshSpeEvent();
            RegenerateAllShopsAndMission();
        }

        UpdateMainMap();
        MissionController.Instance.RefreshMissionTable();
        HeroList.Instance.BuildMenu();
        ClearTempSellData();

        for (int i = 0; i < Instance.worldData.campBuildingLv.Count; i++)
        {
            Instance.campBuildingController[i].RefreshBuildingState();
        }

        // The first run records the mist layout, and later runs reset the mist to that layout.
        if (mistStartPos.Length == 0)
        {
            mistStartPos = new Vector3[mistObj.Length];
            for (int i = 0; i < mistObj.Length; i++)
            {
                mistStartPos[i] = mistObj[i].transform.localPosition;
            }
        }
        else
        {
            for (int i = 0; i < mistObj.Length; i++)
            {
                mistObj[i].transform.localPosition = mistStartPos[i];
            }
        }

        // Pads armorExp with zeros until it has one entry per armor definition. For example, 3
        // entries against 5 armors gets two 0s appended, so indexing by armor never goes out of
        // range.
        while (RePlayer.Instance.PlayerData.armorExp.Count < ReGameDataController.Instance.reArmorData.Count)
        {
            RePlayer.Instance.PlayerData.armorExp.Add(0);
        }
    }

    /// <summary>
    /// Builds the starting party and inventory from NewGameData and the legacy levels held in
    /// player prefs. It destroys the NewGameData object partway through, so every read of it must
    /// come before that line. Start reads normalStart before calling this method.
    /// </summary>
    private void NormalBuildPlayerArmy()
    {
        worldData.testVersion = false;
        worldData.gameDifficulty = NewGameData.Instance.gameDifficulty;
        worldData.hardMode = NewGameData.Instance.hardMode;
        for (int i = 0; i < NewGameData.Instance.StartHero.Count; i++)
        {
            RePlayer.Instance.GetHero(NewGameData.Instance.StartHero[i], false);
            // Each start hero is removed from backup, if GetHero put it there, and added to
            // formation.
            RePlayer.Instance.PlayerData.backup.Remove(NewGameData.Instance.StartHero[i]);
            RePlayer.Instance.PlayerData.formation.Add(NewGameData.Instance.StartHero[i]);
        }

        // Only heros[0] and heros[1] receive every skill of their job, so at least two heroes are
        // expected. Star is total base attributes / 5, clamped to 1..5: a total of 40 gives 8,
        // which is clamped to 5; a total of 3 gives less than 1, which is clamped to 1.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < ReGameDataController.Instance.GetJobData(RePlayer.Instance.PlayerData.heros[i].jobName).skill.Count; j++)
            {
                RePlayer.Instance.PlayerData.heros[i].skillData.Add(ReGameDataController.Instance.GetJobData(RePlayer.Instance.PlayerData.heros[i].jobName).skill[j]);
            }
            RePlayer.Instance.PlayerData.heros[i].star = Mathf.Clamp(RePlayer.Instance.PlayerData.heros[i].CountAllBaseAttri() / 5, 1, 5);
        }
        Destroy(NewGameData.Instance.gameObject);

        // These legacy levels are read from player prefs, which persist across runs, not from the
        // world save.
        int weaponLevel1 = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel5");
        int armorLevel = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel6");
        int decorationLevel = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel7");

        // Two weapons are made from the same level L, with first arguments (L+2)/4 and L/4 and a
        // second argument of L%2. For L=6 that gives 2 and 1, both with 0; for L=5 it gives 1 and
        // 1, both with 1. The first weapon therefore reaches each new tier two levels earlier.
        RePlayer.Instance.GetWeapon(Instance.WeaponGenerator((int)((weaponLevel1 + 2) / 4), weaponLevel1 % 2, new List<int> { 1, 2, 4 }, true));
        RePlayer.Instance.GetWeapon(Instance.WeaponGenerator((int)(weaponLevel1 / 4), weaponLevel1 % 2, new List<int> { 1, 2, 4 }, true));
        // At most one armor is given, with arguments L%4 and L/4: L=6 gives 2 and 1. A level of 0
        // gives no armor.
        if (armorLevel > 0)
        {
            for (int i = 0; i < 1; i++)
            {
                RePlayer.Instance.GetArmor(Instance.ArmorGenerator(armorLevel % 4, (int)(armorLevel / 4), true));
            }
        }
        if (decorationLevel > 0)
        {
            // The count is 1 + L%5 and the tier is 2 + L/5. L=4 gives five decorations at tier 2,
            // while L=7 gives three at tier 3, so the count drops each time the tier rises.
            int amount = 1 + decorationLevel % 5;
            for (int i = 0; i < amount; i++)
            {
                RePlayer.Instance.GetDecoration(Instance.DecorationGenerator(2 + (int)(decorationLevel / 5), true));
            }
        }
        // Random.Range with int arguments excludes the maximum, so money and supply each roll
        // 90..109 on their own, plus 20 per LegacyLevel2; level 3 gives 150..169. Oil is 20 in
        // CheckVersion and otherwise 5..9, plus one per level.
        RePlayer.Instance.PlayerData.money = UnityEngine.Random.Range(90, 110) + ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel2") * 20;
        RePlayer.Instance.PlayerData.supply = UnityEngine.Random.Range(90, 110) + ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel2") * 20;
        RePlayer.Instance.PlayerData.oil = (ReGameDataController.Instance.Version == Version.CheckVersion ? 20 : UnityEngine.Random.Range(5, 10)) + ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel2");
        // Wood, stone, metal and elec all start equal to LegacyLevel3.
        RePlayer.Instance.PlayerData.wood = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel3");
        RePlayer.Instance.PlayerData.stone = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel3");
        RePlayer.Instance.PlayerData.metal = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel3");
        RePlayer.Instance.PlayerData.elec = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel3");
        int itemLevel = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel4");
        // Gives one item per LegacyLevel4 level, with ids cycling 50, 51, 52, 53; level 6 gives
        // 50, 51, 52, 53, 50, 51.
        for (int i = 0; i < itemLevel; i++)
        {
            RePlayer.Instance.GetItem(new GetResource(50 + i % 4, 2));
        }

        // CheckVersion resets every camp building level to 0.
        if (ReGameDataController.Instance.Version == Version.CheckVersion)
        {
            for (int i = 0; i < Instance.worldData.campBuildingLv.Count; i++)
            {
                Instance.worldData.campBuildingLv[i] = 0;
            }
        }
        // Plot 0 is triggered last, after the army, items and resources exist.
        PlotController.Instance.PlotHappen(0);
    }

    /// <summary>
    /// True only when no modal overlay is up: the special-show panel, newspaper, camp event, plot,
    /// a running tutorial (tutorialStarted is not -1), a visible stuff UI, an ongoing car fight, or
    /// a busy gamble. LateUpdate uses it to hold back popups, plots and army moves.
    /// </summary>
    public bool HaveNoSpeUI()
    {
        bool haveNoSpeUI = !RePlayer.Instance.speShowPanel.activeInHierarchy
            && !NewspaperController.Instance.newspaperUI.activeInHierarchy
            && !NewspaperController.Instance.campeventUI.activeInHierarchy
            && !PlotController.Instance.plotUI.activeInHierarchy
            && TutorialController.Instance.tutorialStarted == -1
            && (!LocalEventController.Instance.stuffUI.activeInHierarchy || LocalEventController.Instance.stuffUI.GetComponent<UIPanel>().alpha == 0)
            && (CarFightController.Instance == null || CarFightController.Instance.carFightState == FightState.notFighting)
            && !GambleController.isBusy;
        return haveNoSpeUI;
    }

    public bool CanSave()
    {
        // Saving is never allowed in hard mode, and otherwise only while the camp is active.
        if (worldData.hardMode || !campObj.activeInHierarchy)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Runs after the frame's Update calls. Most popup blocks show only the first pending entry and
    /// then break, so queued items come out one per frame.
    /// </summary>
    void LateUpdate()
    {
        // Escape closes one thing, in priority order: tomb UI, free trade UI, collection, the
        // first open camp building, then the main map if it is fully visible, else the hero
        // detail, else the settings menu. closeSomeThing stops each later check once something has
        // closed.
        if (Input.GetKeyDown(KeyCode.Escape) && HaveNoSpeUI())
        {
            bool closeSomeThing = false;

            if (TombButton.Instance != null && TombButton.Instance.buildingUIActive && !closeSomeThing)
            {
                TombButton.Instance.SetBuildingUIState(false);
                closeSomeThing = true;
            }

            if (FreeTradeController.Instance != null && FreeTradeController.Instance.buildingUIActive && !closeSomeThing)
            {
                FreeTradeController.Instance.SetBuildingUIState(false);
                closeSomeThing = true;
            }

            if (CollectionManager.Instance != null && CollectionManager.Instance.gameObject.activeInHierarchy && CollectionManager.Instance.GetComponent<UISprite>().alpha > 0 && !closeSomeThing)
            {
                CollectionManager.Instance.CollectionButtonClicked();
                closeSomeThing = true;
            }

            if (!closeSomeThing)
            {
                for (int i = 0; i < campBuildingController.Length; i++)
                {
                    if (campBuildingController[i].buildingUIActive)
                    {
                        campBuildingController[i].SetBuildingUIState(false);
                        closeSomeThing = true;
                        break;
                    }
                }
            }

            // When the main map is fully shown but a move target exists or the government-move
            // cover is up, nothing closes, because the hero and settings branch is skipped.
            if (mainMapPanel.GetComponent<UIPanel>().alpha == 1 && !closeSomeThing)
            {
                if (targetPoint == null && !MapController.Instance.govMoveCover.activeInHierarchy)
                {
                    MapButtonFuc.Instance.MapButtonClicked();
                    closeSomeThing = true;
                }
            }
            else
            {
                // A shown hero whose name is empty counts as no hero.
                if ((RePlayer.Instance.nowShowHero != null && RePlayer.Instance.nowShowHero.name != string.Empty) && !closeSomeThing)
                {
                    RePlayer.Instance.UnShowHeroDetail();
                    closeSomeThing = true;
                }

                if (!closeSomeThing && HudController.Instance.settingButton.activeInHierarchy)
                {
                    settingMenu.GetComponent<SettingMenu>().SettingButtonClicked();
                }
            }
        }

        if (CanSave() && Input.GetKeyDown(KeyCode.F5))
        {
            ReGameDataController.Instance.Save(true);
        }

        worldData.playerPointID = worldData.localPoints.IndexOf(worldData.playerPoint);
        // Accumulates play time in player prefs every frame, using NGUI's RealTime.deltaTime.
        ReGameDataController.playerPrefData.playerPrefData.SetKey("TotalGameTime", ReGameDataController.playerPrefData.playerPrefData.GetFloat("TotalGameTime") + RealTime.deltaTime);

        // Newspapers are held while an overlay is up, while government armies need to move, or
        // while the local map is open. Scanning backward keeps the removal index-safe, and only
        // the first expired entry found is shown per frame.
        if (HaveNoSpeUI() && !MapController.Instance.govArmyNeedMove && !localMap.activeInHierarchy)
        {
            for (int i = worldData.newspaperEventTimeLine.Count - 1; i >= 0; i--)
            {
                if (worldData.newspaperEventTimeLine[i].leftTime <= 0)
                {
                    NewspaperController.Instance.ShowNewsPaper(worldData.newspaperEventTimeLine[i].title, true, worldData.newspaperEventTimeLine[i].replaceStrings);
                    worldData.newspaperEventTimeLine.Remove(worldData.newspaperEventTimeLine[i]);
                    break;
                }
            }
        }

        //玩家进行移动
        ManagePlayerMoveOnBigMap();

        //大地图和小地图进入按钮
        RefreshMapButtonAndLocalMapButton();

        // The explore button is shown only on the world view, at a point with a map icon. A passed
        // point takes precedence over a locked one, and both disable the button. The else branch
        // hides only this button, so the trader button and caravan keep their last state.
        if (worldData.playerPoint != null && !localMap.activeInHierarchy && localPointsFull[worldData.playerPoint.pointId].icon != null)
        {
            localMapButton.SetActive(true);
            if (worldData.playerPoint.passed)
            {
                localMapButton.GetComponent<UIButton>().isEnabled = false;
                localMapButton.transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("探索完成");
            }
            else if (worldData.playerPoint.locked)
            {
                localMapButton.GetComponent<UIButton>().isEnabled = false;
                localMapButton.transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("区域被封锁");
            }
            else
            {
                localMapButton.GetComponent<UIButton>().isEnabled = true;
                localMapButton.transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("开始探索");
            }

            if (worldData.playerPoint.haveCaravan)
            {
                traderButton.SetActive(true);
                caravanSkeleton.SetActive(true);
            }
            else
            {
                traderButton.SetActive(false);
                caravanSkeleton.SetActive(false);
            }
        }
        else
        {
            localMapButton.SetActive(false);
        }


        //昼夜交替
        ManageSunAndCloudColorOffset();
        // One day-night colour is computed per frame and applied to the map, the camp and the
        // background alike.
        Color daynightColor = GetDaynightColor();
        SetMainMapDaynightColor(daynightColor);
        SetCampDaynightColor(daynightColor);
        SetBackgroundDaynighColor(daynightColor);

        ManageMistAlpha(GetMistAlpha());
        ManageMistMove(AreaGameController.Instance.backGroundScrolling);

        // Enables the particles of the area whose index equals the player point's areaType, unless
        // the player is indoors, and disables the particles of every other area. The
        // activeInHierarchy checks avoid redundant SetActive calls.
        if (Instance.worldData.playerPoint != null)
        {
            for (int i = 0; i < Instance.areaTypeData.Count; i++)
            {
                if (i == Instance.worldData.playerPoint.areaType && !LocalEventController.Instance.isIndoor)
                {
                    for (int j = 0; j < Instance.areaTypeData[i].areaSpeParticle.Count; j++)
                    {
                        if (!Instance.areaTypeData[i].areaSpeParticle[j].activeInHierarchy)
                        {
                            Instance.areaTypeData[i].areaSpeParticle[j].SetActive(true);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < Instance.areaTypeData[i].areaSpeParticle.Count; j++)
                    {
                        if (Instance.areaTypeData[i].areaSpeParticle[j].activeInHierarchy)
                        {
                            Instance.areaTypeData[i].areaSpeParticle[j].SetActive(false);
                        }
                    }
                }
            }
        }

        // Finished missions are also held while the gamble cover is shown; at most one is
        // completed per frame.
        if (HaveNoSpeUI() && (GambleController.Instance == null || !GambleController.Instance.Cover.activeInHierarchy))
        {
            for (int i = 0; i < worldData.Missions.Count; i++)
            {
                if (worldData.Missions[i].finished)
                {
                    FinishMission(worldData.Missions[i]);
                    break;
                }
            }
        }


        // Tactics, food recipes, car parts and car weapons each queue a popup through a flag. In
        // each list, the first flagged entry is shown and its flag is cleared before the loop
        // breaks.
        if (HaveNoSpeUI())
        {
            for (int i = 0; i < RePlayer.Instance.PlayerData.tactics.Count; i++)
            {
                if (RePlayer.Instance.PlayerData.tactics[i].needSpeShow)
                {
                    RePlayer.Instance.ShowGetSpeItem(RePlayer.Instance.PlayerData.tactics[i]);
                    RePlayer.Instance.PlayerData.tactics[i].needSpeShow = false;
                    break;
                }
            }
        }

        if (HaveNoSpeUI())
        {
            for (int i = 0; i < RePlayer.Instance.PlayerData.foodRecipes.Count; i++)
            {
                if (RePlayer.Instance.PlayerData.foodRecipes[i].needSpeShow)
                {
                    RePlayer.Instance.ShowGetSpeItem(RePlayer.Instance.PlayerData.foodRecipes[i]);
                    RePlayer.Instance.PlayerData.foodRecipes[i].needSpeShow = false;
                    break;
                }
            }
        }

        if (HaveNoSpeUI())
        {
            for (int i = 0; i < RePlayer.Instance.PlayerData.carPartUnlocked.Count; i++)
            {
                if (!RePlayer.Instance.PlayerData.carPartUnlocked[i].showed)
                {
                    RePlayer.Instance.ShowGetSpeItem(RePlayer.Instance.PlayerData.carPartUnlocked[i], true);
                    RePlayer.Instance.PlayerData.carPartUnlocked[i].showed = true;
                    break;
                }
            }
        }

        if (HaveNoSpeUI())
        {
            for (int i = 0; i < RePlayer.Instance.PlayerData.carWeaponUnlocked.Count; i++)
            {
                if (!RePlayer.Instance.PlayerData.carWeaponUnlocked[i].showed)
                {
                    RePlayer.Instance.ShowGetSpeItem(RePlayer.Instance.PlayerData.carWeaponUnlocked[i], false);
                    RePlayer.Instance.PlayerData.carWeaponUnlocked[i].showed = true;
                    break;
                }
            }
        }


        //世界支线任务
        if (HaveNoSpeUI())
        {
            // Branch missions 16 and 17 are looked up by fixed index. A plot fires once
            // speNumCount reaches speNumNeed, and mission 17 is given up if its named hero is
            // missing from the player's heroes.
            if (HaveMission(MissionController.Instance.branchMissions[16].name) && GetMission(MissionController.Instance.branchMissions[16].name).speNumCount >= MissionController.Instance.branchMissions[16].speNumNeed)
            {
                PlotController.Instance.PlotHappen(42);
            }

            if (HaveMission(MissionController.Instance.branchMissions[17].name))
            {
                if (RePlayer.Instance.PlayerData.GetHeroData("哈里西") == null)
                {
                    GiveUpMission(GetMission(MissionController.Instance.branchMissions[17].name), LTLocalization.GetText(MissionController.Instance.branchMissions[17].name) + LTLocalization.GetText("任务失败！"));
                }
                else if (GetMission(MissionController.Instance.branchMissions[17].name).speNumCount >= MissionController.Instance.branchMissions[17].speNumNeed)
                {
                    PlotController.Instance.PlotHappen(43);
                }
            }

            // Main-story plots fire only in camp. CheckVersion uses a single rule: plot 2 fires
            // once the second local point is passed.
            if (campObj.activeInHierarchy)
            {
                if (ReGameDataController.Instance.Version == Version.CheckVersion)
                {
                    if (Instance.worldData.localPoints[1].passed)
                    {
                        PlotController.Instance.PlotHappen(2);
                    }
                }
                else
                {
                    // Completing branch mission 13's count finishes branch mission "14" and fires
                    // plot 34.
                    if (HaveMission(MissionController.Instance.branchMissions[13].name) && GetMission(MissionController.Instance.branchMissions[13].name).speNumCount >= MissionController.Instance.branchMissions[13].speNumNeed)
                    {
                        MissionController.Instance.FinishBranchMission("14");
                        PlotController.Instance.PlotHappen(34);
                    }

                    // Only one branch of this else-if chain runs per frame. Main-mission steps
                    // come first: when mission n is finished and mission n+1 is neither finished
                    // nor active, the plot that leads into n+1 fires.
                    if (MissionController.Instance.mainMissions[0].finished && !MissionController.Instance.mainMissions[1].finished && !HaveMission(MissionController.Instance.mainMissions[1].name))
                    {
                        PlotController.Instance.PlotHappen(2);
                    }
                    else if (MissionController.Instance.mainMissions[1].finished && !MissionController.Instance.mainMissions[2].finished && !HaveMission(MissionController.Instance.mainMissions[2].name))
                    {
                        PlotController.Instance.PlotHappen(4);
                    }
                    else if (MissionController.Instance.mainMissions[2].finished && !MissionController.Instance.mainMissions[3].finished && !HaveMission(MissionController.Instance.mainMissions[3].name))
                    {
                        PlotController.Instance.PlotHappen(7);
                    }
                    else if (MissionController.Instance.mainMissions[3].finished && !MissionController.Instance.mainMissions[4].finished && !HaveMission(MissionController.Instance.mainMissions[4].name))
                    {
                        PlotController.Instance.PlotHappen(9);
                    }
                    else if (MissionController.Instance.mainMissions[4].finished && !MissionController.Instance.mainMissions[5].finished && !HaveMission(MissionController.Instance.mainMissions[5].name))
                    {
                        PlotController.Instance.PlotHappen(11);
                    }
                    else if (MissionController.Instance.mainMissions[5].finished)
                    {
                        PlotController.Instance.PlotHappen(14);
                    }
                    else if (worldData.resistStrength >= 90 && !MissionController.Instance.mainMissions[4].finished && HaveMission(MissionController.Instance.mainMissions[4].name))
                    {
                        PlotController.Instance.PlotHappen(10);
                    }
                    else if (RePlayer.Instance.PlayerData.scenePassed >= 2 && !worldData.plotHappened.Contains(15))
                    {
                        PlotController.Instance.PlotHappen(15);
                    }
                    else if (RePlayer.Instance.PlayerData.scenePassed >= 3 && !worldData.plotHappened.Contains(17))
                    {
                        PlotController.Instance.PlotHappen(17);
                    }
                    else if (RePlayer.Instance.PlayerData.scenePassed >= 4 && !worldData.plotHappened.Contains(16))
                    {
                        PlotController.Instance.PlotHappen(16);
                    }
                    else if (RePlayer.Instance.PlayerData.scenePassed >= 5 && !worldData.plotHappened.Contains(18))
                    {
                        PlotController.Instance.PlotHappen(18);
                    }
                    else if (MissionController.Instance.branchMissions[14].finished && !worldData.plotHappened.Contains(32))
                    {
                        PlotController.Instance.PlotHappen(32);
                    }
                }
            }
        }

        //势力解锁
        if (HaveNoSpeUI())
        {
            // diplomacyForceData (world state) and diplomacyForceDataBase (definitions) are
            // indexed in parallel. Introducing a force also sets its collection key in player
            // prefs, which persist across runs.
            for (int i = 0; i < worldData.diplomacyForceData.Count; i++)
            {
                if (worldData.diplomacyForceData[i].unlocked && !worldData.diplomacyForceData[i].introduced)
                {
                    RePlayer.Instance.ShowGetSpeItem(diplomacyForceDataBase[i]);
                    worldData.diplomacyForceData[i].introduced = true;
                    ReGameDataController.playerPrefData.playerPrefData.SetKey("ForceCollectionID" + diplomacyForceDataBase[i].unlockForceCollectionID, 1);
                    break;
                }
            }
        }

        RefreshBuildingSkillButton();

        // Tutorial conditions are checked every frame, and each id is passed to MainTutorialStart
        // whenever its condition holds.
        TutorialController.Instance.MainTutorialStart(0);
        if (!HaveNoWeaponHero())
        {
            TutorialController.Instance.MainTutorialStart(34);
        }

        // Hero tutorials apply only while the detail panel is fully open (scale x of 1, alpha of
        // 1) and showing a non-NPC hero.
        if (RePlayer.Instance.heroDetails.transform.localScale.x == 1 && RePlayer.Instance.heroDetails.GetComponent<UISprite>().alpha == 1 && !RePlayer.Instance.nowShowHero.isNPC)
        {
            TutorialController.Instance.MainTutorialStart(4);
            if (RePlayer.Instance.nowShowHero.lv >= 1 && campObj.activeInHierarchy)
            {
                TutorialController.Instance.MainTutorialStart(42);
            }

            if (RePlayer.Instance.nowShowHero.woundState.CountTotalWound() > 0)
            {
                TutorialController.Instance.MainTutorialStart(23);
            }
        }

        if (LocalEventController.Instance.isIndoor)
        {
            TutorialController.Instance.MainTutorialStart(17);
        }

        if (campObj.activeInHierarchy && worldData.campBuildingLv[3] >= 0)
        {
            TutorialController.Instance.MainTutorialStart(18);
        }

        if (campObj.activeInHierarchy && RePlayer.Instance.PlayerData.backup.Count > 0)
        {
            TutorialController.Instance.MainTutorialStart(19);
        }

        if (worldData.resistStrength <= 0)
        {
            TutorialController.Instance.MainTutorialStart(20);
        }

        if (RePlayer.Instance.PlayerData.supply <= 0)
        {
            TutorialController.Instance.MainTutorialStart(21);
        }

        if (RePlayer.Instance.PlayerData.oil <= 3)
        {
            TutorialController.Instance.MainTutorialStart(24);
        }

        // During a local fight, tutorial 37 fires if any formation hero is below real max hp.
        if (localMap.activeInHierarchy && FightController.Instance.fightState == FightState.fightStarted)
        {
            for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
            {
                if (RePlayer.Instance.PlayerData.formation[i].hp < RePlayer.Instance.PlayerData.formation[i].realmaxhp)
                {
                    TutorialController.Instance.MainTutorialStart(37);
                    break;
                }
            }
        }

        // A point whose morale rate differs from 1 gives the team its local buff once, lasting
        // 999, with moraleRecoverMulti = rate - 1: a rate of 1.2 adds 0.2 and a rate of 0.8 gives
        // -0.2. Otherwise, including when there is no player point, four fixed-name buffs are
        // removed.
        if (worldData.playerPoint != null && worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.environmentChangeMoraleRate] != 1)
        {
            if (!RePlayer.Instance.PlayerData.TeamHaveBuff(ReGameDataController.Instance.reLocalBuffData[worldData.playerPoint.speLocalBuffID].buffName))
            {
                HeroBuffData newBuff = new HeroBuffData();
                newBuff.name = ReGameDataController.Instance.reLocalBuffData[worldData.playerPoint.speLocalBuffID].buffName;
                newBuff.time = 999;
                newBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] = worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.environmentChangeMoraleRate] - 1;
                RePlayer.Instance.PlayerData.TeamAddBuff(newBuff);
            }
        }
        else
        {
            RePlayer.Instance.PlayerData.TeamRemoveBuff("风景优美");
            RePlayer.Instance.PlayerData.TeamRemoveBuff("风景丑恶");
            RePlayer.Instance.PlayerData.TeamRemoveBuff("风景绝妙");
            RePlayer.Instance.PlayerData.TeamRemoveBuff("风景恐怖");
        }

        //坏人接近检测
        if (!localMap.activeInHierarchy)
        {
            if (CarFightController.Instance == null || !CarFightController.Instance.gameObject.activeInHierarchy)
            {
                if (HaveNoSpeUI())
                {
                    // The flag is cleared before acting, so each request moves the government
                    // armies once. The view leaves the camp for the map before the move, and the
                    // fight sound plays at half volume.
                    if (worldData.govArmyCanMove)
                    {
                        worldData.govArmyCanMove = false;
                        if (campObj.activeInHierarchy)
                        {
                            MapButtonFuc.Instance.MapButtonClicked();
                        }
                        ManageGovArmyMoveAndNewGovArmy();
                        NGUITools.PlaySound(Resources.Load("Sound/StartFight") as AudioClip, 0.5f);
                    }
                }
            }
        }

        // In SpeShowVersion, passing the first scene while in camp opens the closing message with
        // the "SpeShowRestart" action, but only if the sure menu is not already shown (inactive or
        // zero-scaled).
        if (ReGameDataController.Instance.Version == Version.SpeShowVersion && RePlayer.Instance.PlayerData.scenePassed >= 1 && campObj.activeInHierarchy && HaveNoSpeUI())
        {
            if (!sureMenu.activeInHierarchy || sureMenu.transform.localScale == Vector3.zero)
            {
                MapButtonFuc.Instance.MapButtonClicked();
                Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("获取了强大的载具后，队员们终于踏上征程！在辽阔的斯卡利亚西部，会有怎样的遭遇等待着大家，请期待正式版本。\n\n试玩到此结束，感谢体验！");
                Instance.CallSureMenu("SpeShowRestart");
            }
        }

        // In the demo version, reaching DemoSceneLimit scenes starts the ending coroutine. It may
        // be started on several frames, but endDemoGameCalled lets only the first start run.
        if (ReGameDataController.Instance.Version == Version.DemoVersion && RePlayer.Instance.PlayerData.scenePassed >= GlobalData.DemoSceneLimit && campObj.activeInHierarchy && HaveNoSpeUI())
        {
            if (!sureMenu.activeInHierarchy || sureMenu.transform.localScale == Vector3.zero)
            {
                StartCoroutine(EndDemoVersionGame());
            }
        }
    }

    /// <summary>
    /// Sets its guard flag before the first yield so that overlapping starts exit at once. It waits
    /// 0.5 s of real time, which timeScale does not affect, and then polls every 0.5 s until no
    /// overlay is up. Only then does it show the end text, enable the shop button and open the sure
    /// menu with the "QuitGame" action.
    /// </summary>
    public IEnumerator EndDemoVersionGame()
    {
        if (endDemoGameCalled)
            yield break;
        endDemoGameCalled = true;
        yield return new WaitForSecondsRealtime(0.5f);
        while (!HaveNoSpeUI())
        {
            yield return new WaitForSecondsRealtime(0.5f);
        }

        Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("试玩版到此结束，感谢游玩！");
        Instance.sureMenu.transform.Find("ShopButton").gameObject.SetActive(true);
        Instance.CallSureMenu("QuitGame", string.Empty, string.Empty, false);
    }
}
