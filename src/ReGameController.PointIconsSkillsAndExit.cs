/*
 * Keeps the world-map point icons, the two vehicle skills and the run-ending flows in step with
 * the shared world and player data. ManageLocalPointIcon and GetBuildingText turn a LocalPoint's
 * flags and building stats into icon states and tooltip text. ScanButtonClicked and
 * TurboButtonClicked start the skills and set their cooldowns, and RefreshBuildingSkillButton then
 * redraws the cooldown covers from those same worldData fields. The quit, give-up and lose methods
 * route through the confirm menu before the scene changes. LocalMapButtonClicked checks the team
 * before exploration opens, and LocalMapButtonSured and LocalSearchFinished switch the map and UI
 * objects on and off as a pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class ReGameController : MonoBehaviour
{
    /// <summary>
    /// Sets the optional children of a point icon to match one LocalPoint. Each child is looked up
    /// by name and skipped when absent, so one method serves icon prefabs with different parts. The
    /// exception is "Lock", which is read without a check, so every icon passed in must have that
    /// child.
    /// </summary>
    public void ManageLocalPointIcon(LocalPoint pointData, GameObject targetIcon, bool changeScale)
    {
        if (pointData == null)//玩家走出去时pointdata可能变成零
        {
            return;
        }
        #region 已通过与否
        if (targetIcon.transform.Find("Passed") != null)
        {
            if (pointData.passed)
            {
                targetIcon.transform.Find("Passed").gameObject.SetActive(true);
            }
            else
            {
                targetIcon.transform.Find("Passed").gameObject.SetActive(false);
            }
        }
        if (targetIcon.transform.Find("CircleBack") != null)
        {
            if (pointData.passed)
            {
                // Assigning color also sets the alpha, which is why the alpha is forced to 0.85 on
                // the line after for both passed and unpassed colors.
                targetIcon.transform.Find("CircleBack").GetComponent<UISprite>().color = GlobalData.PassedColor;
            }
            else
            {
                targetIcon.transform.Find("CircleBack").GetComponent<UISprite>().color = GlobalData.UnpassedColor;
            }
            targetIcon.transform.Find("CircleBack").GetComponent<UISprite>().alpha = 0.85f;
        }
        #endregion
        #region 政府军
        if (targetIcon.transform.Find("GovArmy") != null)
        {
            // A null result means no army sits on this point, and the marker is hidden.
            GovArmyData thisArmy = GetLocalPointGovArmy(pointData);
            if (thisArmy != null)
            {
                targetIcon.transform.Find("GovArmy").gameObject.SetActive(true);
                // The sprite name, the tooltip and the army type all come from the same
                // govArmyDataBase entry. MakePixelPerfect then resizes the widget to that sprite's
                // own size, since army sprites may differ in size.
                targetIcon.transform.Find("GovArmy").GetComponent<UISprite>().spriteName = govArmyDataBase[thisArmy.GovArmyTypeId].name;
                targetIcon.transform.Find("GovArmy").GetComponent<UISprite>().MakePixelPerfect();
                targetIcon.transform.Find("GovArmy").GetComponent<SimpleDetailText>().text = govArmyDataBase[thisArmy.GovArmyTypeId].GetArmyDescribe();
            }
            else
            {
                targetIcon.transform.Find("GovArmy").gameObject.SetActive(false);
            }
        }
        #endregion
        #region 解锁及使用Lock
        if (pointData.locked)
        {
            targetIcon.transform.Find("Lock").gameObject.SetActive(true);
        }
        else
        {
            targetIcon.transform.Find("Lock").gameObject.SetActive(false);
        }
        #endregion
        #region 建筑特殊任务
        Transform SpeIconObj = targetIcon.transform.Find("SpeIcon");
        //BuildingType or speLocalEventData or Caravan
        if (SpeIconObj != null)
        {
            if (SpeIconObj.Find("0") != null)
            {
                // Slot 0 shows at most one thing, and a building wins over a special event. A
                // point with both shows only the building.
                if (pointData.buildingType != -1)
                {
                    SpeIconObj.Find("0").gameObject.SetActive(true);
                    // Until buildingTypeSeen is set (see ScanPoint), a generic unknown-building
                    // sprite hides the real type. The frame color reflects conquerLv alone,
                    // whether or not the type has been seen.
                    SpeIconObj.Find("0").Find("Sprite").GetComponent<UISprite>().spriteName = pointData.buildingTypeSeen ? ReGameDataController.Instance.buildTypeData[pointData.buildingType].typeName : "未知建筑";
                    SpeIconObj.Find("0").GetComponent<UISprite>().color = pointData.conquerLv > 0 ? GlobalData.PassedColor : GlobalData.UnpassedColor;
                    SpeIconObj.Find("0").GetComponent<SimpleDetailText>().text = GetBuildingText(pointData);
                }
                else if (pointData.speLocalEventID != -1)
                {
                    SpeIconObj.Find("0").gameObject.SetActive(true);
                    SpeIconObj.Find("0").Find("Sprite").GetComponent<UISprite>().spriteName = ReGameController.Instance.reLocalSpeEventDataBase[pointData.speLocalEventID].eventName;
                    SpeIconObj.Find("0").GetComponent<UISprite>().color = Color.white;
                    // The tooltip is the localized event name and the localized description, split
                    // by a newline. The event's name string also serves as its sprite name on the
                    // line above.
                    SpeIconObj.Find("0").GetComponent<SimpleDetailText>().text = LTLocalization.GetText(reLocalSpeEventDataBase[pointData.speLocalEventID].eventName) + "\n" + LTLocalization.GetText(reLocalSpeEventDataBase[pointData.speLocalEventID].eventDescribe);
                }
                else
                {
                    SpeIconObj.Find("0").gameObject.SetActive(false);
                }
            }
            if (SpeIconObj.Find("1") != null)//商队会放在1号位置，第二个
            {
                if (pointData.haveCaravan)
                {
                    SpeIconObj.Find("1").gameObject.SetActive(true);
                    // The localization key holds a literal backslash-n. The real newline is put in
                    // after the lookup, so the translated text keeps its line break. The same
                    // pattern is used for every multi-line text in this file.
                    SpeIconObj.Find("1").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("大型资源商队\\n自由资源贸易").Replace("\\n", "\n");
                }
                else
                {
                    SpeIconObj.Find("1").gameObject.SetActive(false);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Builds the building tooltip: the localized type name, or the unknown label when the type is
    /// unseen, followed by one line per nonzero stat of that building type. An unseen building gets
    /// only the label. A seen one must have a valid buildingType index into buildTypeData.
    /// </summary>
    public string GetBuildingText(LocalPoint pointData)
    {
        string describe = pointData.buildingTypeSeen ? LTLocalization.GetText(ReGameDataController.Instance.buildTypeData[pointData.buildingType].typeName) : LTLocalization.GetText("未知建筑");
        if (pointData.buildingTypeSeen)
        {
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].produceMoney != 0)
            {
                // Flat amounts get an explicit "+", so a produceMoney of 5 reads "+5". A negative
                // value prints as "+-5".
                describe += "\n" + LTLocalization.GetText("每日金钱") + "+" + ReGameDataController.Instance.buildTypeData[pointData.buildingType].produceMoney;
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].produceFood != 0)
            {
                describe += "\n" + LTLocalization.GetText("每日补给") + "+" + ReGameDataController.Instance.buildTypeData[pointData.buildingType].produceFood;
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].produceOil != 0)
            {
                describe += "\n" + LTLocalization.GetText("每日石油") + "+" + ReGameDataController.Instance.buildTypeData[pointData.buildingType].produceOil;
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeResistStrength != 0)
            {
                describe += "\n" + LTLocalization.GetText("革命士气") + "+" + ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeResistStrength;
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeTechCost != 0)
            {
                // Rate fields are fractions shown as percent, and this line has no "+". The sign
                // comes from the number itself: -0.1 gives "-10%" and 0.1 gives "10%".
                describe += "\n" + LTLocalization.GetText("科技研究消耗") + (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeTechCost * 100f) + "%";
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeResistStrengthPerDay != 0)
            {
                describe += "\n" + LTLocalization.GetText("每日革命士气") + "+" + ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeResistStrengthPerDay;
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeWoundRecoverRate != 0)
            {
                // This percent line does add "+", so 0.25 prints as "+25%".
                describe += "\n" + LTLocalization.GetText("康复治疗速度") + "+" + (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeWoundRecoverRate * 100f) + "%";
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeForgeSuccessRate != 0)
            {
                describe += "\n" + LTLocalization.GetText("装备制造成功率") + "+" + (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeForgeSuccessRate * 100f) + "%";
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeMaxItemNum != 0)
            {
                describe += "\n" + LTLocalization.GetText("仓库储存上限") + "+" + ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeMaxItemNum;
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeCookCostRate != 0)
            {
                describe += "\n" + LTLocalization.GetText("烹饪消耗") + (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeCookCostRate * 100f) + "%";
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeCarOilCostRate != 0)
            {
                describe += "\n" + LTLocalization.GetText("卡车油耗") + (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeCarOilCostRate * 100f) + "%";
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeShopPriceRate != 0)
            {
                describe += "\n" + LTLocalization.GetText("商店商品价格") + (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeShopPriceRate * 100f) + "%";
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeEquipEnhanceSuccessRate != 0)
            {
                describe += "\n" + LTLocalization.GetText("装备强化成功率") + "+" + (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeEquipEnhanceSuccessRate * 100f) + "%";
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeSpePracticeTimeRate != 0)
            {
                describe += "\n" + LTLocalization.GetText("特训消耗时间") + (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeSpePracticeTimeRate * 100f) + "%";
            }
            if (ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeMinDangerNum != 0)
            {
                // Shown as a bare number, with no sign added and no percent.
                describe += "\n" + LTLocalization.GetText("最低危险等级") + ReGameDataController.Instance.buildTypeData[pointData.buildingType].changeMinDangerNum;
            }
        }
        return describe;
    }

    /// <summary>
    /// Runs the scan skill: closes the big map, starts the cooldown, and reveals and probes every
    /// point within scan range of the player.
    /// </summary>
    public void ScanButtonClicked()
    {
        MapController.Instance.PlayerPosButtonClicked();//关闭大地图
        // The cooldown is stored in hours. The base days × 24 are cut by 1% per
        // PlaneSkillPartAddRate[1] for each level of part 1. For example, a 3-day base with a rate
        // of 10 and part level 2 gives 72 × (1 − 0.2) = 57.6 hours.
        worldData.planeSkillData.cd = GlobalData.PlaneSkillBaseCdDay * 24 * (1f - 0.01f * GlobalData.PlaneSkillPartAddRate[1] * worldData.planeSkillData.partLv[1]);
        float thisScanRange = (GlobalData.BaseScanDistance * RePlayer.Instance.PlayerData.scanRate);
        GameObject spe = playerIcon.transform.Find("ScanSpe").gameObject;
        spe.SetActive(true);
        // The ripple sprite grows until its diameter equals twice the scan range. With a range of
        // 500 and a sprite width of 100, the target scale is 10.
        spe.GetComponent<TweenScale>().to = Vector3.one * 2f * thisScanRange / playerIcon.transform.Find("ScanSpe").GetComponent<UISprite>().width;
        spe.GetComponent<TweenScale>().ResetToBeginning();
        spe.GetComponent<TweenScale>().PlayForward();
        spe.GetComponent<TweenAlpha>().ResetToBeginning();
        spe.GetComponent<TweenAlpha>().PlayForward();
        // This takes every point from distance 0 up to the scan range around the player.
        List<LocalPoint> targetPoints = GetAllPointsWithPlayerDistanceLimit(0f, thisScanRange);
        for (int i = 0; i < targetPoints.Count; i++)
        {
            // Only points not seen before get the fade-in and the beep. Already-known points stay
            // quiet but still get a new ScanPoint roll below.
            if (!targetPoints[i].seen)
            {
                float delay = ReGameController.Instance.PointDistance(targetPoints[i], ReGameController.Instance.worldData.playerPoint);
                // The delay grows with the square of the distance, so far points appear later. A
                // point 400 units away waits 160000 / 130000 ≈ 1.23 seconds.
                delay = delay * delay / 130000f;
                // The icon is found by the point's index in worldData.localPoints. This relies on
                // localPointsFull using the same order as that list.
                localPointsFull[ReGameController.Instance.worldData.localPoints.IndexOf(targetPoints[i])].icon.GetComponent<TweenAlpha>().delay = delay;
                localPointsFull[ReGameController.Instance.worldData.localPoints.IndexOf(targetPoints[i])].icon.GetComponent<TweenAlpha>().ResetToBeginning();
                localPointsFull[ReGameController.Instance.worldData.localPoints.IndexOf(targetPoints[i])].icon.GetComponent<TweenAlpha>().PlayForward();
                // The beep uses the same delay as the fade, so each sound lines up with its icon
                // appearing.
                StartCoroutine(PlayBeepSound(delay));
            }
            // seen is set only after the check above, so the check still sees the old value.
            targetPoints[i].seen = true;
            ScanPoint(targetPoints[i]);
        }
        // The main map is redrawn once, after every point has been marked and probed.
        UpdateMainMap();
        NGUITools.PlaySound(Resources.Load("Sound/Helicopter") as AudioClip);//放一个直升机的声音
    }
    public void TurboButtonClicked()
    {
        MapController.Instance.PlayerPosButtonClicked();//关闭大地图
        // leftTime and cd are both in hours. Part 0 makes the skill last longer, and part 1
        // shortens the cooldown, each by a percentage per level.
        worldData.carSkillData.leftTime = GlobalData.CarSkillBaseLastHour * (1f + 0.01f * GlobalData.CarSkillPartAddRate[0] * worldData.carSkillData.partLv[0]);
        worldData.carSkillData.cd = GlobalData.CarSkillBaseCdDay * 24 * (1f - 0.01f * GlobalData.CarSkillPartAddRate[1] * worldData.carSkillData.partLv[1]);
        // The boost is stored as temporary changes on the car data. carSkillData.leftTime counts
        // how long they last.
        RePlayer.Instance.PlayerData.carData.tempSpeedChange = RePlayer.Instance.PlayerData.turboSpeedAddRate;
        RePlayer.Instance.PlayerData.carData.tempOilCostChange = RePlayer.Instance.PlayerData.turboOilCostAddRate;
        NGUITools.PlaySound(Resources.Load("Sound/CarStart") as AudioClip);
        // The message shows the remaining time in days with one decimal: 36 hours displays as 1.5.
        PopInfoManager.Instance.AddInfoTab("_0000_icon_涡轮增压", LTLocalization.GetText("卡车涡轮增压已启用\\n持续时间").Replace("\\n", "\n") + (worldData.carSkillData.leftTime / 24f).ToString("f1") + LTLocalization.GetText("天"));
    }
    /// <summary>
    /// Coroutine that waits the scan delay in scaled game time and then plays a quiet beep at
    /// volume 0.25.
    /// </summary>
    IEnumerator PlayBeepSound(float delay)
    {
        yield return new WaitForSeconds(delay);
        NGUITools.PlaySound(Resources.Load("Sound/RadioBeep") as AudioClip, 0.25f);
    }
    /// <summary>
    /// Makes four independent rolls, one for each hidden attribute of the point. Each roll uses the
    /// same chance, which falls by 0.18 per danger level. With danger 5 the multiplier is 2 − 0.9 =
    /// 1.1. Random.value is at most 1, so any product of 1 or more reveals that attribute every
    /// time.
    /// </summary>
    public void ScanPoint(LocalPoint targetPoint)
    {
        if (UnityEngine.Random.value <= GlobalData.BaseSpyRate * RePlayer.Instance.PlayerData.spyRate * (2f - 0.18f * targetPoint.dangerLv))
        {
            targetPoint.buildingTypeSeen = true;
        }
        if (UnityEngine.Random.value <= GlobalData.BaseSpyRate * RePlayer.Instance.PlayerData.spyRate * (2f - 0.18f * targetPoint.dangerLv))
        {
            targetPoint.dangerLvSeen = true;
        }
        if (UnityEngine.Random.value <= GlobalData.BaseSpyRate * RePlayer.Instance.PlayerData.spyRate * (2f - 0.18f * targetPoint.dangerLv))
        {
            targetPoint.treasureLvSeen = true;
        }
        if (UnityEngine.Random.value <= GlobalData.BaseSpyRate * RePlayer.Instance.PlayerData.spyRate * (2f - 0.18f * targetPoint.dangerLv))
        {
            targetPoint.speLocalBuffSeen = true;
        }
    }
    //BuildingButtons
    #region BuildingSkillButtons
    public void ShowBuildingSkillButtonHighLight(string name)
    {
        // Restarts both highlight tweens from their start, so repeated calls replay the pulse
        // instead of leaving it at its end state.
        nowLocalPoint.transform.Find(name).Find("HighLight").GetComponent<TweenAlpha>().ResetToBeginning();
        nowLocalPoint.transform.Find(name).Find("HighLight").GetComponent<TweenAlpha>().PlayForward();
        nowLocalPoint.transform.Find(name).Find("HighLight").GetComponent<TweenScale>().ResetToBeginning();
        nowLocalPoint.transform.Find(name).Find("HighLight").GetComponent<TweenScale>().PlayForward();
    }
    /// <summary>
    /// Redraws the turbo and scan buttons on the current point from worldData each time it is
    /// called: visibility, remaining turbo time, cooldown covers, tooltips and the player icon's
    /// turbo glow.
    /// </summary>
    public void RefreshBuildingSkillButton()
    {
        nowLocalPoint.transform.Find("TurboButton").gameObject.SetActive(ReGameController.Instance.worldData.campBuildingLv[3] >= 1);//有导航建筑等级大于1才能显示使用
        nowLocalPoint.transform.Find("ScanButton").gameObject.SetActive(ReGameController.Instance.worldData.campBuildingLv[5] >= 0);//有直升机库建筑等级大于0才能显示使用
        //显示剩余时间
        if (ReGameController.Instance.worldData.carSkillData.leftTime > 0)
        {
            nowLocalPoint.transform.Find("TurboButton").Find("LastTime").GetComponent<UISprite>().alpha = 1f;
            // The ring shows remaining time as a share of the base duration, capped at 1. Upgraded
            // durations can be longer than the base, so the ring stays full until leftTime falls
            // below the base.
            nowLocalPoint.transform.Find("TurboButton").Find("LastTime").GetComponent<UISprite>().fillAmount = Mathf.Min(ReGameController.Instance.worldData.carSkillData.leftTime / GlobalData.CarSkillBaseLastHour, 1f);
        }
        else
        {
            nowLocalPoint.transform.Find("TurboButton").Find("LastTime").GetComponent<UISprite>().alpha = 0f;
        }
        //UI
        if (worldData.planeSkillData.cd <= 0f && worldData.playerPoint != null && ReGameController.Instance.worldData.campBuildingLv[5] >= 0)
        {
            nowLocalPoint.transform.Find("ScanButton").Find("CdCover").GetComponent<UISprite>().alpha = 0f;
        }
        else
        {
            nowLocalPoint.transform.Find("ScanButton").Find("CdCover").GetComponent<UISprite>().alpha = 1f;
            // The fill compares hours left with the base cooldown in hours, capped at 1. A 72-hour
            // base with 36 hours left fills half.
            nowLocalPoint.transform.Find("ScanButton").Find("CdCover").GetComponent<UISprite>().fillAmount = Mathf.Min(worldData.planeSkillData.cd / (GlobalData.PlaneSkillBaseCdDay * 24f), 1f);
            nowLocalPoint.transform.Find("ScanButton").Find("CdCover").GetComponent<SimpleDetailText>().text = GetScanCDText(true);
        }
        if (ReGameController.Instance.worldData.carSkillData.cd <= 0f && ReGameController.Instance.worldData.playerPoint != null && ReGameController.Instance.worldData.campBuildingLv[3] >= 0)
        {
            nowLocalPoint.transform.Find("TurboButton").Find("CdCover").GetComponent<UISprite>().alpha = 0f;
        }
        else
        {
            nowLocalPoint.transform.Find("TurboButton").Find("CdCover").GetComponent<UISprite>().alpha = 1f;
            nowLocalPoint.transform.Find("TurboButton").Find("CdCover").GetComponent<UISprite>().fillAmount = Mathf.Min(ReGameController.Instance.worldData.carSkillData.cd / (GlobalData.CarSkillBaseCdDay * 24f), 1f);
            nowLocalPoint.transform.Find("TurboButton").Find("CdCover").GetComponent<SimpleDetailText>().text = GetTurboCDText(true);
        }
        //Describe
        if (mainMapPanel.GetComponent<UIPanel>().alpha == 1f)
        {
            nowLocalPoint.transform.Find("ScanButton").GetComponent<TweenScale>().PlayForward();
            nowLocalPoint.transform.Find("ScanButton").GetComponent<SimpleDetailText>().text = GetScanDescribe(true);
            nowLocalPoint.transform.Find("TurboButton").GetComponent<TweenScale>().PlayForward();
            nowLocalPoint.transform.Find("TurboButton").GetComponent<SimpleDetailText>().text = GetTurboDescribe(true);
            nowLocalPoint.transform.Find("TargetPlayerIcon").GetComponent<TweenScale>().PlayForward();
        }
        else
        {
            nowLocalPoint.transform.Find("ScanButton").GetComponent<TweenScale>().PlayReverse();
            nowLocalPoint.transform.Find("TurboButton").GetComponent<TweenScale>().PlayReverse();
            nowLocalPoint.transform.Find("TargetPlayerIcon").GetComponent<TweenScale>().PlayReverse();
        }
        //larger
        if (ReGameController.Instance.worldData.carSkillData.leftTime > 0 && ReGameController.Instance.targetPoint != null && ReGameController.Instance.targetPoint.icon != null)
        {
            playerIcon.transform.Find("TurboHighLight").GetComponent<UISprite>().alpha = 1f;
        }
        else
        {
            playerIcon.transform.Find("TurboHighLight").GetComponent<UISprite>().alpha = 0f;
        }
    }
    /// <summary>
    /// Builds the turbo tooltip: the cooldown in days with the same part-1 reduction used by
    /// TurboButtonClicked, then the speed and oil changes, then the duration in hours. The format
    /// "+0;-0;0" gives 0.2 as "+20", −0.2 as "-20" and zero as "0".
    /// </summary>
    public string GetTurboDescribe(bool haveTitle)
    {
        return (haveTitle ? LTLocalization.GetText("涡轮增压") + "\n" : string.Empty) + "(" + LTLocalization.GetText("冷却") + " " + (GlobalData.CarSkillBaseCdDay * (1f - 0.01f * GlobalData.CarSkillPartAddRate[1] * worldData.carSkillData.partLv[1])).ToString("0.#") + LTLocalization.GetText("天") + ")" + "\n" + "\n" + LTLocalization.GetText("卡车速度") + (100f * RePlayer.Instance.PlayerData.turboSpeedAddRate).ToString("+0;-0;0") + "km/h" + "\n" + LTLocalization.GetText("卡车油耗") + (100f * RePlayer.Instance.PlayerData.turboOilCostAddRate).ToString("+0;-0;0") + "%" + "\n" + LTLocalization.GetText("持续时间") + (GlobalData.CarSkillBaseLastHour * (1f + 0.01f * GlobalData.CarSkillPartAddRate[0] * worldData.carSkillData.partLv[0])).ToString("0.#") + LTLocalization.GetText("小时");
    }
    public string GetTurboCDText(bool haveTitle)
    {
        // The stored cooldown is in hours. At 24 hours or more it is shown in days: 36 becomes
        // "1.5" days, while 5 stays "5" hours.
        return (haveTitle ? LTLocalization.GetText("涡轮增压") + "\n" : string.Empty) + LTLocalization.GetText("冷却时间") + (worldData.carSkillData.cd >= 24f ? (worldData.carSkillData.cd / 24f).ToString("0.#") + LTLocalization.GetText("天") : worldData.carSkillData.cd.ToString("0.#") + LTLocalization.GetText("小时"));
    }
    public string GetScanDescribe(bool haveTitle)
    {
        // The scan tooltip mirrors the cooldown formula in ScanButtonClicked, but in days. It
        // shows the scan range and spy rates as signed percentages.
        return (haveTitle ? LTLocalization.GetText("飞行侦查") + "\n" : string.Empty) + "(" + LTLocalization.GetText("冷却") + " " + (GlobalData.PlaneSkillBaseCdDay * (1f - 0.01f * GlobalData.PlaneSkillPartAddRate[1] * worldData.planeSkillData.partLv[1])).ToString("0.#") + LTLocalization.GetText("天") + ")" + "\n" + "\n" + LTLocalization.GetText("侦查范围") + (RePlayer.Instance.PlayerData.scanRate * 100f).ToString("+0;-0;0") + "%" + "\n" + LTLocalization.GetText("侦查效率") + (RePlayer.Instance.PlayerData.spyRate * 100f).ToString("+0;-0;0") + "%";
    }
    public string GetScanCDText(bool haveTitle)
    {
        return (haveTitle ? LTLocalization.GetText("飞行侦查") + "\n" : string.Empty) + LTLocalization.GetText("冷却时间") + (worldData.planeSkillData.cd >= 24f ? (worldData.planeSkillData.cd / 24f).ToString("0.#") + LTLocalization.GetText("天") : worldData.planeSkillData.cd.ToString("0.#") + LTLocalization.GetText("小时"));
    }
    #endregion
    public void GiveUpButtonClicked()
    {
        // The text is set before the confirm menu opens, because that menu's label is shared by
        // every confirmation in this file.
        sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("确认放弃革命吗？\\n当前存档将被删除！\\n你可以获得本轮遗产点数。").Replace("\\n", "\n");
        // The string is the name of the handler defined just below, GiveUpButtonSured.
        CallSureMenu("GiveUpButtonSured");
    }
    public void GiveUpButtonSured()
    {
        GameTotalLose(LTLocalization.GetText("投降"));
    }
    public void QuitGameClicked()
    {
        // In hard mode, quitting from the camp saves and leaves without asking. Everywhere else
        // the player must confirm, because progress since the last save would be lost.
        if (ReGameController.Instance.worldData.hardMode && campObj.activeInHierarchy)
        {
            ReGameDataController.Instance.Save();
            QuitGame();
        }
        else
        {
            sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("确认退出吗？\\n未保存的游戏进度将会丢失！").Replace("\\n", "\n");
            CallSureMenu("QuitGame");
        }
    }
    public void QuitGame()
    {
        // timeScale is global and survives a scene load, so it is reset to normal speed before
        // leaving a possibly paused scene.
        Time.timeScale = 1f;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// Opens the lose panel once. While the panel is already active, further calls do nothing, so a
    /// second loss cause cannot overwrite the first reason.
    /// </summary>
    public void GameTotalLose(string reason)
    {
        if (!gameLosePanel.activeInHierarchy)
        {
            gameLosePanel.SetActive(true);
            string path = ReGameDataController.GetDataPath() + "/ReSave.dat";
            // A surrender is detected by comparing the reason with the same localized text that
            // GiveUpButtonSured passes in. The Load button is then hidden and the GiveUp button
            // moved to x = 0 to sit alone in the center.
            if (reason == LTLocalization.GetText("投降") || !File.Exists(path))//投降或没有存档时，隐藏读档按钮
            {
                gameLosePanel.transform.Find("GiveUp").localPosition = new Vector3(0f, gameLosePanel.transform.Find("GiveUp").localPosition.y, gameLosePanel.transform.Find("GiveUp").localPosition.z);
                gameLosePanel.transform.Find("Load").gameObject.SetActive(false);
            }
            gameLosePanel.transform.Find("LoseReason").GetComponent<UILabel>().text = LTLocalization.GetText("原因") + " " + reason;
            // The legacy point count is truncated to a whole number for display: 12.9 shows as 12.
            gameLosePanel.transform.Find("LegacyPoint").GetComponent<UILabel>().text = ((int)worldData.LegacyPoint).ToString();
            gameLosePanel.transform.Find("LoseLabel").GetComponent<UILabel>().text =
                LTLocalization.GetText("经历#TotalDay#天，辗转#TotalLocalPoint#地后，你的革命事业迎来了终点\\n——一个悲壮的结局。").Replace("\\n", "\n").Replace("#TotalDay#", (worldData.day + 1).ToString()).Replace("#TotalLocalPoint#", RePlayer.Instance.PlayerData.scenePassed.ToString())
                + "\n" +
                LTLocalization.GetText("但反抗的种子已深埋进这片土地，\\n请保留足够的信心和勇气再次挑战").Replace("\\n", "\n");
        }
    }
    public void LoadGame()
    {
        Time.timeScale = 1f;
        // The empty object survives the scene change through DontDestroyOnLoad, so it still exists
        // when the Load scene starts.
        GameObject ob = new GameObject("LoadGame");
        DontDestroyOnLoad(ob);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Load");
    }
    public void GiveUpGame()
    {
        // The legacy points are banked and the save is removed before leaving, so the abandoned
        // run cannot be loaded again.
        ManageLegacyPoint();
        QuitGame();
    }
    public void ManageLegacyPoint()
    {
        ReGameDataController.DeleteSave();
        // Adds to the pending total instead of replacing it, so points from several ended runs
        // pile up until collected. The float is truncated to an int first.
        ReGameDataController.playerPrefData.playerPrefData.SetKey("LegacyPointWaitToCollect", ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPointWaitToCollect") + (int)ReGameController.Instance.worldData.LegacyPoint);
        ReGameDataController.playerPrefData.playerPrefData.SetKey("GameRound", ReGameDataController.playerPrefData.playerPrefData.GetInt("GameRound") + 1);
    }

    #region LocalSearchStuff
    /// <summary>
    /// Checks the team and the current point before exploration is allowed. Only the first failing
    /// check shows a message. If every check passes, the confirm menu opens, with warnings that do
    /// not block.
    /// </summary>
    public void LocalMapButtonClicked()
    {
        if (!Instance.campObj.activeInHierarchy)//如果从大地图探索
        {
            MapButtonFuc.Instance.MapButtonClicked();//取消大地图显示
        }
        RePlayer.Instance.UnShowHeroDetail(null);
        RePlayer.Instance.UnshowBagUI();
        HeroList.Instance.UnshowBackup();
        // Weapons, armors and decorations together count against the single storage cap.
        int bagItemCount = RePlayer.Instance.PlayerData.weapons.Count + RePlayer.Instance.PlayerData.armors.Count + RePlayer.Instance.PlayerData.decorations.Count;
        bool needBuildingLimit = false;
        bool buildingLvFull = true;
        // The building rule applies only when a mission that needs all buildings targets the point
        // the player is standing on.
        for (int i = 0; i < worldData.Missions.Count; i++)
        {
            if (worldData.Missions[i].needUnlockAllBuilding && worldData.playerPoint == worldData.Missions[i].targetPoint)
            {
                needBuildingLimit = true;
                break;
            }
        }
        if (needBuildingLimit)
        {
            for (int i = 0; i < Instance.worldData.campBuildingLv.Count; i++)
            {
                // A building level below zero counts as not yet unlocked. One such building is
                // enough to block.
                if (Instance.worldData.campBuildingLv[i] < 0)
                {
                    buildingLvFull = false;
                    break;
                }
            }
        }
        if (needBuildingLimit && !buildingLvFull)//当任务需要解锁所有建筑而又没有时，那么是不允许移动的
        {
            ShowTextOnMouse(LTLocalization.GetText("(你必须解锁所有的营地建筑，才能探索目标地点！)"), 22);
        }
        else if (RePlayer.Instance.PlayerData.heros.Count > RePlayer.Instance.PlayerData.maxMemberNum)
        {
            HeroList.Instance.GetComponent<TweenScale>().ResetToBeginning();
            HeroList.Instance.GetComponent<TweenScale>().PlayForward();
            ShowTextOnMouse("队员超过人数上限，无法移动", 22);
        }
        else if (bagItemCount > RePlayer.Instance.PlayerData.maxItemNum)
        {
            ShowTextOnMouse("仓库物品数量超过上限，无法移动", 22);
        }
        else if (RePlayer.Instance.PlayerData.formation.Count == 0)
        {
            HeroList.Instance.GetComponent<TweenScale>().ResetToBeginning();
            HeroList.Instance.GetComponent<TweenScale>().PlayForward();
            ShowTextOnMouse("请分配至少一名探索队员", 22);
        }
        else if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 18 && RePlayer.Instance.PlayerData.formation.Count > 3)//舰桥
        {
            HeroList.Instance.GetComponent<TweenScale>().ResetToBeginning();
            HeroList.Instance.GetComponent<TweenScale>().PlayForward();
            ShowTextOnMouse("由于区域特性，探索队员最多3人！", 22);
        }
        else
        {
            // The first time an unarmed team tries to explore, the tutorial runs instead of the
            // confirm menu. The method returns, so none of the warnings below are added.
            if (HaveNoWeaponHero() && !ReGameDataController.playerPrefData.playerPrefData.ContainsKey("15TutorialFinished"))
            {
                TutorialController.Instance.MainTutorialStart(15);
                return;
            }
            sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("确认进行探索吗？");
            // The menu is opened first, and the warnings below are added to it after. They only
            // inform and do not stop the player from confirming.
            CallSureMenu("LocalMapButtonSured");
            int teamExtraLv = 0;
            for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
            {
                teamExtraLv += RePlayer.Instance.PlayerData.formation[i].lv;
            }
            // The recommended total team level is 3 × (danger − 1) × danger, with danger clamped
            // to 0..4. Danger 3 gives 18 and danger 6 gives 3 × 5 × 4 = 60. Danger 0 or 1 asks for
            // no level at all. The danger used is lastPoint's.
            int goodTeamExtraLv = 3 * (ReGameController.Instance.worldData.lastPoint.dangerLv - 1) * Mathf.Clamp(ReGameController.Instance.worldData.lastPoint.dangerLv, 0, 4);
            if (teamExtraLv < goodTeamExtraLv)
            {
                AddSureMenuInfo(LTLocalization.GetText("队伍整体等级远低于推荐等级！"));
            }
            // Warns only when at least one tactic slot is empty and the player owns enough tactics
            // to fill all the slots.
            if (RePlayer.Instance.PlayerData.maxTacticCount > RePlayer.Instance.PlayerData.GetTacticEquipedCount() && RePlayer.Instance.PlayerData.tactics.Count >= RePlayer.Instance.PlayerData.maxTacticCount)
            {
                AddSureMenuInfo(LTLocalization.GetText("空战术槽未配置！"));
            }
            if (HaveNoWeaponHero())
            {
                AddSureMenuInfo(LTLocalization.GetText("队员未装备武器！"));
            }
            else
            {
                // Once the team reaches this step fully armed, the key is set, so the weapon
                // tutorial above will not start again.
                ReGameDataController.playerPrefData.playerPrefData.SetKey("15TutorialFinished", 1);
            }
        }
    }
    /// <summary>
    /// Returns true as soon as one formation member has no weapon. A weapon with a null or empty
    /// name counts as no weapon. An empty formation returns false.
    /// </summary>
    public bool HaveNoWeaponHero()
    {
        bool noWeapon = false;
        for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
        {
            if (RePlayer.Instance.PlayerData.formation[i].weapon == null || RePlayer.Instance.PlayerData.formation[i].weapon.name == null || RePlayer.Instance.PlayerData.formation[i].weapon.name == string.Empty)
            {
                noWeapon = true;
                break;
            }
        }
        return noWeapon;
    }
    public void LocalMapButtonSured()
    {
        localMap.SetActive(true);
        localMapUI.SetActive(true);
        AreaGameStartController.Instance.enabled = true;
        // Unity expects a single active AudioListener. The player's listener is switched off while
        // the local map runs and switched back on in LocalSearchFinished.
        RePlayer.Instance.GetComponent<AudioListener>().enabled = false;
        HeroList.Instance.showBackupButton.SetActive(false);
        nowLocalPoint.GetComponent<TweenPosition>().PlayForward();
        NGUITools.PlaySound(Resources.Load("Sound/FootStepContinue") as AudioClip);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ExploreStart", 1);
    }
    /// <summary>
    /// Undoes the switches made by LocalMapButtonSured and returns to the camp view. The main map
    /// is hidden by setting its alpha to 0, which RefreshBuildingSkillButton reads to shrink the
    /// skill buttons.
    /// </summary>
    public void LocalSearchFinished()
    {
        localMap.SetActive(false);
        localMapUI.SetActive(false);
        mainMapPanel.GetComponent<UIPanel>().alpha = 0;
        campObj.SetActive(true);
        campButtonUI.SetActive(true);
        mapButton.SetActive(true);
        retreatButton.SetActive(false);
        AreaGameController.Instance.goButton.SetActive(false);
        AreaGameController.Instance.enabled = false;
        RePlayer.Instance.GetComponent<AudioListener>().enabled = true;
        HeroList.Instance.showBackupButton.SetActive(true);
        // Every member of the formation comes back from the search with morale reset to zero.
        for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
        {
            RePlayer.Instance.PlayerData.formation[i].morale = 0;
        }
    }
    #endregion
}
