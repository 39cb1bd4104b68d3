/*
 * Runs the turn-by-turn map simulation of a partial game controller: floating text, government
 * armies, special point events, daily income, diplomacy favor, god piety and revolution morale.
 * Each government army in worldData.govArmyData owns the icon at the same index in GovArmyIcon.
 * New armies are appended by AddGovArmyData and get icons in GenerateGovArmyIcon, which then calls
 * RefreshGovArmy to reapply point modifiers and choose each army's next target.
 * ManageGovArmyMoveAndNewGovArmy moves every army onto that target, spawns more armies and repeats
 * the icon and refresh step. Point selections skip indices 0 and 1 and measure distance from point
 * 0 as a fraction of GetMaxPointDistance.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Security.Cryptography;
using GameAnalyticsSDK;
using Random = UnityEngine.Random;

/// <summary>
/// 和游戏进程控制相关的Controller
/// Data + 数值 + ettle
/// </summary>

public partial class ReGameController : MonoBehaviour
{

    /// <summary>
    /// Builds the label through the single-argument overload, so translation stays on, and only
    /// then sets the font size.
    /// </summary>
    public GameObject ShowTextOnMouse(string text, int fontSize)
    {
        GameObject tmpObj = ShowTextOnMouse(text);
        tmpObj.GetComponent<UILabel>().fontSize = fontSize;
        return tmpObj;
    }


    /// <summary>
    /// Passes needTranslate on to the two-argument overload and sets the colour on the label that
    /// overload returns.
    /// </summary>
    public GameObject ShowTextOnMouse(string text, Color color, bool needTranslate)
    {
        GameObject tmpObj = ShowTextOnMouse(text, needTranslate);
        tmpObj.GetComponent<UILabel>().color = color;
        return tmpObj;
    }

    public GameObject ShowTextOnMouse(string text, Color color)
    {
        GameObject tmpObj = ShowTextOnMouse(text);
        tmpObj.GetComponent<UILabel>().color = color;
        return tmpObj;
    }



    /// <summary>
    /// Default entry point that turns translation on; the font-size and colour-only overloads both
    /// come through here.
    /// </summary>
    public GameObject ShowTextOnMouse(string text)
    {
        return ShowTextOnMouse(text, true);
    }




    /// <summary>
    /// Spawns the shared simple text prefab under MostTopPanel at a world position. Its movement,
    /// lifetime, scale and fade components are restarted by hand rather than left to the
    /// DamageTextSource component, which is destroyed here.
    /// </summary>
    public GameObject ShowTextAtPos(string text, Vector3 pos, int fontSize, Color color)
    {
        GameObject textObj = NGUITools.AddChild(MostTopPanel, RePrefabController.Instance.simpleTextPrefab);
        textObj.GetComponent<UILabel>().text = text;
        textObj.GetComponent<UILabel>().color = color;
        textObj.GetComponent<UILabel>().fontSize = fontSize;
        textObj.transform.position = pos;
        Destroy(textObj.GetComponent<DamageTextSource>());

        textObj.GetComponent<AdjustPos>().stopped = false;
        textObj.GetComponent<DestroyAfterTimeOld>().stopped = false;
        textObj.GetComponent<TweenScale>().ResetToBeginning();
        textObj.GetComponent<TweenScale>().PlayForward();

        // The fade starts 1.2 seconds after the tween is reset, so the text stays opaque while it
        // scales and only then fades out.
        textObj.GetComponent<TweenAlpha>().delay = 1.2f;
        textObj.GetComponent<TweenAlpha>().ResetToBeginning();
        textObj.GetComponent<TweenAlpha>().PlayForward();

        return textObj;
    }


    /// <summary>
    /// Income multiplier from revolution morale. ChangeResistStrength keeps resistStrength within
    /// 0–100, so the result lies between 0.5 and 1.5; for example, morale 30 gives 0.5 + 0.3 = 0.8.
    /// </summary>
    public float GetResistChange()
    {
        return 0.5f + 0.01f * worldData.resistStrength;
    }


    /// <summary>
    /// SetCampEvent and SetLocalSpeEvent only pick points whose event ID is still -1, so every
    /// point's events and caravan flag must be cleared first or old events would block new ones.
    /// </summary>
    public void RefreshSpeEvent()
    {
        //每回合助战、阻截、商队、补给点事件计算
        List<int> tmpList = new List<int>();
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            worldData.localPoints[i].speCampEventID = -1;
            worldData.localPoints[i].speLocalEventID = -1;
            worldData.localPoints[i].haveCaravan = false;
            if (i >= 2)
            {
                tmpList.Add(i);
            }
        }
        SetCampEvent();
        SetLocalSpeEvent();
    }





    /// <summary>
    /// Places each army type's startNum armies on random points whose distance from point 0, as a
    /// fraction of the maximum, is at least that type's generateMinDistance. For example, with
    /// maxDistance 1000 and generateMinDistance 0.4, a point qualifies only from 400 units away.
    /// </summary>
    public void GenerateGovArmy()
    {
        List<int> pointList = new List<int>();
        for (int i = 2; i < worldData.localPoints.Count; i++)
        {
            pointList.Add(i);
        }
        float maxDistance = GetMaxPointDistance();

        // Starts a fresh list, so any armies from an earlier call are dropped.
        worldData.govArmyData = new List<GovArmyData>();
        for (int i = 0; i < govArmyDataBase.Count; i++)
        {
            List<int> randomList = new List<int>();
            for (int j = 2; j < pointList.Count; j++)
            {
                if (PointDistance(worldData.localPoints[0], worldData.localPoints[pointList[j]]) / maxDistance >= govArmyDataBase[i].generateMinDistance)
                {
                    randomList.Add(pointList[j]);
                }
            }

            // Each pick is removed from both lists, so no two armies share a start point, even
            // across types. The candidate list must hold at least startNum points.
            for (int j = 0; j < govArmyDataBase[i].startNum; j++)
            {
                int tmpInte = randomList[Random.Range(0, randomList.Count)];
                randomList.Remove(tmpInte);
                pointList.Remove(tmpInte);
                AddGovArmyData(i, tmpInte);
            }
        }

        // Passing true gives every new army a target before the icons are turned to face their
        // direction.
        GenerateGovArmyIcon(true);
        RefreshAllGovArmyDirection();
    }


    /// <summary>
    /// Only records the army. Its targetPoint is left unset and no icon exists yet, so callers
    /// follow up with GenerateGovArmyIcon.
    /// </summary>
    public void AddGovArmyData(int govArmyTypeId, int pointID)
    {
        GovArmyData tmpData = new GovArmyData();
        tmpData.GovArmyTypeId = govArmyTypeId;
        tmpData.nowPoint = worldData.localPoints[pointID];

        worldData.govArmyData.Add(tmpData);
    }

    /// <summary>
    /// Icons are matched to armies by index. Only armies beyond the current icon count get one,
    /// which relies on armies only ever being appended. Each icon is named after its type, has the
    /// type's description as its hover text, and stays hidden until its point has been seen.
    /// </summary>
    public void GenerateGovArmyIcon(bool changeMoveDirection)
    {
        for (int i = 0; i < worldData.govArmyData.Count; i++)
        {
            if (i >= GovArmyIcon.Count)
            {
                GameObject GovArmyIconObj = NGUITools.AddChild(MapController.Instance.transform.Find("GovArmy").gameObject, RePrefabController.Instance.GovArmyIconPrefab);
                GovArmyIconObj.transform.localPosition = new Vector3(worldData.govArmyData[i].nowPoint.x, worldData.govArmyData[i].nowPoint.y, 0);
                GovArmyIconObj.GetComponent<GovArmyIcon>().govArmyData = worldData.govArmyData[i];
                GovArmyIconObj.GetComponent<UISprite>().spriteName = govArmyDataBase[worldData.govArmyData[i].GovArmyTypeId].name;
                GovArmyIconObj.GetComponent<UISprite>().MakePixelPerfect();
                // MakePixelPerfect resets the sprite to its native size, so this scale gives 40%
                // of the sprite's own size.
                GovArmyIconObj.transform.localScale = Vector3.one * 0.4f;
                GovArmyIconObj.GetComponent<SimpleDetailText>().text = govArmyDataBase[worldData.govArmyData[i].GovArmyTypeId].GetArmyDescribe();
                GovArmyIconObj.SetActive(worldData.govArmyData[i].nowPoint.seen);

                GovArmyIcon.Add(GovArmyIconObj);
            }
        }

        RefreshGovArmy(changeMoveDirection);
    }



    /// <summary>
    /// Armies moving between unseen points had both tween ends zeroed and were placed directly, so
    /// the from/to test skips them.
    /// </summary>
    public void TweenGovArmyIcon()
    {
        for (int i = 0; i < worldData.govArmyData.Count; i++)
        {
            if (GovArmyIcon[i].GetComponent<TweenPosition>().from != GovArmyIcon[i].GetComponent<TweenPosition>().to)
            {
                GovArmyIcon[i].GetComponent<TweenPosition>().PlayForward();
            }
        }
    }




    public void RefreshAllGovArmyDirection()
    {
        for (int i = 0; i < GovArmyIcon.Count; i++)
        {
            GovArmyIcon[i].GetComponent<GovArmyIcon>().RefreshMoveDirection();
        }
    }

    /// <summary>
    /// One map turn. Each army moves onto the target chosen by the previous RefreshGovArmy. New
    /// armies are then spawned, and GenerateGovArmyIcon(true) adds their icons, reapplies the
    /// danger and treasure modifiers and picks everyone's next target.
    /// </summary>
    public void ManageGovArmyMoveAndNewGovArmy()
    {
        RefreshAllGovArmyDirection();
        ManageGovArmyIconCanSee(false);
        //1.Tween的游戏物体反向
        for (int i = 0; i < worldData.govArmyData.Count; i++)
        {
            // Once the player has cleared their current point, an army heading there cancels the
            // move and stays where it is.
            if (worldData.playerPoint != null && worldData.playerPoint.passed && worldData.govArmyData[i].targetPoint == worldData.playerPoint)
            {
                worldData.govArmyData[i].targetPoint = worldData.govArmyData[i].nowPoint;
            }



            // localPointsFull shares indices with localPoints. If either end of the move is
            // visible, the icon tweens between the two point icons. Otherwise both ends are zeroed
            // and the icon jumps straight to the target.
            if (worldData.govArmyData[i].nowPoint.seen || worldData.govArmyData[i].targetPoint.seen)
            {
                GovArmyIcon[i].GetComponent<TweenPosition>().from = localPointsFull[worldData.localPoints.IndexOf(worldData.govArmyData[i].nowPoint)].icon.transform.localPosition;
                GovArmyIcon[i].GetComponent<TweenPosition>().to = localPointsFull[worldData.localPoints.IndexOf(worldData.govArmyData[i].targetPoint)].icon.transform.localPosition;
                GovArmyIcon[i].GetComponent<TweenPosition>().ResetToBeginning();
            }
            else
            {
                GovArmyIcon[i].GetComponent<TweenPosition>().from = Vector3.zero;
                GovArmyIcon[i].GetComponent<TweenPosition>().to = Vector3.zero;
                GovArmyIcon[i].transform.localPosition = localPointsFull[worldData.localPoints.IndexOf(worldData.govArmyData[i].targetPoint)].icon.transform.localPosition;
            }



            // targetPoint stays null until the next RefreshGovArmy(true). GovArmyCanMove compares
            // against it, so a null target blocks nothing.
            worldData.govArmyData[i].nowPoint = worldData.govArmyData[i].targetPoint;
            worldData.govArmyData[i].targetPoint = null;
        }
        // Hands the tweens prepared above to MapController to play.
        MapController.Instance.govArmyNeedMove = true;
        MapController.Instance.govArmyStartTime = 1;
        MapController.Instance.govArmyMoveTime = 2;

        
        //3.随机生成政府军
        int tmpInt = Random.Range(Mathf.Clamp(Mathf.RoundToInt((60 + worldData.gameDifficulty * 10 - worldData.govArmyData.Count) * 0.1f), 1, 4), Mathf.Clamp(Mathf.RoundToInt((70 + worldData.gameDifficulty * 10 - worldData.govArmyData.Count) * 0.2f), 2, 7));
        // Spawn count for this turn. At difficulty 1 with 20 armies, the lower bound is round(50 ×
        // 0.1) = 5, clamped to 4. The upper bound is round(60 × 0.2) = 12, clamped to 7.
        // Random.Range(4, 7) then returns 4–6. This clamp limits the count to the room left below
        // 70 + 10 × difficulty armies.
        tmpInt = Mathf.Clamp(tmpInt, 0, 70 + worldData.gameDifficulty * 10 - worldData.govArmyData.Count);
        List<int> pointList = new List<int>();
        if (tmpInt > 0)
        {
            float maxDistance = GetMaxPointDistance();
            for (int i = 2; i < worldData.localPoints.Count; i++)
            {
                // The minimum distance from point 0 grows with the day count. Day 14 gives 0.15 +
                // 0.1 = 0.25, and from day 49 on it stays at 0.5. A spawn point must also be at
                // least 0.15 away from lastPoint, and must not be the player's point, a
                // main-mission target or a point that already holds an army.
                if (PointDistance(worldData.localPoints[0], worldData.localPoints[i]) / maxDistance >= Mathf.Min(0.5f, 0.15f + 0.05f * worldData.day / 7f) 
                    && PointDistance(worldData.lastPoint, worldData.localPoints[i]) / maxDistance >= 0.15f
                    && worldData.playerPoint != worldData.localPoints[i] 
                    && !PointHaveImportantMission(worldData.localPoints[i]) 
                    && GetLocalPointGovArmy(worldData.localPoints[i]) == null)
                {
                    pointList.Add(i);
                }
            }
        }

        for (int i = 0; i < tmpInt; i++)
        {
            if (pointList.Count == 0)
            {
                break;
            }
            // Picks distinct points and uniformly random types. The loop ends early once
            // candidates run out.
            int tmpInt2 = pointList[Random.Range(0, pointList.Count)];
            pointList.Remove(tmpInt2);

            AddGovArmyData(Random.Range(0, govArmyDataBase.Count), tmpInt2);
        }

        GenerateGovArmyIcon(true);
    }


    /// <summary>
    /// First removes every point's stored government danger and treasure and unlocks it, then adds
    /// each army's type values back onto its current point. This keeps repeated calls from
    /// stacking. It also wipes whatever SetGovernmentDanger and SetGovernmentTreasure stored in the
    /// same fields.
    /// </summary>
    public void RefreshGovArmy(bool changeMoveDirection)
    {
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            worldData.localPoints[i].dangerLv -= worldData.localPoints[i].governmentDanger;
            worldData.localPoints[i].governmentDanger = 0;
            worldData.localPoints[i].treasureLv -= worldData.localPoints[i].governmentTreasure;
            worldData.localPoints[i].governmentTreasure = 0;
            worldData.localPoints[i].locked = false;
        }

        for (int i = 0; i < worldData.govArmyData.Count; i++)
        {
            worldData.govArmyData[i].nowPoint.governmentDanger = govArmyDataBase[worldData.govArmyData[i].GovArmyTypeId].changeGovDanger;
            worldData.govArmyData[i].nowPoint.dangerLv += worldData.govArmyData[i].nowPoint.governmentDanger;
            worldData.govArmyData[i].nowPoint.governmentTreasure = govArmyDataBase[worldData.govArmyData[i].GovArmyTypeId].changeGovTreasure;
            worldData.govArmyData[i].nowPoint.treasureLv += worldData.govArmyData[i].nowPoint.governmentTreasure;
            worldData.govArmyData[i].nowPoint.locked = govArmyDataBase[worldData.govArmyData[i].GovArmyTypeId].lockLocalPoint;
        }
        
        //Government Army Move
        if (changeMoveDirection)
        {
            // Targets are drawn from a weighted list in which each added copy of a point ID is one
            // lot. Only neighbours reached by roads and free of any army's current or target point
            // count. Because this loop updates targets one army at a time, armies earlier in the
            // list claim points first.
            for (int i = 0; i < worldData.govArmyData.Count; i++)
            {
                int tmpInt = worldData.localPoints.IndexOf(worldData.govArmyData[i].nowPoint);
                List<int> targetPoint = new List<int>();
                List<int> targetBuildingPoint = new List<int>();

                switch (worldData.govArmyData[i].GovArmyTypeId)
                {
                    // Goes only to neighbours the player has passed, two lots each. If any of
                    // those hold a building, the choice narrows to the building points.
                    case 0: //特别镇压
                        for (int j = 0; j < localPointsFull[tmpInt].localPoint.roads.Count; j++)
                        {
                            int tmpPointID = localPointsFull[tmpInt].localPoint.roads[j].nextPointID;
                            if (GovArmyCanMove(tmpPointID) && worldData.localPoints[tmpPointID].passed)
                            {
                                targetPoint.Add(tmpPointID);
                                targetPoint.Add(tmpPointID);
                                if (worldData.localPoints[tmpPointID].buildingType != -1)
                                {
                                    targetBuildingPoint.Add(tmpPointID);
                                    targetBuildingPoint.Add(tmpPointID);
                                }
                            }
                        }
                        if (targetBuildingPoint.Count > 0)
                        {
                            targetPoint = targetBuildingPoint;
                        }

                        break;
                    // Moves only onto the player's point or the controller's current targetPoint,
                    // when one of them is a free neighbour.
                    case 1: //外交战
                        for (int j = 0; j < localPointsFull[tmpInt].localPoint.roads.Count; j++)
                        {
                            int tmpPointID = localPointsFull[tmpInt].localPoint.roads[j].nextPointID;
                            if (GovArmyCanMove(tmpPointID))
                            {
                                if (worldData.localPoints[tmpPointID] == worldData.playerPoint || localPointsFull[tmpPointID] == this.targetPoint)
                                {
                                    targetPoint.Add(tmpPointID);
                                    targetPoint.Add(tmpPointID);
                                }
                            }
                        }
                        break;
                    // Goes only to unpassed neighbours that are neither the player's point nor the
                    // controller's target.
                    case 3: //新地区反包围
                        for (int j = 0; j < localPointsFull[tmpInt].localPoint.roads.Count; j++)
                        {
                            int tmpPointID = localPointsFull[tmpInt].localPoint.roads[j].nextPointID;
                            if (GovArmyCanMove(tmpPointID) && !worldData.localPoints[tmpPointID].passed && worldData.localPoints[tmpPointID] != worldData.playerPoint && localPointsFull[tmpPointID] != this.targetPoint)
                            {
                                targetPoint.Add(tmpPointID);
                                targetPoint.Add(tmpPointID);
                            }
                        }
                        break;
                    // Any free neighbour gets one lot, and an unpassed neighbour gets three.
                    case 4: //4机动糖葫芦
                        for (int j = 0; j < localPointsFull[tmpInt].localPoint.roads.Count; j++)
                        {
                            int tmpPointID = localPointsFull[tmpInt].localPoint.roads[j].nextPointID;
                            if (GovArmyCanMove(tmpPointID))
                            {
                                targetPoint.Add(tmpPointID);
                                if (!worldData.localPoints[tmpPointID].passed)
                                {
                                    targetPoint.Add(tmpPointID);
                                    targetPoint.Add(tmpPointID);
                                }
                            }
                        }
                        break;
                }
                // Types without a case above always end up here. The army may stay (one lot)
                // unless its point is a main-mission target. Type 2 adds 3 more stay lots, or 7 on
                // a building point. Every free neighbour then gets one lot, but type 5 skips
                // neighbours targeted by main or branch missions. For example, type 2 on a
                // building point with three free neighbours stays with odds of 8 in 11.
                if (targetPoint.Count == 0)
                {
                    if (!PointHaveImportantMission(worldData.localPoints[tmpInt]))
                    {
                        targetPoint.Add(tmpInt);
                        if (worldData.govArmyData[i].GovArmyTypeId == 2)
                        {
                            int tmpInt2 = worldData.govArmyData[i].nowPoint.buildingType == -1 ? 3 : 7;
                            for (int j = 0; j < tmpInt2; j++)
                            {
                                targetPoint.Add(tmpInt);
                            }
                        }
                    }
                    for (int j = 0; j < localPointsFull[tmpInt].localPoint.roads.Count; j++)
                    {
                        int tmpPointID = localPointsFull[tmpInt].localPoint.roads[j].nextPointID;
                        if (GovArmyCanMove(tmpPointID))
                        {
                            if (worldData.govArmyData[i].GovArmyTypeId != 5 || !PointHaveImportantMission(worldData.localPoints[tmpPointID], true))
                            {
                                targetPoint.Add(tmpPointID);
                            }
                        }
                    }

                }
                else if (!PointHaveImportantMission(worldData.localPoints[tmpInt]))
                {
                    // When the type found targets, staying gets 2 − difficulty extra lots: two at
                    // difficulty 0, one at 1 and none from 2 up. For example, type 0 with one
                    // passed neighbour has 2 move lots, and at difficulty 0 it stays half the
                    // time.
                    for (int j = 0; j < (2 - worldData.gameDifficulty); j++)
                    {
                        targetPoint.Add(tmpInt);
                    }
                }
                // With no candidate at all, the army stays on its current point.
                if (targetPoint.Count > 0)
                {
                    // Random.Range with int bounds excludes the upper bound, so the index is
                    // always valid, and a point's odds equal its share of the lots.
                    worldData.govArmyData[i].targetPoint = worldData.localPoints[targetPoint[Random.Range(0, targetPoint.Count)]];
                }
                else
                {
                    worldData.govArmyData[i].targetPoint = worldData.govArmyData[i].nowPoint;
                }
            }
        }

        ManageGovArmyRetakeArea();
    }



    /// <summary>
    /// Returns false when any army is on the point or heading there, which keeps two armies from
    /// converging on one point.
    /// </summary>
    public bool GovArmyCanMove(int targetPointID)
    {
        for (int i = 0; i < worldData.govArmyData.Count; i++)
        {
            if (worldData.govArmyData[i].nowPoint == worldData.localPoints[targetPointID] || worldData.govArmyData[i].targetPoint == worldData.localPoints[targetPointID])
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Returns the first army standing on the point, or null if there is none.
    /// </summary>
    public GovArmyData GetLocalPointGovArmy(LocalPoint targetPoint)
    {
        for (int i = 0; i < worldData.govArmyData.Count; i++)
        {
            if (worldData.govArmyData[i].nowPoint == targetPoint)
            {
                return worldData.govArmyData[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Skipped entirely in CheckVersion. Eligible points are index 2 and up, not the player's
    /// point, without a building or main mission, and more than 0.15 of the maximum distance from
    /// point 0. The event pool holds each event ID twice, so one event is placed on at most two
    /// points. Pairing continues until points or events run out.
    /// </summary>
    private void SetLocalSpeEvent()
    {
        if (ReGameDataController.Instance.Version == Version.CheckVersion)
        {
            return;
        }
        List<int> pointList = new List<int>();
        float maxDistance = GetMaxPointDistance();
        for (int i = 2; i < worldData.localPoints.Count; i++)
        {
            if (worldData.localPoints[i] != worldData.playerPoint && 
                worldData.localPoints[i].speLocalEventID == -1 && 
                worldData.localPoints[i].buildingType == -1 &&
                !PointHaveImportantMission(worldData.localPoints[i]) &&
                PointDistance(worldData.localPoints[0], worldData.localPoints[i]) / maxDistance > 0.15f)
            {
                pointList.Add(i);
            }
        }

        List<int> tmpList = new List<int>();
        for (int i = 0; i < reLocalSpeEventDataBase.Count; i++)
        {
            tmpList.Add(i);
            tmpList.Add(i);
        }

        while (pointList.Count > 0 && tmpList.Count > 0)
        {
            int tmpInt2 = pointList[Random.Range(0, pointList.Count)];
            int tmpInt = tmpList[Random.Range(0, tmpList.Count)];

            worldData.localPoints[tmpInt2].speLocalEventID = tmpInt;
            // Calling PlayForward, then reset, then PlayForward again restarts the highlight from
            // its start even if it already played. Child "0" marks events and child "1" marks
            // caravans and treasure.
            TweenScale SpeTween = localPointsFull[tmpInt2].icon.transform.Find("SpeIcon").Find("0").GetComponent<TweenScale>();
            SpeTween.PlayForward();
            SpeTween.ResetToBeginning();
            SpeTween.PlayForward();

            pointList.Remove(tmpInt2);
            tmpList.Remove(tmpInt);
        }


        // Caravans may share a point with camp events but not with the local events placed above.
        pointList = new List<int>();
        for (int i = 2; i < worldData.localPoints.Count; i++)
        {
            if (worldData.localPoints[i] != worldData.playerPoint &&
                worldData.localPoints[i].speLocalEventID == -1 &&
                PointDistance(worldData.localPoints[0], worldData.localPoints[i]) / maxDistance > 0.1f)
            {
                pointList.Add(i);
            }
        }

        // Int Random.Range excludes 25, so 20–24 distinct points get caravans. The candidate list
        // must hold at least that many.
        int tmpNum2 = Random.Range(20, 25);
        for (int i = 0; i < tmpNum2; i++) //THIS NUM can set
        {
            int tmpInt2 = pointList[Random.Range(0, pointList.Count)];
            worldData.localPoints[tmpInt2].haveCaravan = true;
            TweenScale SpeTween = localPointsFull[tmpInt2].icon.transform.Find("SpeIcon").Find("1").GetComponent<TweenScale>();
            SpeTween.PlayForward();
            SpeTween.ResetToBeginning();
            SpeTween.PlayForward();

            pointList.Remove(tmpInt2);
        }
    }

    /// <summary>
    /// Skipped in CheckVersion. Marks 50–69 distinct points beyond 0.1 of the maximum distance with
    /// camp event 0.
    /// </summary>
    private void SetCampEvent()
    {
        if (ReGameDataController.Instance.Version == Version.CheckVersion)
        {
            return;
        }
        List<int> pointList = new List<int>();
        float maxDistance = GetMaxPointDistance();
        for (int i = 2; i < worldData.localPoints.Count; i++)
        {
            if (worldData.localPoints[i] != worldData.playerPoint && worldData.localPoints[i].speCampEventID == -1 && PointDistance(worldData.localPoints[i], worldData.localPoints[0]) / maxDistance > 0.1f)
            {
                pointList.Add(i);
            }
        }

        int tmpNum2 = Random.Range(50, 70);
        for (int i = 0; i < tmpNum2; i++) //THIS NUM can set
        {
            int tmpInt2 = pointList[Random.Range(0, pointList.Count)];
            worldData.localPoints[tmpInt2].speCampEventID = 0;

            pointList.Remove(tmpInt2);
        }
    }

    /// <summary>
    /// 点是否重要
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    private bool PointHaveImportantMission(LocalPoint point, bool containBranchMission)
    {
        // A point counts when any mission targets it and is a main mission, or a branch mission
        // when containBranchMission is set. Diplomacy missions never count.
        for (int i = 0; i < worldData.Missions.Count; i++)
        {
            if (worldData.Missions[i].targetPoint == point)
            {
                if (worldData.Missions[i].missionSourceType == MissionSourceType.main || (containBranchMission && worldData.Missions[i].missionSourceType == MissionSourceType.branch))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only main missions count.
    /// </summary>
    private bool PointHaveImportantMission(LocalPoint point)
    {
        return PointHaveImportantMission(point, false);
    }




    /*政府控制阶段：加危险度、大宝箱等
     * 
     * 
     * 
     * 
     * 
     * 
     */



    private void SetGovernmentDanger(int dangerLv, int num, float minDistanceRate, float maxDistanceRate)
    {
        // Chooses up to num distinct points within the given band of normalized distance from
        // point 0, excluding the player's point and points that already hold government danger. A
        // danger of 99 also skips main-mission targets. With num 5 but only 3 eligible points, 3
        // are set.
        List<int> allSettableLocalPoint = new List<int>();
        float maxDistance = GetMaxPointDistance();
        for (int i = 2; i < worldData.localPoints.Count; i++)
        {
            if (worldData.localPoints[i] != worldData.playerPoint && 
                PointDistance(worldData.localPoints[0], worldData.localPoints[i]) / maxDistance >= minDistanceRate && PointDistance(worldData.localPoints[0], worldData.localPoints[i]) / maxDistance <= maxDistanceRate && 
                worldData.localPoints[i].governmentDanger == 0)
            {
                if (dangerLv != 99 || !PointHaveImportantMission(worldData.localPoints[i]))
                {
                    allSettableLocalPoint.Add(i);
                }
            }
        }

        for (int i = 0; i < Mathf.Min(num, allSettableLocalPoint.Count); i++)
        {
            int tmpInt = allSettableLocalPoint[Random.Range(0, allSettableLocalPoint.Count)];
            // The amount is kept in governmentDanger so that RefreshGovArmy can later subtract it
            // from dangerLv.
            worldData.localPoints[tmpInt].governmentDanger = dangerLv;
            worldData.localPoints[tmpInt].dangerLv += dangerLv;

            TweenScale SpeTween = localPointsFull[tmpInt].icon.transform.Find("SpeIcon").Find("0").GetComponent<TweenScale>();
            SpeTween.PlayForward();
            SpeTween.ResetToBeginning();
            SpeTween.PlayForward();

            allSettableLocalPoint.Remove(tmpInt);
        }
    }


    /// <summary>
    /// Uses the caller's list of point indices. Treasure is drawn from minNum up to maxNum − 1, and
    /// the chosen point is removed from the list, so repeated calls with one list hit distinct
    /// points.
    /// </summary>
    private void SetGovernmentTreasure(int minNum, int maxNum, List<int> randomList)
    {
        int tmpInt = randomList[Random.Range(0, randomList.Count)];
        worldData.localPoints[tmpInt].governmentTreasure = Random.Range(minNum, maxNum);
        worldData.localPoints[tmpInt].treasureLv += worldData.localPoints[tmpInt].governmentTreasure;

        TweenScale SpeTween = localPointsFull[tmpInt].icon.transform.Find("SpeIcon").Find("1").GetComponent<TweenScale>();
        SpeTween.PlayForward();
        SpeTween.ResetToBeginning();
        SpeTween.PlayForward();
        randomList.Remove(tmpInt);
    }




    /// <summary>
    /// Scales each per-day amount by GetResistChange and rounds it. For example, moneyPerDay 30 at
    /// morale 40 gives 30 × 0.9 = 27. IDs 0, 1 and 2 match the money, supply and oil labels below.
    /// A popup appears only when at least one amount is nonzero.
    /// </summary>
    public void ManageGetResourceEveryday()
    {
        float changePercent = GetResistChange();

        int tmpInt = Mathf.RoundToInt(RePlayer.Instance.PlayerData.moneyPerDay * changePercent);
        int tmpInt2 = Mathf.RoundToInt(RePlayer.Instance.PlayerData.supplyPerDay * changePercent);
        int tmpInt3 = Mathf.RoundToInt(RePlayer.Instance.PlayerData.oilPerDay * changePercent);

        RePlayer.Instance.GetItem(false, new GetResource(0, tmpInt));
        RePlayer.Instance.GetItem(false, new GetResource(1, tmpInt2));
        RePlayer.Instance.GetItem(false, new GetResource(2, tmpInt3));

        if (tmpInt != 0 || tmpInt2 != 0 || tmpInt3 != 0)
        {
            string tmpStr = string.Empty;
            if (tmpInt != 0)
            {
                // The "+0;-0;0" format shows the sign explicitly, for example +27 or -3.
                tmpStr += "(" + GlobalData.LabelPositiveColor + LTLocalization.GetText("金钱") + tmpInt.ToString("+0;-0;0") + "[-])";
            }
            if (tmpInt2 != 0)
            {
                tmpStr += "(" + GlobalData.LabelPositiveColor + LTLocalization.GetText("补给") + tmpInt2.ToString("+0;-0;0") + "[-])";
            }
            if (tmpInt3 != 0)
            {
                tmpStr += "(" + GlobalData.LabelPositiveColor + LTLocalization.GetText("石油") + tmpInt3.ToString("+0;-0;0") + "[-])";
            }
            PopInfoManager.Instance.AddInfoTab("每日援助icon", LTLocalization.GetText("今日收入已获取") + "\n" + tmpStr);
        }
    }



    /// <summary>
    /// 执行外交任务检查是否完成
    /// </summary>
    public void ManagePlayerMission()
    {
        // Walks backwards because GiveUpMission removes missions from this list, and that keeps
        // unvisited indices valid. Only diplomacy missions at the player's current point are
        // checked. Reach missions finish on arrival, and explore missions once the point is
        // passed. Any other type that is still unfinished after the point is passed is given up.
        for (int i = worldData.Missions.Count - 1; i >= 0; i--)
        {
            if (worldData.Missions[i].missionSourceType == MissionSourceType.diplomacy && worldData.Missions[i].targetPoint == worldData.playerPoint)
            {
                if (worldData.Missions[i].missionType == MissionType.reach)
                {
                    worldData.Missions[i].finished = true;
                }
                else if (worldData.Missions[i].missionType == MissionType.explore)
                {
                    if (worldData.playerPoint.passed)
                    {
                        worldData.Missions[i].finished = true;
                    }
                }
                else // 战斗，占领，侦察攻略
                {
                    if (worldData.playerPoint.passed && !worldData.Missions[i].finished)
                    {
                        GiveUpMission(worldData.Missions[i], LTLocalization.GetText(reMissionTypeData[3].missionTypeName) + LTLocalization.GetText("任务失败！"));
                    }
                }
            }
        }
    }


    /// <summary>
    /// 与势力进行接触(我方或我军行动)，触发好感度变化
    /// </summary>
    public bool ForceChangeFavorExp(DiplomacyData force, float exp)
    {
        // Favor changes only while the level is below both the camp building level in slot 6 and
        // 5. The change is scaled by diplomacyRate and clamped between 0 and the current level
        // threshold, FavorExpBase + favorLv × FavorExpPerLv. For example, with base 10 and 5 per
        // level, level 2 needs 20; 18 + 5 is clamped to 20 and becomes level 3 with 0 left. The
        // popup shows the unscaled exp.
        bool isLvUp = false;

        if (force.favorLv < worldData.campBuildingLv[6] && force.favorLv < 5)
        {
            force.favorExp = Mathf.Clamp(force.favorExp + exp * RePlayer.Instance.PlayerData.diplomacyRate, 0, GlobalData.FavorExpBase + force.favorLv * GlobalData.FavorExpPerLv);

            PopInfoManager.Instance.AddInfoTab("外交icon", LTLocalization.GetText(diplomacyForceDataBase[force.id].name) + LTLocalization.GetText("好感度") + (exp > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + exp.ToString("+#;-#;0"));

            // Level-ups need the force to be unlocked. Otherwise experience can sit at the
            // threshold without converting.
            while (force.unlocked && force.favorExp >= GlobalData.FavorExpBase + force.favorLv * GlobalData.FavorExpPerLv)
            {
                force.favorExp -= GlobalData.FavorExpBase + force.favorLv * GlobalData.FavorExpPerLv;
                force.favorLv++;
                isLvUp = true;

                // Only the first matching tactic gains a level for each favor level gained.
                for (int k = 0; k < ReGameDataController.Instance.tacticDataBase.Count; k++)
                {
                    if (ReGameDataController.Instance.tacticDataBase[k].upgrade.Contains(diplomacyForceDataBase[force.id].name) && ReGameDataController.Instance.tacticDataBase[k].upgrade.Contains("好感"))
                    { //判断战术升级信息是否包含本势力名称和“好感”两个关键词
                        RePlayer.Instance.PlayerData.AddTacticLv(ReGameDataController.Instance.tacticDataBase[k].name);
                        break;
                    }
                }
                //力量与势力好感度挂钩

                switch (diplomacyForceDataBase[force.id].supportEveryWeek.sourceID)
                {
                    // Each level-up permanently raises the player's daily money, supply or oil, as
                    // chosen by sourceID, by the force's num. ManageGetResourceEveryday pays this
                    // out. Any other sourceID adds nothing.
                    case 0:
                        RePlayer.Instance.PlayerData.moneyPerDay += diplomacyForceDataBase[force.id].supportEveryWeek.num;
                        break;
                    case 1:
                        RePlayer.Instance.PlayerData.supplyPerDay += diplomacyForceDataBase[force.id].supportEveryWeek.num;
                        break;
                    case 2:
                        RePlayer.Instance.PlayerData.oilPerDay += diplomacyForceDataBase[force.id].supportEveryWeek.num;
                        break;
                }

                // Keeps the highest favor level ever reached in the AchData8 preference.
                if (force.favorLv > ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData8"))
                {
                    ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData8", force.favorLv);
                }

                PopInfoManager.Instance.AddInfoTab("外交icon", LTLocalization.GetText(diplomacyForceDataBase[force.id].name) + " " + LTLocalization.GetText("好感度升级!") + "\n" + LTLocalization.GetText("等级") + force.favorLv);

                if (force.favorLv == 5)
                {
                    // Apply final speadd to player when reaches lv5
                    HeroBuffData heroBuffData = new HeroBuffData();
                    heroBuffData.name = LTLocalization.GetText(diplomacyForceDataBase[force.id].name) + LTLocalization.GetText("忠实盟友");
                    heroBuffData.time = 999;
                    heroBuffData.speAddData = (HeroSpeAddData)diplomacyForceDataBase[force.id].finalSpeAdd.Clone();
                    RePlayer.Instance.PlayerData.TeamAddBuff(heroBuffData, true);
                }
            }
        }

        if (force.id == 1) // 兄弟会好感度变化影响革命士气
        {
            // Runs even when the favor change was blocked by the level caps. For example, the −5
            // from GiveUpMission lowers morale by 0.25.
            ChangeResistStrength(exp * 0.05f);
        }
        return isLvUp;
    }



    



    public void ChangeGodExp(int godID, int num)
    {
        // Keeps the piety change and shows it with a sign and a colour chosen by direction.
        worldData.GodSacrificePoint[godID] += num;
        PopInfoManager.Instance.AddInfoTab("教团标志小", LTLocalization.GetText(godData[godID].godName) + " " + LTLocalization.GetText("虔诚度") + (num < 0 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + num.ToString("+0;-0;0"));
    }

    public int GetGodLv(int godID)
    {
        // The cast truncates toward zero. Thus 25 points gives 1 + 2 = 3, and −15 points gives 1 +
        // (int)(−1.5) = 0.
        return 1 + (int)(worldData.GodSacrificePoint[godID] * 0.1f);
    }




    public void GetLegacyPoint(float num, Vector3 itemUIPosition)
    {
        GetLegacyPoint(num);
    }

    public void GetLegacyPoint(float num)
    {
        worldData.LegacyPoint += num;
    }



    /// <summary>
    /// 造成对GO革命士气的改变
    /// </summary>
    /// <param name="changeNum">可以为负，正常为1</param>
    public void ChangeResistStrength(float changeNum)
    {
        // A zero change returns before any popup, sound or threshold check.
        if (changeNum == 0f)
        {
            return;
        }

        GameObject resistStrengthTextObj = NGUITools.AddChild(HudController.Instance.resistStrength, RePrefabController.Instance.simpleTextPrefab);
        resistStrengthTextObj.GetComponent<UILabel>().color = changeNum > 0 ? Color.green : Color.red;
        resistStrengthTextObj.GetComponent<UILabel>().text = (changeNum > 0 ? "+" : string.Empty) + changeNum.ToString("0.##");
        resistStrengthTextObj.GetComponent<UILabel>().fontSize = 32;
        resistStrengthTextObj.transform.position = HudController.Instance.resistStrength.transform.Find("Label").position;
        resistStrengthTextObj.GetComponent<AdjustPos>().stopped = false;
        // Negating upSpeed makes this label drift the opposite way from the prefab's default.
        resistStrengthTextObj.GetComponent<AdjustPos>().upSpeed = -resistStrengthTextObj.GetComponent<AdjustPos>().upSpeed;
        resistStrengthTextObj.GetComponent<DestroyAfterTimeOld>().stopped = false;
        resistStrengthTextObj.GetComponent<TweenAlpha>().ResetToBeginning();
        resistStrengthTextObj.GetComponent<TweenAlpha>().PlayForward();


        // The game is lost only when morale was already 0 and a further drop keeps it at 0. The
        // first fall to 0 does not end the game: 3 − 5 clamps to 0 and continues, then a later −1
        // ends it. Positive changes can never trigger the loss.
        float tmpF = worldData.resistStrength;
        worldData.resistStrength = Mathf.Clamp(worldData.resistStrength + changeNum, 0, 100);

        if (tmpF <= 0 && worldData.resistStrength <= 0)
        {
            GameTotalLose(LTLocalization.GetText("革命士气被击溃"));
        }

        if (changeNum > 0)
        {
            // Volume follows the size of the change, clamped to 0.3–1.
            NGUITools.PlaySound(Resources.Load("Sound/士气上升") as AudioClip, Mathf.Clamp(changeNum, 0.3f, 1) );
        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/士气下降") as AudioClip, Mathf.Clamp(-changeNum, 0.3f, 1));
        }

        // Sets the named tactic's level to at least floor(morale / 15) − 1, raising it but never
        // lowering it. Morale 47 gives 3, so the target level is 2. Below 30 nothing changes.
        int tmpInt = (int)(worldData.resistStrength / 15);
        if (tmpInt >= 2 && RePlayer.Instance.PlayerData.GetTacticLv("人民战争") < tmpInt - 1)
        {
            for (int i = RePlayer.Instance.PlayerData.GetTacticLv("人民战争"); i < tmpInt - 1; i++)
            {
                RePlayer.Instance.PlayerData.AddTacticLv("人民战争");
            }
        }

        
        // Stores the best morale, truncated to an int, in the AchData5 preference.
        if (worldData.resistStrength > ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData5"))
        {
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData5", (int) worldData.resistStrength);
        }

        PopInfoManager.Instance.AddInfoTab("区域难度check", LTLocalization.GetText("革命士气") + " " + (changeNum >= 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + changeNum.ToString("+0.##;-0.##;0"));

        // Low values are tested first, then high values from the top down, so each morale value
        // matches at most one headline. 20 up to just under 40 adds none. A headline is added on
        // every nonzero change, not only when a threshold is crossed.
        if (worldData.resistStrength < 10)
        {
            AddNewspaperEventTimeLine("革命正在瓦解");
        }
        else if (worldData.resistStrength < 20)
        {
            AddNewspaperEventTimeLine("革命军士气低落");
        }
        else if (worldData.resistStrength >= 100)
        {
            AddNewspaperEventTimeLine("革命万岁！");
        }
        else if (worldData.resistStrength >= 80)
        {
            AddNewspaperEventTimeLine("霸主正式承认革命军合法性");
        }
        else if (worldData.resistStrength >= 60)
        {
            AddNewspaperEventTimeLine("游击队活动");
        }
        else if (worldData.resistStrength >= 40)
        {
            AddNewspaperEventTimeLine("革命进行时");
        }
    }





    public void GiveUpMission(ReMissionData missionFailed)
    {
        // An empty text suppresses the popup.
        GiveUpMission(missionFailed, string.Empty);
    }


    public void GiveUpMission(ReMissionData missionFailed, string showText)
    {
        // For diplomacy missions, the force's current mission is cleared and 5 favor is deducted.
        // Through ForceChangeFavorExp, force 1 also costs 0.25 morale. The fail sound plays in
        // every case.
        ReGameController.Instance.worldData.Missions.Remove(missionFailed);
        MissionController.Instance.RefreshMissionTable();
        if (missionFailed.missionSourceType == MissionSourceType.diplomacy)
        {
            worldData.diplomacyForceData[missionFailed.sourceForcceID].nowMission = null;
            ForceChangeFavorExp(worldData.diplomacyForceData[missionFailed.sourceForcceID], -5);
        }
        if (showText != string.Empty)
        {
            PopInfoManager.Instance.AddInfoTab("icon_atpoint", showText);
        }
        NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip, 1);
    }
}
