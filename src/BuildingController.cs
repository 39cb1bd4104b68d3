/*
 * Drives one camp building in a Unity scene: its animated skeleton, its camp-map button and its
 * detail panel, all keyed by buildingID into shared world data held by ReGameController. Start
 * builds the panel and calls RefreshBuildingState, which creates the button once and reloads the
 * skeleton for the current level. Update runs every frame, refreshing the open panel, the button's
 * badges and the upgrade timer, and applying a pending level-up. UpgradeBuildingButtonClicked
 * spends resources and sets a countdown; UpgradeBuilding later raises the level, applies
 * per-building player bonuses and rebuilds the visuals. Upgrade cost is base cost times level plus
 * one wherever it is shown, checked or charged.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingController : MonoBehaviour {

    /// <summary>
    /// Index into campBuildingDataBase and into the per-building lists in worldData
    /// (campBuildingLv, campBuildingUpgradeLeftTime, campBuildingNew), so it must be in range for
    /// all of them.
    /// </summary>
    public int buildingID;
    /// <summary>
    /// Static data for this building, read once in Start; every method that reads name,
    /// upgradeDescribe or updateResource relies on Start having run first.
    /// </summary>
    private CampBuildingData campBuildingData;

    public GameObject buildingUI;
    /// <summary>
    /// Filled in Start for every building except ID 7, which keeps whatever is assigned here and so
    /// needs it set before Start.
    /// </summary>
    public GameObject buildingCommonUI;
    public AudioClip buildingSoundEffect;
    public AudioClip buildingEndSoundEffect;
    /// <summary>
    /// Requested open state of the panel; buildingUI can stay active after this turns false while
    /// its closing tween fades out.
    /// </summary>
    public bool buildingUIActive;

    public GameObject buildingSkeleton;
    public GameObject buildingButton;
    /// <summary>
    /// Local position under the camp button UI, applied only when the button is first created.
    /// </summary>
    public Vector3 buildingButtonPos;

    /// <summary>
    /// Created lazily during the first upgrade countdown and then kept, with its emission switched
    /// on and off.
    /// </summary>
    public GameObject upgradeSmoke;


    void Start () {
        // ReGameController and RePrefabController must already be initialised when this component
        // starts.
        campBuildingData = ReGameController.Instance.campBuildingDataBase[buildingID];

        // For building 7 no panel is instantiated, and the lookups below use the preassigned
        // buildingCommonUI.
        if (buildingID != 7) {
            buildingCommonUI = NGUITools.AddChild(buildingUI, RePrefabController.Instance.commonBuildingUI);
        }
        buildingCommonUI.transform.Find("UpgradeButton").GetComponent<BuildingUpgradeButton>().buildingController = this;
        // The same tooltip text goes on both the button and its UpgradeBack child, so either
        // element shows it.
        buildingCommonUI.transform.Find("UpgradeButton").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("升级建筑") + ":\n" + LTLocalization.GetText(campBuildingData.upgradeDescribe);

        buildingCommonUI.transform.Find("UpgradeButton").Find("UpgradeBack").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("升级建筑") + ":\n" + LTLocalization.GetText(campBuildingData.upgradeDescribe);

        buildingCommonUI.transform.Find("Icon").GetComponent<UISprite>().spriteName = "CampBuildingIcon" + buildingID;

        // Creates the button and loads the skeleton; Update needs both before its first frame
        // because it reads buildingButton and buildingSkeleton without null checks.
        RefreshBuildingState();

    }

    /// <summary>
    /// Builds the camp-map button on the first call and re-syncs its visibility, name and level
    /// stars; runs again after each level-up through RefreshBuildingState.
    /// </summary>
    public void RefreshBuildingButton () {
        // 按钮
        if (buildingButton == null) {
            buildingButton = NGUITools.AddChild(ReGameController.Instance.campButtonUI, RePrefabController.Instance.campBuildingButtonPrefab);
            buildingButton.name = "CampBuildingButton" + buildingID;
            buildingButton.transform.localPosition = buildingButtonPos;
            buildingButton.GetComponent<UISprite>().MakePixelPerfect();
            buildingButton.transform.localScale = Vector3.one * 0.9f;

            buildingButton.GetComponent<CampBuildingButton>().buildingController = this;
        }

        // A negative level hides the button; level 0 and above shows it.
        if (ReGameController.Instance.worldData.campBuildingLv[buildingID] < 0) {
            buildingButton.SetActive(false);
        }
        else {
            buildingButton.SetActive(true);
            buildingButton.GetComponent<UIButton>().normalSprite = "CampBuildingIcon" + buildingID;
            buildingButton.transform.Find("name").GetComponent<UILabel>().text = LTLocalization.GetText(campBuildingData.name);
            // Five star slots named "0" to "4": slot i is lit when i is below the level, so level
            // 3 lights 0, 1 and 2 and level 0 lights none.
            for (int i = 0; i < 5; i++) {
                if (i < ReGameController.Instance.worldData.campBuildingLv[buildingID]) {
                    buildingButton.transform.Find("LvStars").Find(i.ToString()).gameObject.SetActive(true);
                }
                else {
                    buildingButton.transform.Find("LvStars").Find(i.ToString()).gameObject.SetActive(false);
                }
            }
            // Asks the grid to lay out again, since the set of active stars may have changed.
            buildingButton.transform.Find("LvStars").GetComponent<UIGrid>().repositionNow = true;

            RefreshBuildingButtonInfo();
        }
    }

    /// <summary>
    /// Updates the parts of the button that change during play: the next-level star, plus an info
    /// label whose content depends on the building ID. Called every frame from Update and after
    /// each button refresh.
    /// </summary>
    private void RefreshBuildingButtonInfo () {
        for (int i = 0; i < 5; i++) {
            // Only the slot at the current level is shown as upgradeable, and only while
            // BuildingCanUpgrade holds; at level 2 that is slot "2". At level 5 or above no slot
            // index matches, so none shows. Hiding is skipped when the slot is already inactive in
            // the hierarchy.
            if (i == ReGameController.Instance.worldData.campBuildingLv[buildingID] && BuildingCanUpgrade()) {
                buildingButton.transform.Find("LvStarsUpgrade").Find(i.ToString()).gameObject.SetActive(true);
            }
            else if (buildingButton.transform.Find("LvStarsUpgrade").Find(i.ToString()).gameObject.activeInHierarchy) {
                buildingButton.transform.Find("LvStarsUpgrade").Find(i.ToString()).gameObject.SetActive(false);
            }
        }

        // Hidden by default on each call; only the ID branches below make it visible again, so
        // other IDs never show it.
        buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().alpha = 0;

        if (buildingID == 8) {
            buildingButton.transform.Find("FoodIconBack").gameObject.SetActive(true);
            // A cooked food counts only when the object exists and its name is non-null and
            // non-empty; otherwise the empty slot and the cook tooltip are shown.
            if (RePlayer.Instance.PlayerData.cookFood != null && RePlayer.Instance.PlayerData.cookFood.name != null && RePlayer.Instance.PlayerData.cookFood.name != string.Empty) {
                buildingButton.transform.Find("FoodIconBack").Find("BackSprite").gameObject.SetActive(false);
                buildingButton.transform.Find("FoodIconBack").Find("FoodIcon").gameObject.SetActive(true);
                buildingButton.transform.Find("FoodIconBack").Find("FoodIcon").GetComponent<UISprite>().spriteName = RePlayer.Instance.PlayerData.cookFood.name;
                // Rarity colours are looked up at the food's lv plus one, so rareData needs an
                // entry one past the highest food level.
                buildingButton.transform.Find("FoodIconBack").Find("FoodIcon").Find("Back").GetComponent<UISprite>().color = ReGameController.Instance.rareData[RePlayer.Instance.PlayerData.cookFood.lv + 1].rareColor;
                buildingButton.transform.Find("FoodIconBack").GetComponent<SimpleDetailText>().text = RePlayer.Instance.PlayerData.cookBuff.GetBuffDescribeText();
                // Cover fill is buff time divided by 24 and then by lastDay; for example, time 36
                // with lastDay 3 gives 36/24/3 = 0.5.
                buildingButton.transform.Find("FoodIconBack").Find("FoodIcon").Find("CdCover").GetComponent<UISprite>().fillAmount = RePlayer.Instance.PlayerData.cookBuff.time / 24f / RePlayer.Instance.PlayerData.cookFood.lastDay;
            }
            else {
                buildingButton.transform.Find("FoodIconBack").Find("BackSprite").gameObject.SetActive(true);
                buildingButton.transform.Find("FoodIconBack").Find("FoodIcon").gameObject.SetActive(false);
                buildingButton.transform.Find("FoodIconBack").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("可烹饪");
            }
        }

        if (buildingID == 7) {
            buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().alpha = 1;
            // Stored items are weapons, armours and decorations together, shown against maxItemNum
            // and coloured red only when strictly over it; an equal count stays white.
            int storeItemCount = RePlayer.Instance.PlayerData.weapons.Count + RePlayer.Instance.PlayerData.armors.Count + RePlayer.Instance.PlayerData.decorations.Count;
            buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().text = storeItemCount.ToString() + "/" + RePlayer.Instance.PlayerData.maxItemNum.ToString();
            if (storeItemCount > RePlayer.Instance.PlayerData.maxItemNum) {
                buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().color = Color.red;
            }
            else {
                buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().color = Color.white;
            }
        }
        if (buildingID == 6) {
            // In CheckVersion the label stays hidden, keeping the alpha 0 set above.
            if (ReGameDataController.Instance.Version == Version.CheckVersion) {
                buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().alpha = 0;
            }
            else {  
                    
                buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().alpha = 1;
                int diplomacyMissionNum = 0;
                // Counts every mission whose source is diplomacy, whatever its state, and shows
                // the count against the player's diplomacy cap.
                for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
                    if (ReGameController.Instance.worldData.Missions[i].missionSourceType == MissionSourceType.diplomacy) {
                        diplomacyMissionNum++;
                    }
                }
                buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().text = LTLocalization.GetText("外交任务") + " " + diplomacyMissionNum + "/" + RePlayer.Instance.PlayerData.maxDiplomacyMissionNum;
            }
        }
        // With no beds unlocked (cap 0), the label stays hidden.
        if (buildingID == 2 && RePlayer.Instance.PlayerData.maxMedCureHeroCount > 0) {
            buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().alpha = 1;
            int medCureHeroNum = 0;
            // Null entries and entries with an empty name are free beds; every other entry counts
            // as occupied.
            for (int i = 0; i < RePlayer.Instance.PlayerData.medCureHero.Count; i++) {
                if (RePlayer.Instance.PlayerData.medCureHero[i] == null || RePlayer.Instance.PlayerData.medCureHero[i].name == string.Empty) {
                    continue;
                }
                medCureHeroNum++;
            }
            buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().text = LTLocalization.GetText("康复床位") + " " + medCureHeroNum + "/" + RePlayer.Instance.PlayerData.maxMedCureHeroCount;
        }
        if (buildingID == 0) {
            buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().alpha = 1;
            int missionNum = 0;
            int workMissionNum = 0;
            bool missionFinished = false;
            // A mission counts when it has a non-empty name, and counts as worked when its hero
            // also has a non-empty name. Only a worked mission with leftHours at or below 0 sets
            // the finished flag. For example, three named missions with two staffed give "2/3".
            for (int i = 0; i < ReGameController.Instance.worldData.SimpleMissions.Count; i++) {
                if (ReGameController.Instance.worldData.SimpleMissions[i] == null || ReGameController.Instance.worldData.SimpleMissions[i].name == null || ReGameController.Instance.worldData.SimpleMissions[i].name == string.Empty) {
                    continue;
                }
                missionNum++;
                if (ReGameController.Instance.worldData.SimpleMissions[i].workingHero == null || ReGameController.Instance.worldData.SimpleMissions[i].workingHero.name == null || ReGameController.Instance.worldData.SimpleMissions[i].workingHero.name == string.Empty) {
                    continue;
                }
                workMissionNum++;
                if (ReGameController.Instance.worldData.SimpleMissions[i].leftHours <= 0) {
                    missionFinished = true;
                }
            }
            if (missionNum > 0) {
                buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().text = LTLocalization.GetText("派遣任务") + " " + workMissionNum + "/" + missionNum;
            }
            else {
                buildingButton.transform.Find("AddInfo").GetComponent<UILabel>().text = LTLocalization.GetText("无派遣任务");
            }
            // SetActive is called only when the wanted state differs from the current one.
            if (missionFinished != buildingButton.transform.Find("AddInfo").Find("finished").gameObject.activeInHierarchy) {
                buildingButton.transform.Find("AddInfo").Find("finished").gameObject.SetActive(missionFinished);
            }
        }
    }

    /// <summary>
    /// Replaces the building's Spine skeleton with the one for its current level.
    /// </summary>
    private void RefreshBuildingSkeleton () {
        if (buildingSkeleton != null) {
            // Destroy is deferred to the end of the frame, so the old skeleton remains for the
            // rest of this frame alongside the new one. Objects already reparented away from it,
            // such as upgradeSmoke, are not destroyed with it.
            Destroy(buildingSkeleton);
        }

        // The asset path joins ID and level, so ID 3 at level 2 loads
        // "CampBuildingAnim/campbuilding3_2/skeleton_SkeletonData". Resources.Load returns null
        // for a missing path, and the as-cast also yields null for another asset type.
        Spine.Unity.SkeletonDataAsset curSkeletonData = Resources.Load("CampBuildingAnim/campbuilding" + buildingID + "_" + ReGameController.Instance.worldData.campBuildingLv[buildingID] + "/skeleton_SkeletonData") as Spine.Unity.SkeletonDataAsset;
        buildingSkeleton = Spine.Unity.SkeletonAnimation.NewSkeletonAnimationGameObject(curSkeletonData).gameObject;
        buildingSkeleton.transform.parent = transform;
        buildingSkeleton.layer = LayerMask.NameToLayer("DefaultNoReflect");
        // The building's own y becomes the skeleton's local z, so buildings placed at different
        // heights get different depths.
        buildingSkeleton.transform.localPosition = new Vector3(0, 0, transform.localPosition.y);
        buildingSkeleton.transform.localScale = Vector3.one;

        // Loops the "default" animation on track 0, so every level's skeleton asset needs an
        // animation of that name.
        buildingSkeleton.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "default", true);
    }

    /// <summary>
    /// Per-frame sync of the panel, the button badges and upgrade progress, relying on Start having
    /// created buildingButton and buildingSkeleton.
    /// </summary>
    void Update () {
        if (ReGameController.Instance.worldData.testVersion && ReGameDataController.Instance.Version != Version.SpeShowVersion) {
            // In test worlds outside SpeShowVersion, releasing the Up arrow raises the level at
            // once, with no cost or countdown, until MaxBuildingLv is reached.
            if (Input.GetKeyUp(KeyCode.UpArrow) && ReGameController.Instance.worldData.campBuildingLv[buildingID] < GlobalData.MaxBuildingLv) {
                UpgradeBuilding();
            }
        }
        RefreshBuildingData();
        // Once the panel is closed and its alpha tween reaches exactly 0, it is deactivated;
        // SetBuildingUIState keeps it active while closing so the fade can play.
        if (!buildingUIActive && buildingUI.GetComponent<UISprite>() != null && buildingUI.GetComponent<UISprite>().alpha == 0f) {
            buildingUI.SetActive(false);
        }
        if (ReGameController.Instance.worldData.campBuildingNew[buildingID]) {
            buildingButton.transform.Find("new").gameObject.SetActive(true);
        }
        else {
            buildingButton.transform.Find("new").gameObject.SetActive(false);
        }
        // While the countdown is positive, the button shows it rounded to a whole number; 11.6
        // shows as 12.
        if (ReGameController.Instance.worldData.campBuildingUpgradeLeftTime[buildingID] > 0) {
            buildingButton.transform.Find("UpgradeTime").GetComponent<UILabel>().text = LTLocalization.GetText("升级中") + "\n" + Mathf.RoundToInt(ReGameController.Instance.worldData.campBuildingUpgradeLeftTime[buildingID]) + LTLocalization.GetText("小时");
            if (upgradeSmoke == null) {
                // The smoke is spawned under the skeleton to take its local offset, then moved to
                // the skeleton's parent. The parent setter keeps its world position, and the smoke
                // then survives when RefreshBuildingSkeleton destroys the skeleton.
                upgradeSmoke = NGUITools.AddChild(buildingSkeleton, RePrefabController.Instance.smokePuffPrefab);
                upgradeSmoke.transform.localPosition = new Vector3(0, 0, -0.1f);
                upgradeSmoke.transform.parent = buildingSkeleton.transform.parent;
            }
            else {
                upgradeSmoke.GetComponent<EllipsoidParticleEmitter>().emit = true;
            }
        }
        else {
            buildingButton.transform.Find("UpgradeTime").GetComponent<UILabel>().text = string.Empty;
            if (upgradeSmoke != null) {
                upgradeSmoke.GetComponent<EllipsoidParticleEmitter>().emit = false;
            }
        }

        // A remaining time of exactly -99 marks a level-up to apply. It waits until campObj is
        // active in the hierarchy, and the time is reset to 0 first so the level-up happens only
        // once.
        if (ReGameController.Instance.worldData.campBuildingUpgradeLeftTime[buildingID] == -99f && ReGameController.Instance.campObj.activeInHierarchy) {
            ReGameController.Instance.worldData.campBuildingUpgradeLeftTime[buildingID] = 0f;
            UpgradeBuilding();
        }

        // Runs last so the stars and labels reflect any level-up applied this frame.
        RefreshBuildingButtonInfo();
    }

    /// <summary>
    /// Starts an upgrade by charging the cost for the current level and setting the countdown;
    /// UpgradeBuilding raises the level later.
    /// </summary>
    public void UpgradeBuildingButtonClicked () {
        // A building already at level 1 or higher is refused here with a message and a sound, and
        // nothing is charged.
        if (ReGameController.Instance.worldData.campBuildingLv[buildingID] >= 1) {
            ReGameController.Instance.ShowTextOnMouse(LTLocalization.GetText("试玩版暂不开放，敬请期待"), false);
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
            return;
        }
        // Charged at the current level, matching what BuildingCanUpgrade and the panel checked.
        RePlayer.Instance.CostItem(GetBuildingCost(campBuildingData.updateResource, ReGameController.Instance.worldData.campBuildingLv[buildingID]));

        // The countdown is 12 times (level plus one): level 0 gives 12, and level 3 would give 48.
        ReGameController.Instance.worldData.campBuildingUpgradeLeftTime[buildingID] = 12 * (1 + ReGameController.Instance.worldData.campBuildingLv[buildingID]);
        NGUITools.PlaySound(Resources.Load("Sound/BuildingUpgrade") as AudioClip, 1f);
        PopInfoManager.Instance.AddInfoTab("CampBuildingIcon" + buildingID, LTLocalization.GetText(ReGameController.Instance.campBuildingDataBase[buildingID].name) + "(Lv" + ReGameController.Instance.worldData.campBuildingLv[buildingID] + ")" + "\n" + LTLocalization.GetText("开始升级"));
        if (buildingID == 0) {
            TutorialController.Instance.MainTutorialStart(48);
        }

    }

    /// <summary>
    /// Raises the level by one, applies that building's bonus, rebuilds the button and skeleton,
    /// and updates two stored achievement values. It does no cost or limit check itself; the
    /// callers do.
    /// </summary>
    public void UpgradeBuilding () {
        ReGameController.Instance.worldData.campBuildingLv[buildingID]++;
        // The switch reads the new level. IDs 4 and 8, and any ID above 7, get no bonus.
        switch (buildingID) {
        case 0:
            // Reaching level 1, 3 or 5 adds a tactic slot, and any other level adds a hero slot.
            // Every level also adds one simple mission slot.
            if (ReGameController.Instance.worldData.campBuildingLv[buildingID] == 1 || ReGameController.Instance.worldData.campBuildingLv[buildingID] == 3 || ReGameController.Instance.worldData.campBuildingLv[buildingID] == 5) {
                RePlayer.Instance.PlayerData.maxTacticCount++;
            }
            else {
                RePlayer.Instance.PlayerData.ChangeMaxHeroNum(1);
            }
            ReGameController.Instance.worldData.maxSimpleMissionCount++;
            // Building 0's level is stored under AchData6 only when it exceeds the stored value,
            // so that value never falls.
            if (ReGameController.Instance.worldData.campBuildingLv[buildingID] > ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData6")) {
                ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData6", ReGameController.Instance.worldData.campBuildingLv[buildingID]);
            }
            break;
        case 1:
            RePlayer.Instance.PlayerData.forgeSuccessRate += 0.05f;
            break;
        case 2:
            // Beds are added only on reaching levels 1, 3 and 5.
            if (ReGameController.Instance.worldData.campBuildingLv[buildingID] == 1 || ReGameController.Instance.worldData.campBuildingLv[buildingID] == 3 || ReGameController.Instance.worldData.campBuildingLv[buildingID] == 5) {
                RePlayer.Instance.PlayerData.maxMedCureHeroCount++;
            }
            break;
        case 3:
            // The car type ID becomes the new level.
            RePlayer.Instance.PlayerData.carData.carTypeID = ReGameController.Instance.worldData.campBuildingLv[buildingID];
            // Each part gains its base HP and is fully repaired. The loop count comes from the
            // first car type's rate list, so carPartHp, carPartHpNow and CarPartBaseHp each need
            // at least that many entries.
            for (int i = 0; i < ReGameDataController.Instance.reCarTypeDataBase[0].carPartHpRate.Count; i++) {
                RePlayer.Instance.PlayerData.carData.carPartHp[i] += GlobalData.CarPartBaseHp[i];
                RePlayer.Instance.PlayerData.carData.carPartHpNow[i] = RePlayer.Instance.PlayerData.carData.carPartHp[i];
            }
            // Totals are recomputed after the parts change, and the current total is set to full.
            RePlayer.Instance.PlayerData.carData.ResetTotalHp();
            RePlayer.Instance.PlayerData.carData.totalHpNow = RePlayer.Instance.PlayerData.carData.totalHp;
            RePlayer.Instance.PlayerData.carData.speed += 0.1f;
            RePlayer.Instance.PlayerData.carData.oilCost += 0.2f;
            // Levels 3 and 5 unlock a hero seat; every other level unlocks a weapon position.
            if (ReGameController.Instance.worldData.campBuildingLv[buildingID] == 3 || ReGameController.Instance.worldData.campBuildingLv[buildingID] == 5) {
                RePlayer.Instance.PlayerData.carHeroPosUnlockNum += 1;
            }
            else {
                RePlayer.Instance.PlayerData.carWeaponPosUnlockNum += 1;
            }
            break;
        case 5:
            RePlayer.Instance.PlayerData.spyRate += 0.05f;
            RePlayer.Instance.PlayerData.scanRate += 0.05f;
            break;
        case 6:
            if (ReGameController.Instance.worldData.campBuildingLv[buildingID] == 2 || ReGameController.Instance.worldData.campBuildingLv[buildingID] == 4) {
                RePlayer.Instance.PlayerData.maxDiplomacyMissionNum += 1;
            }
            break;
        case 7:
            // Capacity grows by the new level plus two: reaching level 1 adds 3, and level 2 adds
            // 4.
            RePlayer.Instance.PlayerData.maxItemNum += ReGameController.Instance.worldData.campBuildingLv[buildingID] + 2;
            break;
        }
        // Rebuilds the button and skeleton for the new level before the achievement check.
        RefreshBuildingState();

        // Finds the lowest level across all buildings; a building still below 0 keeps that minimum
        // negative. The minimum is stored under AchData7 only when it is above the stored value.
        int minCampLv = ReGameController.Instance.worldData.campBuildingLv[0];
        for (int i = 1; i < ReGameController.Instance.worldData.campBuildingLv.Count; i++) {
            if (ReGameController.Instance.worldData.campBuildingLv[i] < minCampLv) {
                minCampLv = ReGameController.Instance.worldData.campBuildingLv[i];
            }
        }
        if (minCampLv > ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData7")) {
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData7", minCampLv);
        }
    }

    /// <summary>
    /// Rebuilds both level-dependent visuals; used from Start and after every level-up.
    /// </summary>
    public void RefreshBuildingState () {
        RefreshBuildingButton();
        RefreshBuildingSkeleton();
    }

    private void RefreshBuildingButtonOld() {
        if (ReGameController.Instance.worldData.campBuildingLv[buildingID] < 0) {
            buildingButton.GetComponent<UIButton>().isEnabled = false;
        }
        else {
            buildingButton.transform.Find("name").GetComponent<UILabel>().text = LTLocalization.GetText(campBuildingData.name) + "(" + ReGameController.Instance.worldData.campBuildingLv[buildingID].ToString() + LTLocalization.GetText("级") + ")";
            buildingButton.GetComponent<UIButton>().isEnabled = true;
            if (buildingID == 8) {
                if (RePlayer.Instance.PlayerData.cookFood == null || RePlayer.Instance.PlayerData.cookFood.name == string.Empty) {
                    buildingButton.transform.Find("CanCook").gameObject.SetActive(true);
                }
                else {
                    buildingButton.transform.Find("CanCook").gameObject.SetActive(false);
                }
            }
            if (buildingID == 7) {
                int storeItemCount = RePlayer.Instance.PlayerData.weapons.Count + RePlayer.Instance.PlayerData.armors.Count + RePlayer.Instance.PlayerData.decorations.Count;
                buildingButton.transform.Find("StoreNum").GetComponent<UILabel>().text = storeItemCount.ToString() + "/" + RePlayer.Instance.PlayerData.maxItemNum.ToString();
                if (storeItemCount > RePlayer.Instance.PlayerData.maxItemNum) {
                    buildingButton.transform.Find("StoreNum").GetComponent<UILabel>().color = Color.red;
                }
                else {
                    buildingButton.transform.Find("StoreNum").GetComponent<UILabel>().color = Color.white;
                }
            }
            if (buildingID == 6) {
                int diplomacyMissionNum = 0;
                for (int i = 0; i < ReGameController.Instance.worldData.Missions.Count; i++) {
                    if (ReGameController.Instance.worldData.Missions[i].missionSourceType == MissionSourceType.diplomacy) {
                        diplomacyMissionNum++;
                    }
                }
                buildingButton.transform.Find("MissionNum").GetComponent<UILabel>().text = LTLocalization.GetText("外交任务") + diplomacyMissionNum + "/" + RePlayer.Instance.PlayerData.maxDiplomacyMissionNum;
            }
            if (buildingID == 2 && RePlayer.Instance.PlayerData.maxMedCureHeroCount > 0) {
                int medCureHeroNum = 0;
                for (int i = 0; i < RePlayer.Instance.PlayerData.medCureHero.Count; i++) {
                    if (RePlayer.Instance.PlayerData.medCureHero[i] == null || RePlayer.Instance.PlayerData.medCureHero[i].name == string.Empty) {
                        continue;
                    }
                    medCureHeroNum++;
                }
                buildingButton.transform.Find("CureNum").GetComponent<UILabel>().text = LTLocalization.GetText("康复床位") + medCureHeroNum + "/" + RePlayer.Instance.PlayerData.maxMedCureHeroCount;
            }
            if (buildingID == 0) {
                int missionNum = 0;
                int workMissionNum = 0;
                for (int i = 0; i < ReGameController.Instance.worldData.SimpleMissions.Count; i++) {
                    if (ReGameController.Instance.worldData.SimpleMissions[i] == null || ReGameController.Instance.worldData.SimpleMissions[i].name == string.Empty) {
                        continue;
                    }
                    missionNum++;
                    if (ReGameController.Instance.worldData.SimpleMissions[i].workingHero == null || ReGameController.Instance.worldData.SimpleMissions[i].workingHero.name == string.Empty) {
                        continue;
                    }
                    workMissionNum++;
                }
                if (missionNum > 0) {
                    buildingButton.transform.Find("MissionNum").GetComponent<UILabel>().text = LTLocalization.GetText("派遣任务") + workMissionNum + "/" + missionNum;
                }
                else {
                    buildingButton.transform.Find("MissionNum").GetComponent<UILabel>().text = LTLocalization.GetText("无派遣任务");
                }
                bool missionFinished = false;
                for (int i = 0; i < ReGameController.Instance.worldData.SimpleMissions.Count; i++) {
                    if (ReGameController.Instance.worldData.SimpleMissions[i] == null) {
                        continue;
                    }
                    if (ReGameController.Instance.worldData.SimpleMissions[i].leftHours <= 0 && ReGameController.Instance.worldData.SimpleMissions[i].workingHero != null && ReGameController.Instance.worldData.SimpleMissions[i].workingHero.name != string.Empty) {
                        missionFinished = true;
                        break;
                    }
                }
                if (missionFinished != buildingButton.transform.Find("MissionNum").Find("finished").gameObject.activeInHierarchy) {
                    buildingButton.transform.Find("MissionNum").Find("finished").gameObject.SetActive(missionFinished);
                }
            }
        }
    }

    /// <summary>
    /// True only when no countdown is running (time at or below 0), the level is below
    /// MaxBuildingLv, the building is building 0 or below building 0's level, and the player holds
    /// the full scaled cost. For example, with building 0 at level 2, a building at level 2 cannot
    /// upgrade until building 0 reaches 3.
    /// </summary>
    public bool BuildingCanUpgrade () {
        return ReGameController.Instance.worldData.campBuildingUpgradeLeftTime[buildingID] <= 0 && ReGameController.Instance.worldData.campBuildingLv[buildingID] < GlobalData.MaxBuildingLv && (buildingID == 0 || ReGameController.Instance.worldData.campBuildingLv[buildingID] < ReGameController.Instance.worldData.campBuildingLv[0]) 
            && RePlayer.Instance.HaveItem(GetBuildingCost(campBuildingData.updateResource, ReGameController.Instance.worldData.campBuildingLv[buildingID]));
    }

    /// <summary>
    /// Fills the open panel every frame and does nothing while buildingUI is inactive. Exactly one
    /// of three states applies: counting down, at maximum level, or showing the cost.
    /// </summary>
    public void RefreshBuildingData () {
        if (buildingUI.activeInHierarchy) {
            buildingCommonUI.transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(campBuildingData.name);
            buildingCommonUI.transform.Find("Lv").GetComponent<UILabel>().text = "Lv." + ReGameController.Instance.worldData.campBuildingLv[buildingID].ToString();
            bool needPlayHammerAnim = false;

            // During a countdown the button is disabled, the cost is hidden, and the hammer tween
            // is enabled below.
            if (ReGameController.Instance.worldData.campBuildingUpgradeLeftTime[buildingID] > 0) {
                buildingCommonUI.transform.Find("UpgradeHQ").gameObject.SetActive(true);
                buildingCommonUI.transform.Find("UpgradeHQ").GetComponent<UILabel>().text = LTLocalization.GetText("升级中") + " " + Mathf.RoundToInt(ReGameController.Instance.worldData.campBuildingUpgradeLeftTime[buildingID]) + LTLocalization.GetText("小时");
                buildingCommonUI.transform.Find("UpgradeHQ").GetComponent<UILabel>().color = GlobalData.NegativeColor;
                buildingCommonUI.transform.Find("UpgradeButton").GetComponent<UIButton>().isEnabled = false;
                buildingCommonUI.transform.Find("Resource").gameObject.SetActive(false);
                needPlayHammerAnim = true;
            }
            else if (ReGameController.Instance.worldData.campBuildingLv[buildingID] >= GlobalData.MaxBuildingLv) {
                buildingCommonUI.transform.Find("UpgradeHQ").gameObject.SetActive(true);
                buildingCommonUI.transform.Find("UpgradeHQ").GetComponent<UILabel>().text = LTLocalization.GetText("最高等级");
                buildingCommonUI.transform.Find("UpgradeHQ").GetComponent<UILabel>().color = GlobalData.PositiveColor;
                buildingCommonUI.transform.Find("UpgradeButton").GetComponent<UIButton>().isEnabled = false;
                buildingCommonUI.transform.Find("Resource").gameObject.SetActive(false);
            }
            else {
                buildingCommonUI.transform.Find("Resource").gameObject.SetActive(true);
                // All four resource labels "10" to "13" are hidden first, so only those in the
                // current cost show; each cost sourceID must name one of these children.
                for (int i = 0; i < 4; i++) {
                    buildingCommonUI.transform.Find("Resource").Find((10 + i).ToString()).gameObject.SetActive(false);
                }
                for (int i = 0; i < campBuildingData.updateResource.Count; i++) {
                    buildingCommonUI.transform.Find("Resource").Find(campBuildingData.updateResource[i].sourceID.ToString()).gameObject.SetActive(true);
                    // The amount uses the same num times (level plus one) as GetBuildingCost, so a
                    // base of 5 at level 2 shows "x15". Each resource turns red on its own when
                    // the player lacks it.
                    buildingCommonUI.transform.Find("Resource").Find(campBuildingData.updateResource[i].sourceID.ToString()).GetComponent<UILabel>().text = "x" + campBuildingData.updateResource[i].num * (ReGameController.Instance.worldData.campBuildingLv[buildingID] + 1);
                    if (RePlayer.Instance.HaveItem(new GetResource(campBuildingData.updateResource[i].sourceID, campBuildingData.updateResource[i].num * (ReGameController.Instance.worldData.campBuildingLv[buildingID] + 1)))) {
                        buildingCommonUI.transform.Find("Resource").Find(campBuildingData.updateResource[i].sourceID.ToString()).GetComponent<UILabel>().color = Color.white;
                    }
                    else {
                        buildingCommonUI.transform.Find("Resource").Find(campBuildingData.updateResource[i].sourceID.ToString()).GetComponent<UILabel>().color = Color.red;
                    }
                }
                buildingCommonUI.transform.Find("Resource").GetComponent<UIGrid>().repositionNow = true;

                // Same rule as BuildingCanUpgrade: building 0, or a level below building 0's.
                // Otherwise the panel shows the building-0 upgrade requirement and the button is
                // disabled.
                if (buildingID == 0 || ReGameController.Instance.worldData.campBuildingLv[buildingID] < ReGameController.Instance.worldData.campBuildingLv[0]) {
                    buildingCommonUI.transform.Find("UpgradeHQ").gameObject.SetActive(false);
                    if (RePlayer.Instance.HaveItem(GetBuildingCost(campBuildingData.updateResource, ReGameController.Instance.worldData.campBuildingLv[buildingID]))) {
                        buildingCommonUI.transform.Find("UpgradeButton").GetComponent<UIButton>().isEnabled = true;
                        // Tutorial step 47 is requested on every refresh while building 0's
                        // upgrade is affordable.
                        if (buildingID == 0) {
                            TutorialController.Instance.MainTutorialStart(47);
                        }
                    }
                    else {
                        buildingCommonUI.transform.Find("UpgradeButton").GetComponent<UIButton>().isEnabled = false;
                    }
                }
                else {
                    buildingCommonUI.transform.Find("UpgradeHQ").gameObject.SetActive(true);
                    buildingCommonUI.transform.Find("UpgradeHQ").GetComponent<UILabel>().text = LTLocalization.GetText("需要升级指挥中心");
                    buildingCommonUI.transform.Find("UpgradeHQ").GetComponent<UILabel>().color = GlobalData.NegativeColor;
                    buildingCommonUI.transform.Find("UpgradeButton").GetComponent<UIButton>().isEnabled = false;
                }
            }

            if (needPlayHammerAnim) {
                buildingCommonUI.transform.Find("UpgradeButton").Find("Hammer").GetComponent<TweenRotation>().enabled = true;
            }
            else {
                // Disabling the tween leaves the hammer wherever it stopped, so its rotation is
                // reset to zero.
                buildingCommonUI.transform.Find("UpgradeButton").Find("Hammer").GetComponent<TweenRotation>().enabled = false;
                buildingCommonUI.transform.Find("UpgradeButton").Find("Hammer").localRotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }

    /// <summary>
    /// Returns a new list with each base entry multiplied by level plus one, using GetResource's
    /// multiply operator; an empty base gives an empty list.
    /// </summary>
    private List<GetResource> GetBuildingCost (List<GetResource> baseCost, int buildingLv) {
        List<GetResource> cost = new List<GetResource>();
        for (int i = 0; i < baseCost.Count; i++) {
            cost.Add(baseCost[i] * (buildingLv + 1));
        }
        return cost;
    }

    /// <summary>
    /// Plays sounds and tweens only when the state actually changes. The tutorial request and
    /// building 7's mission hiding run on every call.
    /// </summary>
    public void SetBuildingUIState (bool state) {
        if (buildingUIActive != state) {
            buildingUIActive = state;
            if (buildingUIActive) {
                NGUITools.PlaySound(buildingSoundEffect, 0.6f);
            }
            else {
                NGUITools.PlaySound(buildingEndSoundEffect, 0.6f);
            }
            // Activated in both directions so the reverse tween can play on close; Update
            // deactivates it once its alpha reaches 0.
            buildingUI.SetActive(true);
            if (buildingID == 7) {
                // For building 7, the hero detail RightMenu is hidden while the panel is open and
                // shown again when it closes.
                RePlayer.Instance.heroDetails.transform.Find("RightMenu").gameObject.SetActive(!buildingUIActive);
            }
            if (buildingUIActive) {
                buildingUI.GetComponent<TweenAlpha>().PlayForward();
                buildingUI.GetComponent<TweenScale>().PlayForward();
                // The panel opens from the button: the button's world position is converted into
                // the panel parent's local space and used as the tween start.
                buildingUI.GetComponent<TweenPosition>().from = buildingUI.transform.parent.InverseTransformPoint(buildingButton.transform.position);
                buildingUI.GetComponent<TweenPosition>().PlayForward();
            }
            else {
                buildingUI.GetComponent<TweenAlpha>().PlayReverse();
                buildingUI.GetComponent<TweenScale>().PlayReverse();
                buildingUI.GetComponent<TweenPosition>().PlayReverse();
            }
        }
        if (buildingUI.activeInHierarchy) {
            // The step index is 5 plus the ID, so building 3 requests step 8, whenever the panel
            // is active after the call.
            TutorialController.Instance.MainTutorialStart(5 + buildingID);
        }
        if (state == true && buildingID == 7) {
            MissionController.Instance.UnshowMission ();
        }
    }

    /// <summary>
    /// Toggles the panel and clears the new flag that Update shows through campBuildingNew.
    /// </summary>
    public void BuildingButtonPressed () {
        SetBuildingUIState(!buildingUIActive);
        ReGameController.Instance.worldData.campBuildingNew[buildingID] = false;
    }
}
