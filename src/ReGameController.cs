/*
 * Runs the world-map side of the game: each frame the player icon moves toward a chosen point,
 * game time advances, fuel is used, and random road or newspaper events are rolled. When the icon
 * arrives, the player's location is updated and arrival events and plots fire. ChangeHour is the
 * one entry point for passing time: it runs daily rollovers and scales every hourly timer by the
 * hours passed, so both travel and other callers drive the same countdowns. Smaller helpers cover
 * map-button hints, night mist, government recapture of points, danger floors, newspaper queueing
 * and mission lookups, all reading and writing the shared worldData and
 * RePlayer.Instance.PlayerData.
 */
using UnityEngine;
using System.Collections.Generic;
using GameAnalyticsSDK;

public partial class ReGameController : MonoBehaviour
{
    /// <summary>
    /// Shows hints on the two map buttons only when the player stands on the first local point with
    /// at most one scene passed, outside test builds unless the version is SpeShowVersion. Any
    /// other case clears every hint and leaves the map button fully visible.
    /// </summary>
    public void RefreshMapButtonAndLocalMapButton()
    {
        if ((worldData.playerPoint == worldData.localPoints[0]) && (RePlayer.Instance.PlayerData.scenePassed <= 1) && (!worldData.testVersion || ReGameDataController.Instance.Version == Version.SpeShowVersion))
        {
            // Until the first point is passed, the map button is hidden with alpha 0 and the
            // local-map button is highlighted instead. Once it is passed, the hint moves to the
            // map button.
            if (worldData.localPoints[0].passed)
            {
                mapButton.GetComponent<UISprite>().alpha = 1f;
                // The hand appears only while the button shows that one specific sprite, so a
                // different sprite on the same button gets no hint.
                mapButton.transform.Find("LittleHand").gameObject.SetActive(mapButton.GetComponent<UISprite>().spriteName == "切换_地图");
                localMapButton.transform.Find("LittleHand").gameObject.SetActive(false);
                localMapButton.transform.Find("Glow").gameObject.SetActive(false);
            }
            else
            {
                mapButton.GetComponent<UISprite>().alpha = 0f;
                mapButton.transform.Find("LittleHand").gameObject.SetActive(false);
                localMapButton.transform.Find("LittleHand").gameObject.SetActive(true);
                localMapButton.transform.Find("Glow").gameObject.SetActive(true);
            }
        }
        else
        {
            mapButton.GetComponent<UISprite>().alpha = 1f;
            mapButton.transform.Find("LittleHand").gameObject.SetActive(false);
            localMapButton.transform.Find("LittleHand").gameObject.SetActive(false);
            localMapButton.transform.Find("Glow").gameObject.SetActive(false);
        }
    }
    //move on big map
    void ManagePlayerMoveOnBigMap()
    {
        // Does nothing while the big map is hidden or another special UI is open, so travel, the
        // clock and road events pause together.
        if (mainMapPanel.activeInHierarchy && HaveNoSpeUI())
        {
            if (targetPoint != null && targetPoint.icon != null)
            {
                moveTargetIcon.SetActive(true);
                moveTargetIcon.transform.localPosition = targetPoint.icon.transform.localPosition;
                // Speed is the base speed times the road type's rate (1 off-road), a bonus if the
                // target is already passed, the car speed plus any temporary boost with a floor of
                // 0.05, and a factor of 0.2 with no oil. For example base 10, road 1.5, unpassed
                // target, car speed 1 and empty tank give 10 × 1.5 × 1 × 1 × 0.2 = 3 units per
                // second.
                float globalTravelSpeed = GlobalData.BaseTravelSpeed * (nowRoad == null ? 1f : RoadTypeData[nowRoad.roadType].speedRate) * (targetPoint.localPoint.passed ? GlobalData.PassedExtraTravelSpeedRate : 1f) * Mathf.Max(0.05f, RePlayer.Instance.PlayerData.carData.speed + RePlayer.Instance.PlayerData.carData.tempSpeedChange) * (RePlayer.Instance.PlayerData.oil > 0f ? 1f : 0.2f);
                Vector3 newPlayericonPos = playerIcon.transform.localPosition + (targetPoint.icon.transform.localPosition - playerIcon.transform.localPosition).normalized * Time.deltaTime * globalTravelSpeed;
                // Checks for overshoot: while the new position is still short of the target, the
                // direction from the target to it matches the direction to the old position. Once
                // the step passes the target, the direction flips, the test fails, and the arrival
                // branch snaps the icon onto the target. Unity's Vector3 equality allows a tiny
                // tolerance.
                if ((newPlayericonPos - targetPoint.icon.transform.localPosition).normalized == (playerIcon.transform.localPosition - targetPoint.icon.transform.localPosition).normalized)
                {
                    playerMoving = true;
                    // Mirrors the icon about Y so it faces the way it travels. A purely vertical
                    // step keeps the last facing.
                    if (newPlayericonPos.x > playerIcon.transform.localPosition.x)
                    {
                        playerIcon.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                    else if (newPlayericonPos.x < playerIcon.transform.localPosition.x)
                    {
                        playerIcon.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                    }
                    playerIcon.transform.localPosition = newPlayericonPos;

                    // The whole hour is captured before ChangeHour so an hour boundary crossed
                    // this frame can be detected below. A midnight wrap also changes the integer,
                    // so it counts too.
                    int nowHours = (int)worldData.hour;
                    float changeHours = Time.deltaTime * GlobalData.BaseTravelTimeScale[worldData.gameDifficulty];
                    ChangeHour(changeHours);
                    worldData.lastNewsHour += changeHours;
                    worldData.lastMiddleRoadEventHour += changeHours;
                    // The car skill's remaining time is counted in game hours. When it expires,
                    // both temporary car modifiers are reset together so speed and oil cost return
                    // to their base values.
                    if(worldData.carSkillData.leftTime > 0f)
                    {
                        worldData.carSkillData.leftTime -= changeHours;
                        if(worldData.carSkillData.leftTime <= 0f)
                        {
                            worldData.carSkillData.leftTime = 0f;
                            RePlayer.Instance.PlayerData.carData.tempSpeedChange = 0f;
                            RePlayer.Instance.PlayerData.carData.tempOilCostChange = 0f;
                            PopInfoManager.Instance.AddInfoTab("_0000_icon_涡轮增压", LTLocalization.GetText("卡车涡轮增压已结束"));
                        }
                    }
                    //油耗减少
                    if (RePlayer.Instance.PlayerData.oil > 0f)
                    {
                        // Fuel is counted in real seconds of movement, not game hours. With
                        // oilCost 1 and no modifier, one unit of resource 2 is spent every 1.5
                        // seconds of driving, and the 0.05 floor stops a negative modifier from
                        // stalling the countdown.
                        worldData.nextTravelCostOil -= Time.deltaTime * Mathf.Max(0.05f, RePlayer.Instance.PlayerData.carData.oilCost + RePlayer.Instance.PlayerData.carData.tempOilCostChange);
                        if (worldData.nextTravelCostOil <= 0f)
                        {
                            worldData.nextTravelCostOil = 1.5f;
                            RePlayer.Instance.CostItem(new GetResource(2, 1f));
                        }
                    }
                    if (HaveNoSpeUI())
                    {
                    //每小時检测是否有报纸事件
                        float averageNewspaperHour = Mathf.Max(100f, GlobalData.AverageNewspaperHours - worldData.day);
                        float averageMiddleRoadEventHour = Mathf.Max(75f, GlobalData.AverageMiddleRoadEventHours - worldData.day * 2);
                        // Before the first car fight, later scenes raise road-event odds by
                        // scenePassed × (scenePassed − 1). For example scenePassed 3 gives a
                        // factor of 6. Otherwise the factor is 1.
                        float middleRoadEventPlayerRate = ((worldData.carFightCount == 0 && RePlayer.Instance.PlayerData.scenePassed >= 2) ? ((RePlayer.Instance.PlayerData.scenePassed-1) * RePlayer.Instance.PlayerData.scenePassed) : 1);
                        // Rolls happen only once per crossed game-hour, not every frame, so the
                        // frame rate does not change the odds.
                        if (nowHours != (int)worldData.hour)
                        {
                            // Chance per hour is (1 + 4 × hours since the last road event /
                            // average) × road enemy rate × player factor / average. For example 50
                            // hours since the last event, average 100 and both factors 1 give 3 /
                            // 100 = 0.03. middleRoadEventHappened limits this to one road event
                            // per trip, and the news roll runs only when no road event fires.
                            if (!middleRoadEventHappened && Random.value <= (1f + 4f * worldData.lastMiddleRoadEventHour / averageMiddleRoadEventHour) * (nowRoad == null ? 1f : RoadTypeData[nowRoad.roadType].enemyRate) * middleRoadEventPlayerRate / averageMiddleRoadEventHour)
                            {
                                RandomGenerateEnemyCarType();
                                NewspaperController.Instance.ShowNewsPaper(GlobalData.MiddleRoadEventName[Random.Range(0,GlobalData.MiddleRoadEventName.Count)], false);
                                worldData.lastMiddleRoadEventHour = 0f;
                                middleRoadEventHappened = true;
                                // carFightCount feeds both the player factor above and the fixed
                                // first enemy type in RandomGenerateEnemyCarType.
                                worldData.carFightCount++;
                                GameAnalytics.NewDesignEvent("CarFightMeet", 1f);
                            }
                            else if (Random.value <= (1f + 2f * worldData.lastNewsHour / averageNewspaperHour) / averageNewspaperHour)
                            {
                                NewspaperController.Instance.ShowRandomNewspaper(true);
                                worldData.lastNewsHour = 0f;
                            }
                        }
                    }
                    // The map button stays disabled for the whole trip and is enabled again only
                    // on arrival.
                    mapButton.GetComponent<UIButton>().isEnabled = false;
                    if (RePlayer.Instance.PlayerData.oil > 0f)
                    {
                        playerIcon.GetComponent<AudioSource>().clip = Resources.Load("Sound/CarMoving") as AudioClip;
                    }
                    else
                    {
                        playerIcon.GetComponent<AudioSource>().clip = Resources.Load("Sound/CarNoOil") as AudioClip;
                    }
                    if (!playerIcon.GetComponent<AudioSource>().isPlaying)
                    {
                        playerIcon.GetComponent<AudioSource>().Play();
                    }
                    if (!playerIcon.GetComponent<TweenScale>().enabled)
                    {
                        playerIcon.GetComponent<TweenScale>().PlayForward();
                    }
                }
                else
                {
                    // Arrival: snap onto the target and update playerPoint, its index and
                    // lastPoint before any event code runs. RandomGenerateEnemyCarType and the
                    // mission checks below read these values.
                    playerIcon.transform.localPosition = targetPoint.icon.transform.localPosition;
                    playerMoving = false;
                    // Reset so the next trip can roll its own road event.
                    middleRoadEventHappened = false;
                    worldData.playerPoint = targetPoint.localPoint;
                    worldData.playerPointID = worldData.localPoints.IndexOf(worldData.playerPoint);
                    worldData.lastPoint = worldData.playerPoint;

                // The final car fight triggers once, on arrival at point index 1 while that
                // mission is held. It uses fixed car type 18, weapon 4 and boss level 1, and the
                // flag blocks any repeat.
                if (HaveMission("决战") && worldData.playerPointID == 1 && !worldData.finalCarFightHappened)
                {
                    NewspaperController.Instance.carFightController.isFinalCarFight = true;
                    RandomGenerateEnemyCarType(18, 4, 1);
                    NewspaperController.Instance.ShowNewsPaper("装甲卫队", false);
                    worldData.finalCarFightHappened = true;
                }
                else if(worldData.playerPoint.speCampEventID == 0)
                    {
                        NewspaperController.Instance.ShowRandomNewspaper(false);
                    worldData.playerPoint.speCampEventID = -1;
                }
                // targetPoint is cleared before UpdateMainMap and the plot checks, so they see the
                // player as stopped.
                targetPoint = null;
                    UpdateMainMap();
                    ShowBlack(false);

                    ManagePlayerMission();

                    mapButton.GetComponent<UIButton>().isEnabled = true;
                    playerIcon.GetComponent<AudioSource>().Stop();
                    playerIcon.GetComponent<TweenScale>().enabled = false;
                ManageArrivePointPlot();
                RePlayer.Instance.SetAllHeroDetailDirty(true);
                SetBackgroundSprite();
                }
            }
            else
            {
                // With no target, the marker is hidden and the icon is pinned to the icon of the
                // current point, which undoes any partial move.
                moveTargetIcon.SetActive(false);
                playerMoving = false;
                targetPoint = null;
                playerIcon.transform.localPosition = localPointsFull[worldData.playerPoint.pointId].icon.transform.localPosition;
            }
        }
    }

    /// <summary>
    /// For every government army not standing on the player's point, takes that army's point back
    /// from the player. A passed point becomes unpassed, and a conquered building loses its
    /// conquest and its bonuses.
    /// </summary>
    void ManageGovArmyRetakeArea()
    {
        int retakeNum = 0;
        for (int i = 0; i < worldData.govArmyData.Count; i++)
        {
            // Armies on the player's own point leave it alone.
            if (worldData.playerPoint != worldData.govArmyData[i].nowPoint)
            {
                if (worldData.govArmyData[i].nowPoint.passed)
                {
                    worldData.govArmyData[i].nowPoint.passed = false;
                    // retakeNum counts only points that lose their passed flag. A building lost on
                    // a point that was not passed still posts news but adds nothing to this count.
                    retakeNum++;
                }
                // buildingType -1 means no building. A conquerLv of 0 means its bonuses were never
                // applied, so they are not subtracted twice.
                if (worldData.govArmyData[i].nowPoint.buildingType != -1 && worldData.govArmyData[i].nowPoint.conquerLv != 0f)
                {
                    worldData.govArmyData[i].nowPoint.conquerLv = 0f;
                    // Each per-day or rate bonus of the building type is subtracted from the
                    // player's data, reversing what conquering it added. A field added on conquest
                    // but left out here would keep its bonus.
                    RePlayer.Instance.PlayerData.moneyPerDay -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].produceMoney;
                    RePlayer.Instance.PlayerData.supplyPerDay -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].produceFood;
                    RePlayer.Instance.PlayerData.oilPerDay -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].produceOil;
                    RePlayer.Instance.PlayerData.buildingResistStrengthPerDay -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeResistStrengthPerDay;
                    RePlayer.Instance.PlayerData.techCost -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeTechCost;
                    RePlayer.Instance.PlayerData.woundRecoverRate -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeWoundRecoverRate;
                    RePlayer.Instance.PlayerData.forgeSuccessRate -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeForgeSuccessRate;
                    RePlayer.Instance.PlayerData.maxItemNum -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeMaxItemNum;
                    RePlayer.Instance.PlayerData.cookCostRate -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeCookCostRate;
                    RePlayer.Instance.PlayerData.carData.oilCost -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeCarOilCostRate;
                    RePlayer.Instance.PlayerData.shopPriceRate -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeShopPriceRate;
                    RePlayer.Instance.PlayerData.enhanceSuccessRateAdd -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeEquipEnhanceSuccessRate;
                    RePlayer.Instance.PlayerData.spePracticeTimeRate -= ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeSpePracticeTimeRate;
                    // Lowers the danger floor by the building's amount. ChangeMinDangerLv never
                    // lowers existing point danger levels, it only shifts the floor.
                    Instance.ChangeMinDangerLv(-ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].changeMinDangerNum);
                    List<ReplaceString> tempReplaceStrings = new List<ReplaceString>();
                    tempReplaceStrings.Add(new ReplaceString("#GovArmyName#", govArmyDataBase[worldData.govArmyData[i].GovArmyTypeId].name));
                    tempReplaceStrings.Add(new ReplaceString("#LocalPointName#", localSizeData[worldData.govArmyData[i].nowPoint.mapSizeID].sizeName + areaTypeData[worldData.govArmyData[i].nowPoint.areaType].typeName));
                    tempReplaceStrings.Add(new ReplaceString("#BuildingName#", ReGameDataController.Instance.buildTypeData[worldData.govArmyData[i].nowPoint.buildingType].typeName));
                    // Queues a newspaper event with no delay. Its placeholders are filled from the
                    // army name, the point's size-plus-area name and the building name.
                    AddNewspaperEventTimeLine("一处#BuildingName#被政府军夺回", 0.0f, tempReplaceStrings);
                }
            }
        }
        // The map is redrawn and the player told only when at least one point lost its passed
        // flag.
        if(retakeNum > 0)
        {
            UpdateMainMap();
            PopInfoManager.Instance.AddInfoTab("政府军主力部队", LTLocalization.GetText("有#Num#个地点被政府军夺回！").Replace("#Num#", retakeNum.ToString()), 10f);
        }
    }
    /// <summary>
    /// Picks the enemy for a road fight. Car types must be marked as random enemies and have a
    /// danger range that includes the danger level of lastPoint.
    /// </summary>
    void RandomGenerateEnemyCarType()
    {
        int dangerlv = Instance.worldData.lastPoint.dangerLv;
        List<int> availableTypeList = new List<int>();
        for (int i = 0; i < ReGameDataController.Instance.reCarTypeDataBase.Count; i++)
        {
            if (ReGameDataController.Instance.reCarTypeDataBase[i].randomEnemy && ReGameDataController.Instance.reCarTypeDataBase[i].minDangerLv <= dangerlv && ReGameDataController.Instance.reCarTypeDataBase[i].maxDangerLv >= dangerlv)
            {
                availableTypeList.Add(i);
            }
        }
        // The first car fight outside test builds always uses car type 6. After that the type is
        // drawn from the eligible list, with a random weapon index and boss level 0.
        RandomGenerateEnemyCarType((worldData.carFightCount == 0 && !worldData.testVersion) ? 6 : availableTypeList[Random.Range(0, availableTypeList.Count)],
            Random.Range(0, GlobalData.CarWeaponTypeName.Count),
            0);
    }
    /// <summary>
    /// Only stores the choice on the car-fight controller. The fight itself is started elsewhere,
    /// here by the newspaper shown right after the call.
    /// </summary>
    void RandomGenerateEnemyCarType(int carTypeID, int carWeaponTypeID, int boosLv)
    {
        NewspaperController.Instance.carFightController.enemyCarTypeID = carTypeID;
        NewspaperController.Instance.carFightController.enemyCarWeaponTypeID = carWeaponTypeID;
        NewspaperController.Instance.carFightController.enemyCarBossLv = boosLv;
    }

    /// <summary>
    /// Mist alpha by hour: 0 indoors and from 6 to 18, full from 20 to 4, and linear ramps in
    /// between. For example at 19 the value is full × 0.5, and at 5 it is full × (1 − 0.5) = full ×
    /// 0.5. At 4 it is full and at 6 it reaches 0.
    /// </summary>
    float GetMistAlpha()
    {
        float hour = Instance.worldData.hour;
        if (LocalEventController.Instance.isIndoor)
        {
            return 0f;
        }
        else if(hour >= 6 && hour < 18)
        {
            return 0f;
        }
        else if(hour >= 20 || hour < 4)
        {
            return mistFullAlpha;
        }
        else if(hour >= 18 && hour < 20)
        {
            return mistFullAlpha * (hour - 18f) * 0.5f;
        }
        else
        {
            return mistFullAlpha * (1f - (hour - 4f) * 0.5f);
        }
    }
    /// <summary>
    /// Certain special local event IDs override the time-of-day alpha with a fixed tint at alpha
    /// 0.7, or 0 indoors. Every other point uses white with the given alpha.
    /// </summary>
    void ManageMistAlpha(float targetAlpha)
    {
        for (int i = 0; i < mistObj.Length; i++)
        {
            if (Instance.worldData.playerPoint != null && Instance.worldData.playerPoint.speLocalEventID == 4)
            {
                mistObj[i].GetComponent<SpriteRenderer>().color = new Color(161f / 255f, 212f / 255f, 104f / 255f, LocalEventController.Instance.isIndoor ? 0f : 0.7f);
            }
            else if (Instance.worldData.playerPoint != null && Instance.worldData.playerPoint.speLocalEventID == 5)
            {
                mistObj[i].GetComponent<SpriteRenderer>().color = new Color(104f / 255f, 208f / 255f, 212f / 255f, LocalEventController.Instance.isIndoor ? 0f : 0.7f);
            }
            else if (Instance.worldData.playerPoint != null && Instance.worldData.playerPoint.speLocalEventID == 12)
            {
                mistObj[i].GetComponent<SpriteRenderer>().color = new Color(212f / 255f, 104f / 255f, 104f / 255f, LocalEventController.Instance.isIndoor ? 0f : 0.7f);
            }
            else if (Instance.worldData.playerPoint != null && Instance.worldData.playerPoint.speLocalEventID == 13)
            {
                mistObj[i].GetComponent<SpriteRenderer>().color = new Color(104f / 255f, 105f / 255f, 212f / 255f, LocalEventController.Instance.isIndoor ? 0f : 0.7f);
            }
            else
            {
                mistObj[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, targetAlpha);
            }
        }
    }
    /// <summary>
    /// Two mist sprites scroll left in a loop. Index 0 is the one in front and index 1 the trailing
    /// one, and the code assumes at least two entries.
    /// </summary>
    void ManageMistMove(bool backGroundScrolling)
    {
        // Skips movement while the mist is invisible. Only the first sprite's alpha is checked,
        // which matches because ManageMistAlpha sets all of them the same way.
        if (mistObj[0].GetComponent<SpriteRenderer>().color.a != 0)
        {
            for (int i = 0; i < mistObj.Length; i++)
            {
                // Speed is the mist's own drift plus, while the background scrolls, the area
                // scroll speed, so the mist moves with the scenery.
                mistObj[i].transform.localPosition += Vector3.left * Time.deltaTime * ((backGroundScrolling ? AreaGameController.Instance.finalScrollSpeed : 0f) + mistSelfSpeed);
            }
            // Once the trailing sprite reaches the front start position, the front sprite jumps to
            // sit just right of it, one scaled sprite width away. The two array entries are then
            // swapped so index 0 is again the front sprite.
            if (mistObj[1].transform.localPosition.x <= mistStartPos[0].x)
            {
                mistObj[0].transform.localPosition = mistObj[1].transform.localPosition + new Vector3(mistObj[1].transform.localScale.x * mistObj[1].GetComponent<SpriteRenderer>().sprite.bounds.size.x, 0f, 0f);
                GameObject temp = mistObj[1];
                mistObj[1] = mistObj[0];
                mistObj[0] = temp;
            }
        }
    }

    /// <summary>
    /// Runs on every arrival. Branch mission 12 completes when the player reaches its target point.
    /// Afterwards at most one of plots 35 and 36 fires per call, each only after its required
    /// earlier plot.
    /// </summary>
    public void ManageArrivePointPlot()
    {
        if (!MissionController.Instance.branchMissions[12].finished && HaveMission(MissionController.Instance.branchMissions[12].name) && worldData.playerPoint == GetMission(MissionController.Instance.branchMissions[12].name).targetPoint)
        {
            MissionController.Instance.FinishBranchMission("13");
            PlotController.Instance.PlotHappen(33);
        }
        if (!Instance.worldData.plotHappened.Contains(35) && Instance.worldData.plotHappened.Contains(18))
        {
            PlotController.Instance.PlotHappen(35);
        }
        else if (!Instance.worldData.plotHappened.Contains(36) && Instance.worldData.plotHappened.Contains(16))
        {
            PlotController.Instance.PlotHappen(36);
        }
    }
    /// <summary>
    /// The short overload adds no newspaper event.
    /// </summary>
    public void ChangeMinDangerLv(int lv)
    {
        ChangeMinDangerLv(lv, false);
    }
    /// <summary>
    /// Moves the global danger floor by lv, where 0 does nothing. Each point's danger is raised to
    /// at least floor + governmentDanger but is never lowered, so a negative lv only changes future
    /// raises.
    /// </summary>
    public void ChangeMinDangerLv(int lv, bool showNews)
    {
        if (lv != 0)
        {
            worldData.minDangerLv += lv;
            for (int i = 0; i < worldData.localPoints.Count; i++)
            {
                if (worldData.localPoints[i].dangerLv < worldData.minDangerLv + worldData.localPoints[i].governmentDanger)
                {
                    worldData.localPoints[i].dangerLv = worldData.minDangerLv + worldData.localPoints[i].governmentDanger;
                }
            }
            // A drop in the floor uses the positive colour. The format string adds an explicit
            // sign, for example +1 or -2.
            PopInfoManager.Instance.AddInfoTab("危险", LTLocalization.GetText("最低危险等级") + (lv < 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + lv.ToString("+0;-0;0"));
            if (showNews)
            {
                AddNewspaperEventTimeLine("政府军加强戒备", 0f);
            }
        }
    }
    /// <summary>
    /// Overload with no placeholder replacements. replaceStrings is stored as null.
    /// </summary>
    public void AddNewspaperEventTimeLine(string title, float leftTime = 0f)
    {
        AddNewspaperEventTimeLine(title, leftTime, null);
    }
    /// <summary>
    /// Appends a pending newspaper event. ChangeHour lowers leftTime by the game hours passed, so
    /// leftTime is counted in hours.
    /// </summary>
    public void AddNewspaperEventTimeLine(string title, float leftTime, List<ReplaceString> replaceStrings)
    {
        NewsPaperEventTimeLine temp = new NewsPaperEventTimeLine();
        temp.title = title;
        temp.leftTime = leftTime;
        temp.replaceStrings = replaceStrings;
        worldData.newspaperEventTimeLine.Add(temp);
    }
    //mission
    public ReMissionData GetMission(string missionName)
    {
        for (int i = 0; i < worldData.Missions.Count; i++)
        {
            if (worldData.Missions[i].name == missionName)
            {
                return worldData.Missions[i];
            }
        }
        return null;
    }

    public bool HaveMission(string missionName)
    {
        bool haveMission = false;
        for (int i = 0; i < worldData.Missions.Count; i++)
        {
            if (worldData.Missions[i].name == missionName)
            {
                haveMission = true;
                break;
            }
        }
        return haveMission;
    }

    /// <summary>
    /// Marks only the first mission with that name as finished. It leaves the mission in the list
    /// and does nothing if the name is missing.
    /// </summary>
    public void FinishMission(string missionName)
    {
        for (int i = 0; i < worldData.Missions.Count; i++)
        {
            if (worldData.Missions[i].name == missionName)
            {
                worldData.Missions[i].finished = true;
                break;
            }
        }
    }
    /// <summary>
    /// Each day every dismissed hero takes a random wound of 10 to 50. A lethal wound moves the
    /// hero to deadHeros and removes that hero's daily strength contribution.
    /// </summary>
    public void ManageDismissedHeroWound()
    {
        for (int i = 0; i < RePlayer.Instance.PlayerData.dismissedHeros.Count; i++)
        {
            RePlayer.Instance.PlayerData.dismissedHeros[i].RandomChangeWound(Random.Range(10f, 50f));
            if (RePlayer.Instance.PlayerData.dismissedHeros[i].woundState.HaveWoundCauseDeath())
            {
                RePlayer.Instance.PlayerData.dismissedHeros[i].dead = true;
                RePlayer.Instance.PlayerData.dismissedHeros[i].deadReason = LTLocalization.GetText("前线战斗");
                RePlayer.Instance.PlayerData.heroResistStrengthPerDay -= RePlayer.Instance.PlayerData.dismissedHeros[i].StrengthPerDayAfterDismiss;
                RePlayer.Instance.PlayerData.deadHeros.Add(RePlayer.Instance.PlayerData.dismissedHeros[i]);
                RePlayer.Instance.PlayerData.dismissedHeros.Remove(RePlayer.Instance.PlayerData.dismissedHeros[i]);
                // The list shifted left after the removal, so the index steps back to visit the
                // element that moved into this slot.
                i--;
            }
        }
    }

    /// <summary>
    /// Charges the daily cost of resource 1. If the stock cannot cover it, the shortfall lowers
    /// resist strength by 5% of itself and the stock is emptied. For example 40 held against a cost
    /// of 100 gives ChangeResistStrength(-3), and supply goes to 0.
    /// </summary>
    public void ManageSupplyDayCost()
    {
        NGUITools.PlaySound(Resources.Load("Sound/eat") as AudioClip);
        NGUITools.PlaySound(Resources.Load("Sound/FootRot") as AudioClip);
        if (RePlayer.Instance.HaveItem(new GetResource(1, RePlayer.Instance.PlayerData.SupplyCostPerDay)))
        {
            RePlayer.Instance.ChangeResource(new GetResource(1, -RePlayer.Instance.PlayerData.SupplyCostPerDay));
            PopInfoManager.Instance.AddInfoTab("1", LTLocalization.GetText("每日补给已分配") + "\n(" + GlobalData.LabelNegativeColor + LTLocalization.GetText("补给") + "-" + RePlayer.Instance.PlayerData.SupplyCostPerDay.ToString("f0") + "[-])");
        }
        else
        {
            // The localized text holds a literal backslash-n, which is turned into a real line
            // break here.
            PopInfoManager.Instance.AddInfoTab("1", LTLocalization.GetText("每日补给不足\\n革命士气降低").Replace("\\n", "\n"));
            ChangeResistStrength((RePlayer.Instance.PlayerData.supply - RePlayer.Instance.PlayerData.SupplyCostPerDay) * 0.05f);
            RePlayer.Instance.ChangeResource(new GetResource(1, -RePlayer.Instance.PlayerData.supply));
        }
    }

    /// <summary>
    /// Called at the start of every ChangeHour, so any passing of game time drops a pending sale.
    /// </summary>
    public void ClearTempSellData()
    {
        tempSellMoney = 0;
        tempSellWeapon = null;
        tempSellArmor = null;
        tempSellDecoration = null;
    }
    /// <summary>
    /// Advances game time by num hours. The while loop runs one full daily rollover for each
    /// midnight crossed, so a large num still processes every day. For example hour 22 plus 30
    /// hours gives two rollovers and ends at hour 4. The hourly timers after the loop are each
    /// scaled once by the whole num.
    /// </summary>
    public void ChangeHour(float num)
    {
        ClearTempSellData();
        worldData.hour += num;
        while (worldData.hour >= 24f)
        {
            worldData.hour -= 24f;
            worldData.day++;
            ManageGetResourceEveryday();

            ManageSupplyDayCost();
            ManageDismissedHeroWound();
            if (RePlayer.Instance.PlayerData.buildingResistStrengthPerDay + RePlayer.Instance.PlayerData.heroResistStrengthPerDay != 0f)
            {
                ChangeResistStrength(RePlayer.Instance.PlayerData.buildingResistStrengthPerDay + RePlayer.Instance.PlayerData.heroResistStrengthPerDay);
            }

            //每 xxx 天的任务
            if (worldData.day % 365 == 0)
            {
                for (int j = 0; j < RePlayer.Instance.PlayerData.heros.Count; j++)
                {
                    RePlayer.Instance.PlayerData.heros[j].age += 1;
                }
            }
            if (worldData.day % 7 == 0)
            {
                worldData.govArmyCanMove = true;

                RefreshSpeEvent();
                RegenerateAllShopsAndMission();
            }
            if (worldData.day % 14 == 0 && worldData.minDangerLv < 10)
            {
                ChangeMinDangerLv(1, true);
            }
            //追击战特殊事件

            if (worldData.day >= 60)
                NewspaperController.Instance.ShowNewsPaper("温瑞尔突袭战", true);
            else if (worldData.day >= 30)
                NewspaperController.Instance.ShowNewsPaper("考斯尔大溃败！", true);
            //治疗 & 队员健康值减少
            AutoChangePlayerHerosWound();
            // Counts each elapsed day in a persisted achievement counter.
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData3", ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData3") + 1);
        }
        //派遣任务
        for(int i = 0; i< worldData.SimpleMissions.Count;i++)
        {
            // Only missions with a named hero and time left tick down. Clamping at 0 means the
            // completion notice shows once, because on later calls the leftHours > 0 check fails.
            if(worldData.SimpleMissions[i] != null && worldData.SimpleMissions[i].leftHours > 0f && worldData.SimpleMissions[i].workingHero != null && worldData.SimpleMissions[i].workingHero.name != string.Empty)
            {
                worldData.SimpleMissions[i].leftHours = Mathf.Max(0, worldData.SimpleMissions[i].leftHours - num);
                if(worldData.SimpleMissions[i].leftHours <= 0)
                {
                    PopInfoManager.Instance.AddInfoTab("CampBuildingIcon0", LTLocalization.GetText(worldData.SimpleMissions[i].workingHero.name) + " " + LTLocalization.GetText("派遣任务已完成"));
                }
            }
        }
        //cure hero
        for (int i = 0; i < RePlayer.Instance.PlayerData.medCureHero.Count; i++)
        {
            if (RePlayer.Instance.PlayerData.medCureHero[i] != null && RePlayer.Instance.PlayerData.medCureHero[i].name != string.Empty)
            {
                // Healing equals hours × hospital rate × the player's recovery rate × the local
                // event factor. For example 2 hours × 1 × 1 × 1.5 heal 3.
                RePlayer.Instance.PlayerData.medCureHero[i].CureWound(num * GlobalData.HospitalCureRate * RePlayer.Instance.PlayerData.woundRecoverRate * GetLocalChangeRecoverRate());
                if (RePlayer.Instance.PlayerData.medCureHero[i].woundState.CountTotalWound() == 0)
                {
                    PopInfoManager.Instance.AddInfoTab("CampBuildingIcon2", LTLocalization.GetText(RePlayer.Instance.PlayerData.medCureHero[i].name) + " " + LTLocalization.GetText("伤势已康复"));
                    RePlayer.Instance.PlayerData.medCureHero[i].locked = false;
                    // A fully healed hero is unlocked and the slot is set to null rather than
                    // removed, so slot positions stay fixed.
                    RePlayer.Instance.PlayerData.medCureHero[i] = null;
                }
            }
        }
        //训练专属技能
        if (RePlayer.Instance.PlayerData.practiceHero != null && RePlayer.Instance.PlayerData.practiceHero.name != null && RePlayer.Instance.PlayerData.practiceHero.name != string.Empty)
        {
            // Practice time is counted in days, so hours are divided by 24.
            RePlayer.Instance.PlayerData.practiceLeftTime -= num / 24f;
            if (RePlayer.Instance.PlayerData.practiceLeftTime <= 0f)
            {
                PopInfoManager.Instance.AddInfoTab("CampBuildingIcon0", LTLocalization.GetText(RePlayer.Instance.PlayerData.practiceHero.name) + " " + LTLocalization.GetText("特训已完成"));
                // On completion the practised special gains its value once, and both practice
                // fields are reset so this block stops running.
                RePlayer.Instance.PlayerData.practiceHero.baseSpeAddData.heroSpeAddData[RePlayer.Instance.PlayerData.practiceSpeID] += ReGameDataController.Instance.heroSpeDataBase[RePlayer.Instance.PlayerData.practiceSpeID].speValue;
                RePlayer.Instance.PlayerData.practiceHero.locked = false;
                RePlayer.Instance.PlayerData.practiceHero = null;
                RePlayer.Instance.PlayerData.practiceSpeID = -1;
            }
        }
        //team buffer
        for (int i = RePlayer.Instance.PlayerData.teamBuff.Count - 1; i >= 0; i--)
        {
            if (RePlayer.Instance.PlayerData.teamBuff[i].time < 900f)
            {
                RePlayer.Instance.PlayerData.teamBuff[i].time -= num;
                if (RePlayer.Instance.PlayerData.teamBuff[i].time <= 0f)
                {
                    RePlayer.Instance.PlayerData.TeamRemoveBuff(RePlayer.Instance.PlayerData.teamBuff[i]);
                }
            }
        }
        //supply change
        if (RePlayer.Instance.PlayerData.supplyRateChangeLeftTime > 0f)
        {
            RePlayer.Instance.PlayerData.supplyRateChangeLeftTime = Mathf.Max(0f, RePlayer.Instance.PlayerData.supplyRateChangeLeftTime - num);
        }
        //news paper event
        for (int i = 0; i < worldData.newspaperEventTimeLine.Count; i++)
        {
            worldData.newspaperEventTimeLine[i].leftTime -= num;
        }
        //camp building upgrade
        for (int i = 0; i < worldData.campBuildingUpgradeLeftTime.Count; i++)
        {
            if (worldData.campBuildingUpgradeLeftTime[i] > 0f)
            {
                worldData.campBuildingUpgradeLeftTime[i] -= num;
                if (worldData.campBuildingUpgradeLeftTime[i] <= 0f)
                {
                    // A finished upgrade is parked at -99 so the > 0 check skips it and the
                    // completion notice shows once. The label shows the next level as the current
                    // level + 1.
                    worldData.campBuildingUpgradeLeftTime[i] = -99f;
                    PopInfoManager.Instance.AddInfoTab("CampBuildingIcon" + i, LTLocalization.GetText(Instance.campBuildingDataBase[i].name) + "(Lv" + (Instance.worldData.campBuildingLv[i] + 1) + ")\n" + LTLocalization.GetText("升级完成"));
                }
            }
        }
        //skill cool down
        if (worldData.carSkillData.cd > 0f)
        {
            worldData.carSkillData.cd -= num;
        }
        if (worldData.planeSkillData.cd > 0f)
        {
            worldData.planeSkillData.cd -= num;
        }
        //hero locked time
        for (int i = 0; i < RePlayer.Instance.PlayerData.heros.Count; i++)
        {
            // Lock time is counted in days and clamped at 0. A dispatch lock that runs out is
            // relabeled as complete but stays locked.
            if (RePlayer.Instance.PlayerData.heros[i].locked)
            {
                RePlayer.Instance.PlayerData.heros[i].lockLeftTime = Mathf.Max(0f, RePlayer.Instance.PlayerData.heros[i].lockLeftTime - num / 24f);
                if (RePlayer.Instance.PlayerData.heros[i].lockLeftTime == 0 && RePlayer.Instance.PlayerData.heros[i].lockReason == "派遣中")
                {
                    RePlayer.Instance.PlayerData.heros[i].lockReason = "派遣完成";
                }
            }
            else
            {
                RePlayer.Instance.PlayerData.heros[i].lockLeftTime = 0f;
            }
        }
    }

    /// <summary>
    /// Local event 22 halves this rate and event 23 multiplies it by 1.5. GetLocalChangeRecoverRate
    /// swaps the two, so the same event helps one rate and hurts the other.
    /// </summary>
    public float GetLocalChangeFightCureRate()
    {
        float eventRate = 1;
        if(Instance.worldData.playerPoint != null)
        {
            if(Instance.worldData.playerPoint.speLocalEventID == 22)
            {
                eventRate = 0.5f;
            }
            else if(Instance.worldData.playerPoint.speLocalEventID == 23)
            {
                eventRate = 1.5f;
            }
        }
        return eventRate;
    }
    public float GetLocalChangeRecoverRate()
    {
        float eventRate = 1;
        if (Instance.worldData.playerPoint != null)
        {
            if (Instance.worldData.playerPoint.speLocalEventID == 22)
            {
                eventRate = 1.5f;
            }
            else if (Instance.worldData.playerPoint.speLocalEventID == 23)
            {
                eventRate = 0.5f;
            }
        }
        return eventRate;
    }

    /// <summary>
    /// Spawns a short-lived text label at the mouse under the top panel. The damage-text component
    /// is removed, and the position, destroy-timer, scale and fade components are restarted, with
    /// the fade starting after 1.2 seconds. The object is returned so callers can change it
    /// further.
    /// </summary>
    public GameObject ShowTextOnMouse(string text, bool needTranslate)
    {
        GameObject temp = NGUITools.AddChild(MostTopPanel, RePrefabController.Instance.simpleTextPrefab);
        temp.GetComponent<UILabel>().text = needTranslate ? LTLocalization.GetText(text) : text;
        temp.transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        Destroy(temp.GetComponent<DamageTextSource>());
        temp.GetComponent<AdjustPos>().stopped = false;
        temp.GetComponent<DestroyAfterTimeOld>().stopped = false;
        temp.GetComponent<TweenScale>().ResetToBeginning();
        temp.GetComponent<TweenScale>().PlayForward();
        temp.GetComponent<TweenAlpha>().delay = 1.2f;
        temp.GetComponent<TweenAlpha>().ResetToBeginning();
        temp.GetComponent<TweenAlpha>().PlayForward();
        return temp;
    }
}
