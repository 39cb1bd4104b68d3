/*
 * Produces rewards, shop stock, missions and end-of-run screens for the controller, all read from
 * and written into worldData and RePlayer.Instance.PlayerData. Every GetRandomResource overload
 * funnels into the three-argument form, which picks one allowed resource kind, sizes the amount
 * and scales it by GetResourceRate unless skipResourceRate is set. The regenerate methods clear or
 * refill worldData's shop, hero, diplomacy and dispatch lists, sizing them by campBuildingLv
 * entries, and then post a notice tab. RefreshShopSlot paints a fixed grid of slots from either
 * worldData's lists (camp buildings) or TempShopUIController's lists (buildingID -1). GameRealEnd
 * must run ManageLegacyPoint before GameRealEndWithoutLegacyPoint, because the latter loads the
 * menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class ReGameController : MonoBehaviour
{
    #region func

    //各种方法
    public void CreateSpark(int num, Transform createPos, GameObject parent)
    {
        // Each spark is a separate child of parent; num of 0 or less spawns nothing.
        for (int i = 0; i < num; i++)
        {
            GameObject effectClone = NGUITools.AddChild(parent, RePrefabController.Instance.hitCarSparkPrefab);
            // World x and y come from createPos and world z is set to 0; the next line then
            // overrides only the local z.
            effectClone.transform.position = new Vector3(createPos.position.x, createPos.position.y, 0);
            // Local z of -0.1 is applied after the world placement so it is not overwritten by the
            // line above.
            effectClone.transform.localPosition = new Vector3(effectClone.transform.localPosition.x, effectClone.transform.localPosition.y, -0.1f);
            // Integer Random.Range excludes the upper bound, so yaw is -20..19 and roll -90..89
            // degrees.
            effectClone.transform.Rotate(new Vector3(0, Random.Range(-20, 20), Random.Range(-90, 90)));
        }
    }
    /// <summary>
    /// Builds a list of integer codes from the flags present in typeLimit, picks one uniformly,
    /// then sets sourceID and num for that kind; when no flag matches, the result stays
    /// GetResource(0, 0).
    /// </summary>
    public GetResource GetRandomResource(RewardTypeLimit typeLimit, float value, bool skipResourceRate)
    {
        List<int> choose = new List<int>();
        GetResource getR = new GetResource(0, 0);
        if (typeLimit == RewardTypeLimit.noLimit)
        {
            // noLimit widens to the five base kinds only; stone, wood, metal and elec are not
            // included, so those need their own flags.
            typeLimit = RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med;
        }
        if ((typeLimit & RewardTypeLimit.money) == RewardTypeLimit.money)
        {
            choose.Add(1);
        }
        if ((typeLimit & RewardTypeLimit.supply) == RewardTypeLimit.supply)
        {
            choose.Add(2);
        }
        if ((typeLimit & RewardTypeLimit.oil) == RewardTypeLimit.oil)
        {
            choose.Add(4);
        }
        if ((typeLimit & RewardTypeLimit.material) == RewardTypeLimit.material)
        {
            choose.Add(8);
        }
        if ((typeLimit & RewardTypeLimit.stone) == RewardTypeLimit.stone)
        {
            choose.Add(512);
        }
        if ((typeLimit & RewardTypeLimit.wood) == RewardTypeLimit.wood)
        {
            choose.Add(1024);
        }
        if ((typeLimit & RewardTypeLimit.metal) == RewardTypeLimit.metal)
        {
            choose.Add(2048);
        }
        if ((typeLimit & RewardTypeLimit.elec) == RewardTypeLimit.elec)
        {
            choose.Add(4096);
        }
        if ((typeLimit & RewardTypeLimit.med) == RewardTypeLimit.med)
        {
            choose.Add(16);
        }
        // An empty choose list skips the switch and returns the (0, 0) default.
        if (choose.Count > 0)
        {
            // The integer overload of Random.Range excludes Count, so every candidate code has the
            // same chance.
            int chooseType = choose[Random.Range(0, choose.Count)];
            switch (chooseType)
            {
                case 1:
                    getR.sourceID = 0;
                    // Amount is value times the rate, rounded, never below 1; value 37 with rate
                    // 1.2 gives 44.4, which becomes 44.
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.money))));
                    break;
                case 2:
                    getR.sourceID = 1;
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.supply))));
                    break;
                case 4:
                    getR.sourceID = 2;
                    // Oil is one tenth of value: value 37 at rate 1 gives 3.7, which becomes 4,
                    // and value 3 gives 0.3, which rounds to 0 and is lifted to 1 by Mathf.Max.
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(0.1f * value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.oil))));
                    break;
                case 8:
                    // Generic material picks sourceID 10..13, the same ids that the stone, wood,
                    // metal and elec cases set directly.
                    getR.sourceID = Random.Range(10, 14);
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(0.1f * value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.material))));
                    break;
                case 512:
                    getR.sourceID = 10;
                    // All four specific material kinds look up the shared material rate, not a
                    // rate of their own.
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(0.1f * value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.material))));
                    break;
                case 1024:
                    getR.sourceID = 11;
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(0.1f * value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.material))));
                    break;
                case 2048:
                    getR.sourceID = 12;
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(0.1f * value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.material))));
                    break;
                case 4096:
                    getR.sourceID = 13;
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(0.1f * value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.material))));
                    break;
                case 16:
                    // Medicine picks an entry whose table value fits the budget, then gives as
                    // many units as value buys.
                    List<int> medIDChoose = new List<int>();
                    for (int i = 0; i < ReGameDataController.Instance.reMedicineData.Count; i++)
                    {
                        // The budget allows entries worth up to 1.5 times the rated value, so
                        // value 40 at rate 1 admits entries valued up to 60.
                        if (ReGameDataController.Instance.reMedicineData[i].value <= 1.5f * value * (skipResourceRate ? 1 : GetResourceRate(RewardTypeLimit.med)))
                        {
                            medIDChoose.Add(i);
                        }
                    }
                    if (medIDChoose.Count == 0)
                    {
                        // When nothing fits, entry 0 is used, so some medicine is always returned.
                        medIDChoose.Add(0);
                    }
                    int medID = medIDChoose[Random.Range(0, medIDChoose.Count)];
                    // Medicine ids start at 50, matching the offset GetMedID returns.
                    getR.sourceID = 50 + medID;
                    // The count uses the raw value without the rate: value 40 and an entry worth
                    // 20 give 2, and an entry worth 50 gives 0.8, which rounds to 1.
                    getR.num = Mathf.Max(1, Mathf.RoundToInt(value / (ReGameDataController.Instance.reMedicineData[getR.sourceID - 50].value)));
                    break;
                case 32:
                    Debug.LogError("错误：无法使用GetRandomResource获得武器");
                    break;
                case 64:
                    Debug.LogError("错误：无法使用GetRandomResource获得防具");
                    break;
                case 128:
                    Debug.LogError("错误：无法使用GetRandomResource获得饰品");
                    break;
                case 256:
                    Debug.LogError("错误：无法使用GetRandomResource获得装备");
                    break;
            }
        }

        return getR;
    }

    /// <summary>
    /// The float Random.Range includes both ends, so value lies anywhere in [minValue, maxValue].
    /// </summary>
    public GetResource GetRandomResource(RewardTypeLimit typeLimit, float minValue, float maxValue, bool skipResourceRate)
    {
        return GetRandomResource(typeLimit, Random.Range(minValue, maxValue), skipResourceRate);
    }
    public GetResource GetRandomResource(RewardTypeLimit typeLimit, float minValue, float maxValue)
    {
        // This overload always applies the resource rate.
        return GetRandomResource(typeLimit, Random.Range(minValue, maxValue));
    }
    public GetResource GetRandomResource(RewardTypeLimit typeLimit, float value)
    {
        // Defaults skipResourceRate to false, so the location and area multipliers are applied.
        return GetRandomResource(typeLimit, value, false);
    }
    /// <summary>
    /// Multiplies the kind's own buff by the general resourceRate buff at the player's location,
    /// then compounds each matching area earn-rate entry.
    /// </summary>
    public float GetResourceRate(RewardTypeLimit resourceType)
    {
        float resourceRate = 1;
        // Without a player location the rate is a flat 1, and the area table is not read.
        if (Instance.worldData.playerPoint == null)
        {
            return resourceRate;
        }
        switch (resourceType)
        {
            case RewardTypeLimit.money:
                // For example, moneyRate 1.2 and resourceRate 1.1 give 1.32.
                resourceRate *= Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.moneyRate] * Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.resourceRate];
                break;
            case RewardTypeLimit.supply:
                resourceRate *= Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.supplyRate] * Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.resourceRate];
                break;
            case RewardTypeLimit.oil:
                resourceRate *= Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.oilRate] * Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.resourceRate];
                break;
            // All material kinds share the materialRate buff.
            case RewardTypeLimit.material:
            case RewardTypeLimit.stone:
            case RewardTypeLimit.wood:
            case RewardTypeLimit.metal:
            case RewardTypeLimit.elec:
                resourceRate *= Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.materialRate] * Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.resourceRate];
                break;
            case RewardTypeLimit.med:
                resourceRate *= Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.medRate] * Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.resourceRate];
                break;
        }
        // Matching is by exact equality, and each matching entry multiplies again;
        // GetRandomResource asks with material for every material kind, so entries keyed on stone
        // or similar are not reached from it.
        for (int i = 0; i < areaTypeData[worldData.playerPoint.areaType].resourceEarnRate.Count; i++)
        {
            if (areaTypeData[worldData.playerPoint.areaType].resourceEarnRate[i].resourceType == resourceType)
            {
                // An entry whose rate times the multiplier is 0.2 turns 1.32 into 1.584.
                resourceRate *= 1 + areaTypeData[worldData.playerPoint.areaType].resourceEarnRate[i].resourceRate * GlobalData.AreaTypeResourceEarnRateMulti;
            }
        }
        return resourceRate;
    }
    /// <summary>
    /// Refills the four vending lists with one weapon, armor, decoration and medicine per unlocked
    /// slot, each with a rolled discount.
    /// </summary>
    public void RegenerateShopitem()
    {
        // Clearing first makes index i in the loop the item that was just added, which the
        // discount lines rely on.
        worldData.weaponShopItem.Clear();
        worldData.armorShopItem.Clear();
        worldData.decorationShopItem.Clear();
        worldData.medShopItem.Clear();
        // Slot count is building 4's level plus 1, so a locked building at -1 yields empty lists
        // and level 2 yields 3 of each item.
        for (int i = 0; i < Instance.worldData.campBuildingLv[4] + 1; i++)
        {
            // The integer range excludes its top, so the weapon level is shopItemLv*2 to
            // shopItemLv*2+2; shopItemLv 1 gives 2..4.
            worldData.weaponShopItem.Add(WeaponGenerator(Random.Range(RePlayer.Instance.PlayerData.shopItemLv * 2, ((RePlayer.Instance.PlayerData.shopItemLv + 1) * 2) + 1), 1f, true));
            worldData.weaponShopItem[i].discount = GetRandomDiscount();
            // The armor's first argument runs 0..shopItemLv+2, and the second is a float roll
            // between half the level and level+1, rounded.
            worldData.armorShopItem.Add(ArmorGenerator(Random.Range(0, RePlayer.Instance.PlayerData.shopItemLv + 3), Mathf.RoundToInt(Random.Range(RePlayer.Instance.PlayerData.shopItemLv * 0.5f, RePlayer.Instance.PlayerData.shopItemLv + 1)), true));
            worldData.armorShopItem[i].discount = GetRandomDiscount();
            // The decoration argument is rolled between half of shopItemLv and shopItemLv+2, then
            // rounded.
            worldData.decorationShopItem.Add(DecorationGenerator(Mathf.RoundToInt(Random.Range(RePlayer.Instance.PlayerData.shopItemLv * 0.5f, RePlayer.Instance.PlayerData.shopItemLv + 2)), true));
            worldData.decorationShopItem[i].discount = GetRandomDiscount();
            // The medicine argument runs from 0 to shopItemLv inclusive.
            worldData.medShopItem.Add(MedGenerator(Random.Range(0, RePlayer.Instance.PlayerData.shopItemLv + 1)));
            worldData.medShopItem[i].discount = GetRandomDiscount();
        }
        PopInfoManager.Instance.AddInfoTab("CampBuildingIcon4", LTLocalization.GetText("自动贩卖机商品已刷新"), 10);
    }
    /// <summary>
    /// Replaces the phone's hero offers with a random number of generated heroes.
    /// </summary>
    public void RegenerateTelephoneItem()
    {
        worldData.heroShopItem.Clear();
        // The cap is building 6's level halved plus 1, truncated: level 3 gives 2, and a locked
        // building at -1 gives 0.5, which truncates to 0.
        int heroCount = (int)(worldData.campBuildingLv[6] * 0.5f + 1);
        // The count is rolled from 0 to the cap inclusive, so an empty offer list is possible at
        // any level.
        heroCount = Random.Range(0, heroCount + 1);
        for (int i = 0; i < heroCount; i++)
        {
            // The hero level is a float roll from a quarter of dangerLv up to half of it plus 1,
            // truncated and clamped to 1..5; dangerLv 8 gives 2..4.
            worldData.heroShopItem.Add(HeroGenerator(Mathf.Clamp((int)Random.Range(Instance.worldData.lastPoint.dangerLv * 0.25f, Instance.worldData.lastPoint.dangerLv * 0.5f + 1), 1, 5), false));
        }
    }

    /// <summary>
    /// Returns the fraction taken off the price: a 5% chance of 0.25..0.50, a 15% chance of
    /// 0.01..0.25, otherwise 0.
    /// </summary>
    public static float GetRandomDiscount()
    {
        float discountRandom = Random.value;
        if (discountRandom < 0.05f)
        {
            return ((Random.Range(25, 51)) / 100f);
        }
        else if (discountRandom < 0.2f)
        {
            return ((Random.Range(1, 26)) / 100f);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// For each diplomacy force, rebuilds the offered mission and the resource request with its
    /// exchange reward, leaving either one alone while it is still valid.
    /// </summary>
    public void RegenerateDiplomacyMissionAndRequire()
    {
        foreach (DiplomacyData force in worldData.diplomacyForceData)
        {
            #region mission
            // A mission is replaced when absent, unnamed or no longer listed in
            // worldData.Missions; a mission still in that list survives the refresh.
            if (force.nowMission == null || force.nowMission.name == string.Empty || !worldData.Missions.Contains(force.nowMission))
            {
                force.nowMission = new ReMissionData();
                force.nowMission.missionSourceType = MissionSourceType.diplomacy;
                // Stores the force's position in worldData's list, not force.id.
                force.nowMission.sourceForcceID = worldData.diplomacyForceData.IndexOf(force);
                if (HaveUnpassedPoint())
                {
                    // The cast treats mission type values as indices into reMissionTypeData; with
                    // no unpassed point left, only reach is offered.
                    force.nowMission.missionType = (MissionType)Random.Range(0, Instance.reMissionTypeData.Count);
                }
                else
                {
                    force.nowMission.missionType = MissionType.reach;
                }
                force.nowMission.name = Instance.reMissionTypeData[(int)force.nowMission.missionType].missionTypeName;
                // Difficulty grows with favour, and the reward tier scales it by the player's
                // diplomacy reward rate.
                force.nowMission.hardLv = force.favorLv + Instance.reMissionTypeData[(int)force.nowMission.missionType].hardLvAdd;
                force.nowMission.treasureLv = force.nowMission.hardLv * RePlayer.Instance.PlayerData.diplomacyMissionRewardRate;
                force.nowMission.rewardType = diplomacyForceDataBase[force.id].giveResource[Random.Range(0, diplomacyForceDataBase[force.id].giveResource.Count)];
                force.nowMission.describe = LTLocalization.GetText(Instance.reMissionTypeData[(int)force.nowMission.missionType].missionDescribe) + "\n\n" +
                    LTLocalization.GetText("任务目标") + ": " + LTLocalization.GetText(Instance.reMissionTypeData[(int)force.nowMission.missionType].missionTypeDescribe) + "\n" +
                    LTLocalization.GetText("奖励") + ": " + LTLocalization.GetText(GlobalData.ResourceTypeName[(int)Mathf.Log((int)force.nowMission.rewardType, 2)]) + "(" + LTLocalization.GetText(GlobalData.MissionRewardLvName[Mathf.Clamp((int)force.nowMission.treasureLv, 0, GlobalData.MissionRewardLvName.Length - 1)]) + ")";
            }
            #endregion
            #region askResource
            // A request is rebuilt when missing or when its amount has dropped to 0.
            if (force.nowAskResource == null || force.nowAskResource.num == 0)
            {
                RewardTypeLimit randomrewardtype = diplomacyForceDataBase[force.id].preferResource[Random.Range(0, diplomacyForceDataBase[force.id].preferResource.Count)];
                // The base is 20+30*favor to 40+30*favor inclusive; favor 2 gives 80..100.
                int askNumBase = Random.Range(20 + 30 * force.favorLv, 40 + 30 * force.favorLv + 1);
                // Only money, supply and oil are handled; any other preferred kind leaves
                // nowAskResource as it was.
                switch (randomrewardtype)
                {
                    case RewardTypeLimit.money:
                        force.nowAskResource = new GetResource(0, askNumBase);
                        break;
                    case RewardTypeLimit.supply:
                        force.nowAskResource = new GetResource(1, askNumBase);
                        break;
                    case RewardTypeLimit.oil:
                        // Oil asks one tenth, so a base of 90 asks for 9.
                        force.nowAskResource = new GetResource(2, Mathf.RoundToInt(0.1f * askNumBase));
                        break;
                }
                List<RewardTypeLimit> chooseList = new List<RewardTypeLimit>();
                for (int i = 0; i < diplomacyForceDataBase[force.id].giveResource.Count; i++)
                {
                    // Equipment and medicine are filtered out, so the exchange reward is a plain
                    // resource.
                    if (diplomacyForceDataBase[force.id].giveResource[i] != RewardTypeLimit.weapon && (diplomacyForceDataBase[force.id].giveResource[i] != RewardTypeLimit.armor && diplomacyForceDataBase[force.id].giveResource[i] != RewardTypeLimit.decoration && diplomacyForceDataBase[force.id].giveResource[i] != RewardTypeLimit.med))
                    {
                        chooseList.Add(diplomacyForceDataBase[force.id].giveResource[i]);
                    }
                }
                // The value range is base*(0.25+0.05*favor) to base*(0.75+0.05*favor) times
                // wealthRate, with rates skipped; base 90, favor 2 and wealth 1 give 31.5..76.5.
                force.exchangeResource = GetRandomResource(chooseList[Random.Range(0, chooseList.Count)], askNumBase * (0.25f + 0.05f * force.favorLv) * diplomacyForceDataBase[force.id].wealthRate, askNumBase * (0.75f + 0.05f * force.favorLv) * diplomacyForceDataBase[force.id].wealthRate, true);
            }
            #endregion
        }
        PopInfoManager.Instance.AddInfoTab("CampBuildingIcon6", LTLocalization.GetText("外交任务已刷新"), 10);
    }
    /// <summary>
    /// Fills each dispatch slot that is empty or has no working hero with a cloned template whose
    /// duration and experience are scaled by danger.
    /// </summary>
    public void RegenerateSimpleMission()
    {
        for (int i = 0; i < worldData.maxSimpleMissionCount; i++)
        {
            // A slot with a named working hero is kept, so missions in progress are not replaced.
            if (worldData.SimpleMissions[i] == null || worldData.SimpleMissions[i].name == null || worldData.SimpleMissions[i].name == string.Empty || worldData.SimpleMissions[i].workingHero == null || worldData.SimpleMissions[i].workingHero.name == string.Empty)
            {
                List<int> choose = new List<int>();
                for (int j = 0; j < simpleMissionDataBase.Count; j++)
                {
                    // Templates flagged hideIfCheckVersion are skipped only when running the check
                    // version.
                    if (ReGameDataController.Instance.Version != Version.CheckVersion || simpleMissionDataBase[j].hideIfCheckVersion == false)
                    {
                        // needUnlockBuildingID -1 means no requirement; otherwise that building
                        // must be at level 0 or above, since -1 marks it locked.
                        if (simpleMissionDataBase[j].needUnlockBuildingID == -1 || Instance.worldData.campBuildingLv[simpleMissionDataBase[j].needUnlockBuildingID] >= 0)
                        {
                            // minRefreshTime is compared against the day count divided by 14.
                            if (simpleMissionDataBase[j].minRefreshTime <= worldData.day / 14)
                            {
                                choose.Add(j);
                            }
                        }
                    }
                }
                int randomMissionDataID = choose[Random.Range(0, choose.Count)];
                // Cloning keeps later edits to the slot off the shared template.
                worldData.SimpleMissions[i] = (ReSimpleMissionData)simpleMissionDataBase[randomMissionDataID].Clone();
                // The hours are 48..72 times (1 + dangerLv/10) times both time rates; a roll of 60
                // at danger 5 gives 90 before the rates.
                worldData.SimpleMissions[i].leftHours = Random.Range(48f, 72f) * (1f + worldData.lastPoint.dangerLv / 10f) * simpleMissionDataBase[randomMissionDataID].timeCostRate * RePlayer.Instance.PlayerData.simpleMissionTimeRate;
                // The experience is (4 + 2*danger) times a 2..4 roll times timeCostRate; danger 5
                // with a roll of 3 gives 42.
                worldData.SimpleMissions[i].addExp = Mathf.RoundToInt((4 + 2 * worldData.lastPoint.dangerLv) * Random.Range(2f, 4f) * simpleMissionDataBase[randomMissionDataID].timeCostRate);
                if (worldData.SimpleMissions[i].speRewardType == SimpleMissionSpeRewardTypeLimit.dipFavor)
                {
                    List<int> unlockedDip = new List<int>();
                    for (int j = 0; j < worldData.diplomacyForceData.Count; j++)
                    {
                        if (worldData.diplomacyForceData[j].unlocked)
                        {
                            unlockedDip.Add(j);
                        }
                    }
                    // Favor rewards target a random unlocked force, stored by its list index.
                    worldData.SimpleMissions[i].dipForceID = unlockedDip[Random.Range(0, unlockedDip.Count)];
                }
            }
        }
        PopInfoManager.Instance.AddInfoTab("CampBuildingIcon0", LTLocalization.GetText("派遣任务已刷新"), 10);
    }
    /// <summary>
    /// Returns 50 plus the first medicine index whose name matches, or -1 when none does.
    /// </summary>
    public int GetMedID(string medName)
    {
        for (int i = 0; i < ReGameDataController.Instance.reMedicineData.Count; i++)
        {
            if (ReGameDataController.Instance.reMedicineData[i].name == medName)
            {
                return (50 + i);
            }
        }
        return -1;
    }
    /// <summary>
    /// Counts the worldData missions from the given source.
    /// </summary>
    public int GetMissionNum(MissionSourceType sourceType)
    {
        int count = 0;
        for (int i = 0; i < worldData.Missions.Count; i++)
        {
            if (worldData.Missions[i].missionSourceType == sourceType)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Shows the end panel with run stats, the legacy points and dead heroes, and records the
    /// achievement and finish count; it does not leave the scene.
    /// </summary>
    public void GameTotalEnd()
    {
        gameEndBlack.SetActive(true);
        // The stored day is shown plus 1.
        gameEndBlack.transform.Find("GameEndInfo").GetComponent<UILabel>().text = LTLocalization.GetText("游戏难度") + "：" + LTLocalization.GetText(GlobalData.GameDifficultyText[worldData.gameDifficulty]) + "\n\n" + LTLocalization.GetText("游戏模式") + "：" + (worldData.hardMode ? LTLocalization.GetText("硬核模式") : LTLocalization.GetText("普通模式")) + "\n\n" + LTLocalization.GetText("最终天数") + "：" + (worldData.day + 1) + "\n\n" + LTLocalization.GetText("探索区域") + "：" + RePlayer.Instance.PlayerData.scenePassed + "\n\n" + LTLocalization.GetText("击杀人数") + "：" + RePlayer.Instance.PlayerData.enemyKilled;
        gameEndBlack.transform.Find("LegacyPoint").GetComponent<UILabel>().text = ((int)worldData.LegacyPoint).ToString();
        for (int i = 0; i < RePlayer.Instance.PlayerData.deadHeros.Count; i++)
        {
            GameObject cloneHero = NGUITools.AddChild(gameEndBlack.transform.Find("DeadHeroList").Find("Grid").gameObject, HeroList.Instance.heroPrefab);
            cloneHero.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.deadHeros[i];
            cloneHero.GetComponent<HeroIcon>().heroIconType = HeroIconType.show;
        }
        // Repositioning is requested after all icons are added so the grid lays them out once.
        gameEndBlack.transform.Find("DeadHeroList").Find("Grid").GetComponent<UIGrid>().repositionNow = true;
        // The achievement key is offset by difficulty, so each difficulty sets its own flag.
        ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData" + (21 + worldData.gameDifficulty), 1);
        ReGameDataController.playerPrefData.playerPrefData.SetKey("FinishGameTime", ReGameDataController.playerPrefData.playerPrefData.GetInt("FinishGameTime") + 1);

    }

    public void GameRealEnd()
    {
        // Legacy points are handled first because the next call loads another scene.
        ManageLegacyPoint();
        GameRealEndWithoutLegacyPoint();
    }

    public void GameRealEndWithoutLegacyPoint()
    {
        ReGameDataController.playerPrefData.playerPrefData.SetKey("GameHardLvFinished" + worldData.gameDifficulty, 1);//完成难度
        ReGameDataController.playerPrefData.playerPrefData.SetKey("GameFinished", ReGameDataController.playerPrefData.playerPrefData.GetInt("GameFinished") + 1);//游戏完成次数
        // Time.timeScale persists across scene loads in Unity, so it is reset before the menu
        // opens.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Moves a building from locked (-1) to level 0 and flags it as new; calls on an already
    /// unlocked building do nothing.
    /// </summary>
    public void UnlockBuilding(int id)
    {
        if (worldData.campBuildingLv[id] == -1)
        {
            worldData.campBuildingLv[id] = 0;
            worldData.campBuildingNew[id] = true;
            if (id == 2)
            {
                // Building 2 also raises the hero cap by one, and the -1 guard keeps this to a
                // single time.
                RePlayer.Instance.PlayerData.ChangeMaxHeroNum(+1);
            }
            campBuildingController[id].RefreshBuildingState();
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UnlockBuilding" + (id), 1);
        }
    }

    /// <summary>
    /// Paints slots named "0".."N-1" under slotGrid as locked, empty or purchasable, with price
    /// colour and discount label.
    /// </summary>
    public void RefreshShopSlot(Transform slotGrid, ShopType shopType, int buildingID)
    {
        // A camp hero shop has 3 slots; every other grid, including the temporary hero shop, has
        // 6.
        int slotnum = (shopType == ShopType.HeroType && buildingID != -1) ? 3 : 6;
        for (int i = 0; i < slotnum; i++)
        {
            int slotnumTimeAddOn = 0;
            // buildingID -1 means the temporary shop, where the number of items decides how many
            // slots are open.
            if (buildingID == -1)
            {
                switch (shopType)
                {
                    case ShopType.WeaponType:
                        slotnumTimeAddOn = TempShopUIController.Instance.weaponShopItem.Count;
                        break;
                    case ShopType.ArmorType:
                        slotnumTimeAddOn = TempShopUIController.Instance.armorShopItem.Count;
                        break;
                    case ShopType.DecorationType:
                        slotnumTimeAddOn = TempShopUIController.Instance.decorationShopItem.Count;
                        break;
                    case ShopType.MedType:
                        slotnumTimeAddOn = TempShopUIController.Instance.medShopItem.Count;
                        break;
                    case ShopType.HeroType:
                        slotnumTimeAddOn = TempShopUIController.Instance.heroShopItem.Count;
                        break;
                    case ShopType.CarPartRecipeType:
                        slotnumTimeAddOn = TempShopUIController.Instance.carPartRecipeShopItem.Count;
                        break;
                    case ShopType.CarWeaponRecipeType:
                        slotnumTimeAddOn = TempShopUIController.Instance.carWeaponRecipeShopItem.Count;
                        break;
                    case ShopType.FoodRecipeType:
                        slotnumTimeAddOn = TempShopUIController.Instance.foodRecipeShopItem.Count;
                        break;
                }
            }
            else
            {
                // For camp shops the open count is level+1, so level 1 opens slots 0 and 1 and
                // locks 2..5, and a locked building at -1 opens none.
                slotnumTimeAddOn = Instance.worldData.campBuildingLv[buildingID] + 1;
            }
            if (i < slotnumTimeAddOn)
            {
                slotGrid.Find(i.ToString()).Find("lock").gameObject.SetActive(false);
                slotGrid.Find(i.ToString()).GetComponent<UISprite>().color = Color.white;
                GameObject price = slotGrid.Find(i.ToString()).Find("Price").gameObject;
                bool exist = false;
                int priceNum = 0;
                float discount = 0;
                switch (shopType)
                {
                    case ShopType.WeaponType:
                        if (buildingID == -1)
                        {
                            exist = (i < TempShopUIController.Instance.weaponShopItem.Count && TempShopUIController.Instance.weaponShopItem[i] != null && TempShopUIController.Instance.weaponShopItem[i].name != null && TempShopUIController.Instance.weaponShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = TempShopUIController.Instance.weaponShopItem[i].GetFinalValue();
                                discount = TempShopUIController.Instance.weaponShopItem[i].discount;
                            }
                        }
                        else
                        {
                            exist = (i < worldData.weaponShopItem.Count && worldData.weaponShopItem[i] != null && worldData.weaponShopItem[i].name != null && worldData.weaponShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = worldData.weaponShopItem[i].GetFinalValue();
                                discount = worldData.weaponShopItem[i].discount;
                            }
                        }
                        break;
                    case ShopType.ArmorType:
                        if (buildingID == -1)
                        {
                            exist = (i < TempShopUIController.Instance.armorShopItem.Count && TempShopUIController.Instance.armorShopItem[i] != null && TempShopUIController.Instance.armorShopItem[i].name != null && TempShopUIController.Instance.armorShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = TempShopUIController.Instance.armorShopItem[i].GetFinalValue();
                                discount = TempShopUIController.Instance.armorShopItem[i].discount;
                            }
                        }
                        else
                        {
                            exist = (i < worldData.armorShopItem.Count && worldData.armorShopItem[i] != null && worldData.armorShopItem[i].name != null && worldData.armorShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = worldData.armorShopItem[i].GetFinalValue();
                                discount = worldData.armorShopItem[i].discount;
                            }
                        }
                        break;
                    case ShopType.DecorationType:
                        if (buildingID == -1)
                        {
                            exist = (i < TempShopUIController.Instance.decorationShopItem.Count && TempShopUIController.Instance.decorationShopItem[i] != null && TempShopUIController.Instance.decorationShopItem[i].name != null && TempShopUIController.Instance.decorationShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = TempShopUIController.Instance.decorationShopItem[i].GetFinalValue();
                                discount = TempShopUIController.Instance.decorationShopItem[i].discount;
                            }
                        }
                        else
                        {
                            exist = (i < worldData.decorationShopItem.Count && worldData.decorationShopItem[i] != null && worldData.decorationShopItem[i].name != null && worldData.decorationShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = worldData.decorationShopItem[i].GetFinalValue();
                                discount = worldData.decorationShopItem[i].discount;
                            }
                        }
                        break;
                    case ShopType.MedType:
                        if (buildingID == -1)
                        {
                            exist = (i < TempShopUIController.Instance.medShopItem.Count && TempShopUIController.Instance.medShopItem[i] != null && TempShopUIController.Instance.medShopItem[i].name != null && TempShopUIController.Instance.medShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = TempShopUIController.Instance.medShopItem[i].GetFinalValue();
                                discount = TempShopUIController.Instance.medShopItem[i].discount;
                            }
                        }
                        else
                        {
                            exist = (i < worldData.medShopItem.Count && worldData.medShopItem[i] != null && worldData.medShopItem[i].name != null && worldData.medShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = worldData.medShopItem[i].GetFinalValue();
                                discount = worldData.medShopItem[i].discount;
                            }
                        }
                        break;
                    case ShopType.HeroType:
                        if (buildingID == -1)
                        {
                            // Hero entries never read a discount, so it stays 0 and the discount
                            // label is hidden.
                            exist = (i < TempShopUIController.Instance.heroShopItem.Count && TempShopUIController.Instance.heroShopItem.Count > i && TempShopUIController.Instance.heroShopItem[i] != null && TempShopUIController.Instance.heroShopItem[i].name != null && TempShopUIController.Instance.heroShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = TempShopUIController.Instance.heroShopItem[i].GetFinalValue();
                            }
                        }
                        else
                        {
                            exist = (i < worldData.heroShopItem.Count && worldData.heroShopItem.Count > i && worldData.heroShopItem[i] != null && worldData.heroShopItem[i].name != null && worldData.heroShopItem[i].name != string.Empty);
                            if (exist)
                            {
                                priceNum = worldData.heroShopItem[i].GetFinalValue();
                            }
                        }
                        break;
                    case ShopType.CarPartRecipeType:
                        // Recipe entries are read only from TempShopUIController, whatever
                        // buildingID is.
                        exist = (i < TempShopUIController.Instance.carPartRecipeShopItem.Count && TempShopUIController.Instance.carPartRecipeShopItem.Count > i && TempShopUIController.Instance.carPartRecipeShopItem[i] != null && (TempShopUIController.Instance.carPartRecipeShopItem[i].name != string.Empty));
                        if (exist)
                        {
                            priceNum = TempShopUIController.Instance.carPartRecipeShopItem[i].GetFinalValue();
                            discount = TempShopUIController.Instance.carPartRecipeShopItem[i].discount;
                        }
                        break;
                    case ShopType.CarWeaponRecipeType:
                        exist = (i < TempShopUIController.Instance.carWeaponRecipeShopItem.Count && TempShopUIController.Instance.carWeaponRecipeShopItem.Count > i && TempShopUIController.Instance.carWeaponRecipeShopItem[i] != null && (TempShopUIController.Instance.carWeaponRecipeShopItem[i].name != string.Empty));
                        if (exist)
                        {
                            priceNum = TempShopUIController.Instance.carWeaponRecipeShopItem[i].GetFinalValue();
                            discount = TempShopUIController.Instance.carWeaponRecipeShopItem[i].discount;
                        }
                        break;
                    case ShopType.FoodRecipeType:
                        exist = (i < TempShopUIController.Instance.foodRecipeShopItem.Count && TempShopUIController.Instance.foodRecipeShopItem.Count > i && TempShopUIController.Instance.foodRecipeShopItem[i] != null && (TempShopUIController.Instance.foodRecipeShopItem[i].name != string.Empty));
                        if (exist)
                        {
                            priceNum = TempShopUIController.Instance.foodRecipeShopItem[i].GetFinalValue();
                            discount = TempShopUIController.Instance.foodRecipeShopItem[i].discount;
                        }
                        break;
                }
                if (exist)
                {
                    slotGrid.Find(i.ToString()).Find("BuyButton").gameObject.SetActive(true);
                    slotGrid.Find(i.ToString()).Find("Empty").gameObject.SetActive(false);
                    price.SetActive(true);
                    price.GetComponent<UILabel>().text = priceNum.ToString();
                    // Affordability checks money, resource id 0, against the shown price and
                    // disables the buy button when short.
                    if (RePlayer.Instance.HaveItem(new GetResource(0, priceNum)))
                    {
                        price.GetComponent<UILabel>().color = Color.white;
                        slotGrid.Find(i.ToString()).Find("BuyButton").GetComponent<UIButton>().isEnabled = true;
                    }
                    else
                    {
                        price.GetComponent<UILabel>().color = Color.red;
                        slotGrid.Find(i.ToString()).Find("BuyButton").GetComponent<UIButton>().isEnabled = false;
                    }
                    if (discount != 0)
                    {
                        price.transform.Find("Discount").gameObject.SetActive(true);
                        // A discount of 0.25 shows as "-25%".
                        price.transform.Find("Discount").GetComponent<UILabel>().text = "-" + (discount * 100f).ToString("f0") + "%";
                    }
                    else
                    {
                        price.transform.Find("Discount").gameObject.SetActive(false);
                    }
                }
                else
                {
                    slotGrid.Find(i.ToString()).Find("Empty").gameObject.SetActive(true);
                    slotGrid.Find(i.ToString()).Find("Price").gameObject.SetActive(false);
                    slotGrid.Find(i.ToString()).Find("BuyButton").gameObject.SetActive(false);
                }
            }
            else
            {
                // Slots beyond the open count show the lock, a blue tint and no price or button.
                slotGrid.Find(i.ToString()).Find("Empty").gameObject.SetActive(false);
                slotGrid.Find(i.ToString()).Find("lock").gameObject.SetActive(true);
                slotGrid.Find(i.ToString()).GetComponent<UISprite>().color = Color.blue;
                slotGrid.Find(i.ToString()).Find("Price").gameObject.SetActive(false);
                slotGrid.Find(i.ToString()).Find("BuyButton").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Turns defence into a damage reduction fraction: with def*ArmorX equal to 1 it is 0.5, and
    /// with 3 it is 0.75; for non-negative def it stays below 1.
    /// </summary>
    public float GetDefMinusDam(float def)
    {
        return def * GlobalData.ArmorX / (1f + def * GlobalData.ArmorX);
    }

    public void RemoveCultCurse()
    {
        LocalEventController.Instance.RemoveCultCurse();
    }

    public IEnumerator PlaySoundDelay(string soundName, float delayTime, float volume = 1f)
    {
        // The real-time wait keeps working while timeScale is 0.
        yield return new WaitForSecondsRealtime(delayTime);
        NGUITools.PlaySound(Resources.Load(soundName) as AudioClip, volume);
    }

    /// <summary>
    /// The hero's place in its side's formation, or -1 when it is not in it.
    /// </summary>
    public int GetHeroFormationID(HeroData heroData)
    {
        if (heroData.isNPC)
        {
            // An NPC is looked up in the enemy army's formation; with no enemy army it is reported
            // as absent.
            return FightController.Instance.EnemyArmy != null ? FightController.Instance.EnemyArmy.npcFormation.IndexOf(heroData) : -1;
        }
        // IndexOf returns -1 when the hero is not in the player's formation.
        return RePlayer.Instance.PlayerData.formation.IndexOf(heroData);
    }

    public void PlayerTalkAboutTyre()
    {
        PlayerArmy.Instance.PlayerTalk("这就是那台载具留下的轮胎印，看上去可能是辆重型军用卡车");
    }

    /// <summary>
    /// Runs the given hours on at the skip-time rate of 5 hours per real second.
    /// </summary>
    public IEnumerator QuickPassTime(float hours)
    {
        // Zero or negative hours end at once.
        while (hours > 0f)
        {
            // Each frame's step is capped by the hours left, so the total passed matches exactly;
            // 2 hours at 60 frames per second takes about 24 frames.
            float step = Mathf.Min(hours, RealTime.deltaTime * 5);
            ChangeHour(step);
            hours -= step;
            yield return null;
        }
    }

    /// <summary>
    /// Showcase restart: the save is dropped and the menu is loaded for a new run.
    /// </summary>
    public void SpeShowRestart()
    {
        // The save is deleted before quitting so the next run does not load it.
        ReGameDataController.DeleteSave();
        QuitGame();
    }
    #endregion
}
