/*
 * Builds and shows a world map of points joined by roads. CreateRoad links nearby points whose
 * straight line no third point blocks, then adds shortest links until every point joins point 0's
 * network. GeneratePointType reads those roads and gives each point an area type, size, danger and
 * treasure levels, buildings, local buffs and a finish reward, measuring distance against the span
 * from point 0 to point 1. CreateRoadObj and AddRoadObj make one sprite per undirected road,
 * shared by both ends. UpdateMainMap then recomputes sprites, mission tags, visibility and
 * movability from the player's point, and the query methods pick points by distance and danger.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;

public partial class ReGameController : MonoBehaviour {

    #region 方法
    /// <summary>
    /// Fills in every point's data in a fixed order. Base types are seeded first, sizes come from
    /// distance, the start and reference points are fixed, and untyped points get types from their
    /// neighbours. Buildings and buffs come next, and rewards are last because buildings change
    /// treasureLv. Distances are taken as a fraction of the distance from point 0 to point 1.
    /// </summary>
    void GeneratePointType()
    {
        // Each base type is seeded onto one random point from index 2 on that has no type yet
        // (-1). The retry loop needs at least as many such points as there are base types.
        for (int i = 0; i < areaTypeData.Count; i++)
        {
            if (areaTypeData[i].isBaseType)
            {
                int index = UnityEngine.Random.Range(2, worldData.localPoints.Count);
                while (worldData.localPoints[index].areaType != -1)
                {
                    index = UnityEngine.Random.Range(2, worldData.localPoints.Count);
                }
                worldData.localPoints[index].areaType = i;
            }
        }
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            // Example: a point 150 away from point 0, with point 1 at 300, gives distancePer 0.5;
            // point 0 gives 0 and point 1 gives 1.
            float distancePer = this.PointDistance(worldData.localPoints[i], worldData.localPoints[0]) / this.PointDistance(worldData.localPoints[1], worldData.localPoints[0]);
            List<int> sizeIDPoss = new List<int>();
            for(int j = 0; j < localSizeData.Count; j ++)
            {
                if(distancePer>=localSizeData[j].minDistancePer && distancePer <= localSizeData[j].maxDistancePer)
                {
                    // Adds each matching size ID once per unit of weight. If size 0 (weight 3) and
                    // size 2 (weight 1) both match, the list is {0,0,0,2}, so size 0 wins three
                    // times in four. At least one range must contain distancePer, or the pick
                    // indexes an empty list.
                    for(int k = 0; k<localSizeData[j].weight; k ++)
                    {
                        sizeIDPoss.Add(j);
                    }
                }
            }
            worldData.localPoints[i].mapSizeID = sizeIDPoss[UnityEngine.Random.Range(0, sizeIDPoss.Count)];
        }

        // The point 0 to point 1 distance is the map's reference scale and the value
        // GetMaxPointDistance returns.
        float maxDistance = this.PointDistance(worldData.localPoints[0], worldData.localPoints[1]);
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            // Point 0 is the start: danger and treasure 0, all shown, area type 0 and size 0,
            // overriding the size picked above.
            if (i == 0)
            {
                worldData.localPoints[i].dangerLv = 0;
                worldData.localPoints[i].dangerLvSeen = true;
                worldData.localPoints[i].treasureLv = 0;
                worldData.localPoints[i].treasureLvSeen = true;
                worldData.localPoints[i].speLocalBuffSeen = true;

                worldData.localPoints[i].areaType = 0;
                worldData.localPoints[i].mapSizeID = 0;
            }
            else if(i == 1)
            {
                // Point 1 is the far reference point: levels fixed at 10, already seen, area type
                // 3 and size 1.
                worldData.localPoints[i].dangerLv = 10;
                worldData.localPoints[i].dangerLvSeen = true;
                worldData.localPoints[i].treasureLv = 10;
                worldData.localPoints[i].treasureLvSeen = true;
                worldData.localPoints[i].speLocalBuffSeen = true;
                worldData.localPoints[i].seen = true;

                worldData.localPoints[i].areaType = 3;
                worldData.localPoints[i].mapSizeID = 1;
            }
            else
            {
                // Danger scales with distance on a 0–10 range. A point at half the reference
                // distance gives 5, then a random 3.5–6.5 that rounds to 4–6 and is clamped to
                // 0–10.
                float distanceDanger = 10 * (this.PointDistance(worldData.localPoints[0], worldData.localPoints[i]) / maxDistance);
                worldData.localPoints[i].dangerLv = Mathf.Clamp(Mathf.RoundToInt(UnityEngine.Random.Range(distanceDanger * 0.7f, distanceDanger * 1.1f + 1f)), 0, 10);
                worldData.localPoints[i].treasureLv = Mathf.Clamp(Mathf.RoundToInt(UnityEngine.Random.Range(distanceDanger * 0.7f, distanceDanger * 1.1f + 1f)), 0, 10);
                // Keeps treasure within two of danger: danger 3 with a rolled treasure of 8
                // becomes 5.
                worldData.localPoints[i].treasureLv = Mathf.Clamp(worldData.localPoints[i].treasureLv, worldData.localPoints[i].dangerLv - 2, worldData.localPoints[i].dangerLv + 2);
            }

            // Points are typed in index order, so types given to lower indices already feed into
            // their neighbours' choices here.
            if(worldData.localPoints[i].areaType == -1)
            {
                List<int> canUseTypes = new List<int>();
                for (int j = 0; j < worldData.localPoints[i].roads.Count; j++)
                {
                    // A neighbour with a type adds it twice. A neighbour without one adds every
                    // base type once. Example: neighbours of type 4 and untyped, with base types 0
                    // and 1, give {4,4,0,1}, so type 4 has a one-in-two chance.
                    if (worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].areaType != -1)
                    {
                        canUseTypes.Add(worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].areaType);
                        canUseTypes.Add(worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].areaType);
                        //经过用来判断区域的点类型x2
                    }
                    else
                    {
                        for (int k = 0; k < areaTypeData.Count; k++)
                        {
                            if (areaTypeData[k].isBaseType)
                            {
                                canUseTypes.Add(k);
                                //周围点类型都没有的情况下用基础类型填充
                            }
                        }
                    }
                }
                // Removes every type listed as opposite by a typed neighbour, so such types never
                // sit next to each other.
                for (int j = 0; j < worldData.localPoints[i].roads.Count; j++)
                {
                    if (worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].areaType != -1 && areaTypeData[worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].areaType].oppositeType.Count>0)
                    {
                        for(int k = 0; k < areaTypeData[worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].areaType].oppositeType.Count; k++)
                        {
                            int oppositeTypeID = 0;
                            // Opposite types are listed by name and matched to an index by
                            // typeName. An unmatched name leaves oppositeTypeID at
                            // areaTypeData.Count, which is never in the list, so nothing is
                            // removed.
                            for(; oppositeTypeID < areaTypeData.Count; oppositeTypeID++)
                            {
                                if(areaTypeData[worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].areaType].oppositeType[k] == areaTypeData[oppositeTypeID].typeName)
                                {
                                    break;
                                }
                            }
                            // The pool can hold duplicates, so every copy is removed.
                            while (canUseTypes.Contains(oppositeTypeID))
                            {
                                canUseTypes.Remove(oppositeTypeID);
                            }
                            //任何不该出现在地图中的点类型移除
                        }
                    }
                }
                // If every candidate was removed, or the point has no roads, the pool falls back
                // to all base types.
                if(canUseTypes.Count <= 0)
                {
                    for (int k = 0; k < areaTypeData.Count; k++)
                    {
                        if (areaTypeData[k].isBaseType)
                        {
                            canUseTypes.Add(k);
                            //周围点类型都没有的情况下用基础类型填充
                        }
                    }
                }
                worldData.localPoints[i].areaType = canUseTypes[UnityEngine.Random.Range(0, canUseTypes.Count)];
            }
        }

        // Buildings are only placed outside the check version.
        if (ReGameDataController.Instance.Version != Version.CheckVersion)
        {
            List<int> buildNums = new List<int>();
            for (int i = 0; i < ReGameDataController.Instance.buildTypeData.Count; i++)
            {
                // The upper bound is +1 because integer Random.Range excludes its maximum, so the
                // count can reach maxNum.
                buildNums.Add(UnityEngine.Random.Range(ReGameDataController.Instance.buildTypeData[i].minNum, ReGameDataController.Instance.buildTypeData[i].maxNum + 1));
            }
            int nowBuildAllSum = 0;
            for (int k = 0; k < buildNums.Count; k++)
            {
                while (buildNums[k] > 0)
                {
                    List<int> designBuildPoints = new List<int>();
                    int closerPoint = -1;
                    var lastPointDistance = 0f;
                    // Candidates run from index 2 and must have no building yet and a mapSizeID of
                    // at least minMapSize. The fraction distance/maxDistance is checked against
                    // distanceLimit below.
                    for (int i = 2; i < worldData.localPoints.Count; i++)
                    {
                        lastPointDistance = PointDistance(worldData.localPoints[i], worldData.localPoints[0]) / maxDistance;
                        if (worldData.localPoints[i].buildingType == -1 && worldData.localPoints[i].mapSizeID >= ReGameDataController.Instance.buildTypeData[k].minMapSize)
                        {
                            // A distanceLimit of 0 accepts any distance. A positive limit needs at
                            // least that fraction, and a negative limit needs at most its absolute
                            // value: -0.3 keeps points within 0.3 of the reference distance.
                            if (ReGameDataController.Instance.buildTypeData[k].distanceLimit == 0 || (ReGameDataController.Instance.buildTypeData[k].distanceLimit > 0 ? lastPointDistance >= ReGameDataController.Instance.buildTypeData[k].distanceLimit : lastPointDistance <= -ReGameDataController.Instance.buildTypeData[k].distanceLimit))
                            {
                                designBuildPoints.Add(i);
                            }
                            // The fallback tracks the farthest eligible point when the limit is
                            // positive and the nearest one otherwise, so a building that fits
                            // nowhere goes to the point closest to meeting its limit.
                            if (closerPoint == -1 || (ReGameDataController.Instance.buildTypeData[k].distanceLimit > 0 ? PointDistance(worldData.localPoints[i], worldData.localPoints[0]) > PointDistance(worldData.localPoints[closerPoint], worldData.localPoints[0]) : PointDistance(worldData.localPoints[i], worldData.localPoints[0]) < PointDistance(worldData.localPoints[closerPoint], worldData.localPoints[0])))
                            {
                                closerPoint = i;
                            }
                        }
                    }
                    int buildID = -1;
                    if (designBuildPoints.Count > 0)
                    {
                        buildID = designBuildPoints[UnityEngine.Random.Range(0, designBuildPoints.Count)];
                    }
                    else
                    {
                        // If no point passes the size and free-slot checks, closerPoint stays -1
                        // and the index below fails, so eligible points must outnumber the
                        // buildings.
                        buildID = closerPoint;
                    }
                    worldData.localPoints[buildID].buildingType = k;
                    // A building with forced area types replaces the point's type with a random
                    // allowed one, unless it already has one.
                    if (ReGameDataController.Instance.buildTypeData[k].forceAreaType.Count > 0)
                    {
                        if (!ReGameDataController.Instance.buildTypeData[k].forceAreaType.Contains(worldData.localPoints[buildID].areaType))
                        {
                            worldData.localPoints[buildID].areaType = ReGameDataController.Instance.buildTypeData[k].forceAreaType[UnityEngine.Random.Range(0, ReGameDataController.Instance.buildTypeData[k].forceAreaType.Count)];
                        }
                    }
                    // These changes are added after the 0–10 clamp, so a building can push levels
                    // outside that range.
                    worldData.localPoints[buildID].dangerLv += ReGameDataController.Instance.buildTypeData[k].dangerChange;
                    worldData.localPoints[buildID].treasureLv += ReGameDataController.Instance.buildTypeData[k].treasureChange;
                    buildNums[k]--;
                    nowBuildAllSum++;
                }
            }
        }

        if (ReGameDataController.Instance.Version != Version.CheckVersion)
        {
            // Buff candidates are points from index 2 on that are at least 10% of the reference
            // distance from point 0.
            List<int> validType = new List<int>();
            for (int i = 2; i < worldData.localPoints.Count; i++)
            {
                if (PointDistance(worldData.localPoints[i], worldData.localPoints[0]) / GetMaxPointDistance() >= 0.1f)
                {
                    validType.Add(i);
                }
            }
            for (int i = 0; i < ReGameDataController.Instance.reLocalBuffData.Count; i++)
            {
                // The count is drawn inclusive of both ends of buffNumRange.
                int buffNum = UnityEngine.Random.Range(ReGameDataController.Instance.reLocalBuffData[i].buffNumRange[0], ReGameDataController.Instance.reLocalBuffData[i].buffNumRange[1] + 1);
                for (int j = 0; j < buffNum; j++)
                {
                    // Each pick is removed from the pool, so no point gets two buffs. The pool
                    // must hold at least the total number of buffs drawn.
                    int index = validType[UnityEngine.Random.Range(0, validType.Count)];
                    worldData.localPoints[index].speLocalBuffID = i;
                    // Combines the point's modifier with the buff's modifier using the *= operator
                    // of their type.
                    worldData.localPoints[index].localPointSpeAdd *= ReGameDataController.Instance.reLocalBuffData[i].localPointSpeAdd;
                    validType.Remove(index);
                }
            }
        }
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            // Picks one reward type allowed by the point's area type. The value is the base reward
            // for treasureLv × (1 + 0.5 × mapSizeID) × finishSearchRewardRate, so size 2 doubles
            // the base.
            var rewardReg = areaTypeData[worldData.localPoints[i].areaType].rewardTypeLimit[UnityEngine.Random.Range(0, areaTypeData[worldData.localPoints[i].areaType].rewardTypeLimit.Count)];
            worldData.localPoints[i].finishReward = GetRandomResource(rewardReg, LocalEventController.Instance.GetBaseRewardValue(worldData.localPoints[i].treasureLv, false) * (1f + worldData.localPoints[i].mapSizeID * 0.5f) * worldData.localPoints[i].localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.finishSearchRewardRate]);
        }
    }
    /// <summary>
    /// Returns the smallest distance from tryPoint to any map point, starting from 99999. An empty
    /// map gives 99999, and a point already in the list gives 0.
    /// </summary>
    float ClosestDistance(LocalPoint tryPoint)
    {
        float closestDistance = 99999f;
        foreach (LocalPoint point in worldData.localPoints)
        {
            closestDistance = Mathf.Min(closestDistance, this.PointDistance(point, tryPoint));
        }
        return closestDistance;
    }
    /// <summary>
    /// Adds an undirected road as two mirrored entries, one on each end, with the same type. Type 0
    /// is used unless a 31% roll picks a random type whose minDistance both ends meet as a fraction
    /// of the reference distance. The roll then needs at least one such type. No duplicate check is
    /// made.
    /// </summary>
    void AddRoad(int i, int j)
    {
        int roadID = 0;
        if (UnityEngine.Random.value <= 0.31f)
        {
            List<int> validType = new List<int>();
            float lastPointDistanceI = PointDistance(worldData.localPoints[0], worldData.localPoints[i]) / GetMaxPointDistance();
            float lastPointDistanceJ = PointDistance(worldData.localPoints[0], worldData.localPoints[j]) / GetMaxPointDistance();
            for (int k = 0; k < RoadTypeData.Count; k++)
            {
                if (lastPointDistanceI >= RoadTypeData[k].minDistance && lastPointDistanceJ >= RoadTypeData[k].minDistance)
                {
                    validType.Add(k);
                }
            }
            roadID = validType[UnityEngine.Random.Range(0, validType.Count)];
        }
        PointRoad roadTo = new PointRoad();
        roadTo.nextPointID = j;
        roadTo.roadType = roadID;
        worldData.localPoints[i].roads.Add(roadTo);
        PointRoad roadFrom = new PointRoad();
        roadFrom.nextPointID = i;
        roadFrom.roadType = roadID;
        worldData.localPoints[j].roads.Add(roadFrom);
    }
    /// <summary>
    /// Makes a road sprite anchored at point i, as wide as the road is long and rotated toward
    /// point j.
    /// </summary>
    GameObject AddRoadObj(int i, int j)
    {
        var roadObj = NGUITools.AddChild(this.mainMapPanel.transform.Find("MainMap").gameObject, this.roadPrefab);
        roadObj.transform.localPosition = new Vector3(worldData.localPoints[i].x, worldData.localPoints[i].y, 0);
        roadObj.GetComponent<UISprite>().width = (int)PointDistance(worldData.localPoints[i], worldData.localPoints[j]);
        // asin of |dy|/length gives 0–90 degrees, and the branches below pick the quadrant.
        // Example: i at (0,0) and j at (-3,4) give length 5 and asin(0.8) ≈ 53.13, then 180 −
        // 53.13 = 126.87.
        float absAngle = Mathf.Asin(Mathf.Abs(worldData.localPoints[j].y - worldData.localPoints[i].y) / this.PointDistance(worldData.localPoints[i], worldData.localPoints[j])) * 180 / Mathf.PI;
        float angle = 0f;
        if (worldData.localPoints[j].x >= worldData.localPoints[i].x)
        {
            if (worldData.localPoints[j].y >= worldData.localPoints[i].y)
            {
                angle = absAngle;
            }
            else
            {
                angle = -absAngle;
            }
        }
        else
        {
            if (worldData.localPoints[j].y >= worldData.localPoints[i].y)
            {
                angle = 180 - absAngle;
            }
            else
            {
                angle = -180 + absAngle;
            }
        }
        roadObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
        // With fog of war on, roads start hidden; UpdateMainMap later shows the roads of visited
        // points.
        roadObj.SetActive(this.noWarFog != false);
        return roadObj;
    }
    /// <summary>
    /// Needs localPointsFull indexed in step with worldData.localPoints. Each roadsObj slot lines
    /// up with the road entry of the same index.
    /// </summary>
    void CreateRoadObj()
    {
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            // Fills the list with nulls so both ends of a road can be assigned by index.
            localPointsFull[i].roadsObj = new List<GameObject>();
            while (localPointsFull[i].roadsObj.Count < localPointsFull[i].localPoint.roads.Count)
            {
                localPointsFull[i].roadsObj.Add(null);
            }
        }
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            for (int j = 0; j < worldData.localPoints[i].roads.Count; j++)
            {
                // Only the lower-index end creates the sprite. The loop below stores the same
                // object in the mirrored entry of the higher end, so each road has exactly one
                // GameObject.
                if (worldData.localPoints[i].roads[j].nextPointID > i && localPointsFull[i].roadsObj[j] == null)
                {
                    localPointsFull[i].roadsObj[j] = AddRoadObj(i, worldData.localPoints[i].roads[j].nextPointID);
                    for (int k = 0; k < worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].roads.Count; k++)
                    {
                        if (worldData.localPoints[worldData.localPoints[i].roads[j].nextPointID].roads[k].nextPointID == i)
                        {
                            localPointsFull[worldData.localPoints[i].roads[j].nextPointID].roadsObj[k] = localPointsFull[i].roadsObj[j];
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds roads in two phases. Direct links come first, then connecting links until all points
    /// are reachable from point 0.
    /// </summary>
    void CreateRoad()
    {
        //曲线道路：任意两点之间的连线如果经过了其他点，则不能连接
        for (int i = 0; i < worldData.localPoints.Count - 1; i++)
        {
            for (int j = i + 1; j < worldData.localPoints.Count; j++)
            {
                // Only pairs no farther apart than maxRoadLength are considered in the first
                // phase.
                if (i != j && PointDistance(worldData.localPoints[j], worldData.localPoints[i]) <= worldData.maxRoadLength)
                {
                    bool pointIsBetween = false;
                    for (int k = 0; k < worldData.localPoints.Count; k++)
                    {
                        if (k != i && k != j)
                        {
                            // For each other point k, it measures the angle at k between the
                            // vectors to i and to j. Over 110 degrees means k lies roughly between
                            // them, and a midpoint gives 180, so the link is blocked.
                            float xx = worldData.localPoints[i].x - worldData.localPoints[k].x;
                            float yy = worldData.localPoints[i].y - worldData.localPoints[k].y;
                            float zz = worldData.localPoints[j].x - worldData.localPoints[k].x;
                            float bb = worldData.localPoints[j].y - worldData.localPoints[k].y;
                            float jiaodu = (xx * zz + yy * bb) / (Mathf.Sqrt(xx * xx + yy * yy) * Mathf.Sqrt(zz * zz + bb * bb));
                            float angle = Mathf.Acos(jiaodu) * 180 / Mathf.PI;
                            if (angle > 110)
                            {
                                pointIsBetween = true;
                                break;
                            }
                        }
                    }
                    if (!pointIsBetween)
                    {
                        AddRoad(i, j);
                    }
                }
            }
        }
        // Second phase, like Prim's algorithm: every point starts unconnected, then point 0's
        // whole network is moved to connected.
        List<int> leftPoint = new List<int>();
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            leftPoint.Add(i);
        }
        List<int> connectedPoint = new List<int>();
        AddConnectedPoints(0, leftPoint, connectedPoint);
        // Each round links the closest unconnected–connected pair, ignoring maxRoadLength, then
        // pulls in the newly joined point's whole cluster. The loop ends when no point is left.
        while (leftPoint.Count > 0)
        {
            int steadyLeft = leftPoint[0];
            int steadyConnected = connectedPoint[0];
            float minDistance = 999999;
            for (int i = 0; i < leftPoint.Count; i++)
            {
                for (int j = 0; j < connectedPoint.Count; j++)
                {
                    var dis = PointDistance(worldData.localPoints[leftPoint[i]], worldData.localPoints[connectedPoint[j]]);
                    if (dis < minDistance)
                    {
                        steadyLeft = leftPoint[i];
                        steadyConnected = connectedPoint[j];
                        minDistance = dis;
                    }
                }
            }
            AddRoad(steadyLeft, steadyConnected);

            AddConnectedPoints(steadyLeft, leftPoint, connectedPoint);
        }
    }
    /// <summary>
    /// A recursive depth-first walk over roads that moves each reached point from leftPoints to
    /// connectedPoints. The Contains check stops at points already visited, so cycles end.
    /// </summary>
    void AddConnectedPoints(int newID, List<int> leftPoints, List<int> connectedPoints)
    {
        if (!connectedPoints.Contains(newID))
        {
            connectedPoints.Add(newID);
            leftPoints.Remove(newID);
            for (int i = 0; i < worldData.localPoints[newID].roads.Count; i++)
            {
                AddConnectedPoints(worldData.localPoints[newID].roads[i].nextPointID, leftPoints, connectedPoints);
            }
        }
    }
    /// <summary> 获取两个节点之间的距离 </summary>
    public float PointDistance(LocalPoint pointA, LocalPoint pointB)
    {
        // Plain Euclidean distance in map coordinates.
        return Mathf.Sqrt(((pointB.x - pointA.x) * (pointB.x - pointA.x)) + ((pointB.y - pointA.y) * (pointB.y - pointA.y)));
    }
    /// <summary> 获取与原点列表最近的节点 </summary>
    public LocalPoint GetNearestPoint(List<LocalPoint> originList)
    {
        // Returns the point in originList nearest the player's point. On equal distance (<=) the
        // later entry wins. An empty list, or points all beyond 99999, give null.
        float min = 99999;
        LocalPoint lastPoint = null;
        for (int i = 0; i < originList.Count; i++)
        {
            if (PointDistance(worldData.playerPoint, originList[i]) <= min)
            {
                lastPoint = originList[i];
                min = PointDistance(worldData.playerPoint, originList[i]);
            }
        }
        return lastPoint;
    }
    /// <summary> 返回玩家指定距离范围内的所有节点 </summary>
    public List<LocalPoint> GetAllPointsWithPlayerDistanceLimit(float minDistance, float maxDistance)
    {
        // Both distance bounds are inclusive.
        List<LocalPoint> list = new List<LocalPoint>();
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            if (PointDistance(worldData.playerPoint, worldData.localPoints[i]) <= maxDistance && PointDistance(worldData.playerPoint, worldData.localPoints[i]) >= minDistance)
            {
                list.Add(worldData.localPoints[i]);
            }
        }
        return list;
    }

    public bool HaveUnpassedPoint()
    {
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            if (!worldData.localPoints[i].passed)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same as the three-argument form with unPassed false, so passed points can be chosen.
    /// </summary>
    public LocalPoint GetRandomPointWithLimit(int minDanger, float maxDistance)
    {
        return GetRandomPointWithLimit(minDanger, maxDistance, false);
    }
    public LocalPoint GetRandomPointWithLimit(int minDanger, float maxDistance, bool unPassed)
    {
        // Danger here means dangerLv − governmentDanger, and distance is measured from the
        // player's point, which is itself excluded. Each failed round widens the radius by 50, so
        // the last round reaches maxDistance + 2450 before giving null.
        for (int k = 0; k < 50; k++)//尝试50次找不到符合条件的地点就退出
        {
            List<LocalPoint> points = new List<LocalPoint>();
            for (int i = 0; i < worldData.localPoints.Count; i++)
            {
                if (worldData.localPoints[i] != worldData.playerPoint && worldData.localPoints[i].dangerLv - worldData.localPoints[i].governmentDanger >= minDanger && PointDistance(worldData.playerPoint, worldData.localPoints[i]) <= maxDistance)
                {
                    // With unPassed set, only points not yet passed qualify.
                    if (!unPassed || !worldData.localPoints[i].passed)
                    {
                        points.Add(worldData.localPoints[i]);
                    }
                }
            }
            if (points.Count > 0)
            {
                return points[UnityEngine.Random.Range(0, points.Count)];
            }
            else
            {
                maxDistance += 50;
            }
        }
        return null;
    }
    /// <summary>
    /// Unlike the overload above, the distance band is measured from point 0, not the player, and
    /// locked points are excluded.
    /// </summary>
    public LocalPoint GetRandomPointWithLimit(int minDanger, int maxDanger, float minDistance, float maxDistance)
    {
        for (int k = 0; k < 50; k++)
        {
            List<LocalPoint> points = new List<LocalPoint>();
            for (int i = 0; i < worldData.localPoints.Count; i++)
            {
                if (worldData.localPoints[i] != worldData.playerPoint && worldData.localPoints[i].dangerLv - worldData.localPoints[i].governmentDanger >= minDanger && worldData.localPoints[i].dangerLv - worldData.localPoints[i].governmentDanger <= maxDanger && !worldData.localPoints[i].locked && PointDistance(worldData.localPoints[i], worldData.localPoints[0]) >= minDistance && PointDistance(worldData.localPoints[i], worldData.localPoints[0]) <= maxDistance)
                {
                    points.Add(worldData.localPoints[i]);
                }
            }
            if (points.Count > 0)
            {
                // Among matches it prefers points near the player. It starts within 0.45 of the
                // reference distance and widens by 0.05 for 15 steps, up to 1.15, before taking
                // any match.
                float maxDis = GetMaxPointDistance();
                float nearStart = 0.45f * maxDis;
                for (int i = 0; i < 15; i++)
                {
                    List<LocalPoint> nearPoints = new List<LocalPoint>();
                    for (int j = 0; j < points.Count; j++)
                    {
                        if (PointDistance(points[j], worldData.playerPoint) <= nearStart)
                        {
                            nearPoints.Add(points[j]);
                        }
                    }
                    if (nearPoints.Count > 0)
                    {
                        return nearPoints[UnityEngine.Random.Range(0, nearPoints.Count)];
                    }
                    nearStart += 0.05f * maxDis;
                }
                return points[UnityEngine.Random.Range(0, points.Count)];
            }
            else
            {
                // Each failed round widens the band by 25 on both sides, so after 50 rounds the
                // band has grown by 1250 each way.
                maxDistance += 25;
                minDistance -= 25;
            }
        }
        // Only retries when some unlocked point other than the player's exists; otherwise no point
        // can ever qualify.
        bool anyOpenPoint = false;
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            if (worldData.localPoints[i] != worldData.playerPoint && !worldData.localPoints[i].locked)
            {
                anyOpenPoint = true;
                break;
            }
        }
        if (!anyOpenPoint)
        {
            return null;
        }
        // Each recursion widens the danger range by one on each side and keeps the already widened
        // distance band.
        return GetRandomPointWithLimit(minDanger - 1, maxDanger + 1, minDistance, maxDistance);
    }
    public float GetMaxPointDistance()
    {
        return this.PointDistance(worldData.localPoints[0], worldData.localPoints[1]);
    }
    /// <summary>
    /// Recomputes the whole map view from worldData, in this order: road sprites, mission tags, the
    /// player's surroundings, then per-point flags and icons.
    /// </summary>
    public void UpdateMainMap()
    {
        //道路静态图片
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            for (int j = 0; j < localPointsFull[i].roadsObj.Count; j++)
            {
                // Every road first gets its impassable sprite and type height. Later steps switch
                // roads of passed points to the passable sprite.
                localPointsFull[i].roadsObj[j].GetComponent<UISprite>().spriteName = RoadTypeData[localPointsFull[i].localPoint.roads[j].roadType].roadTypeName + "_不可行";
                localPointsFull[i].roadsObj[j].GetComponent<UISprite>().height = RoadTypeData[localPointsFull[i].localPoint.roads[j].roadType].spriteHeight;
            }
        }

        //消除过时的任务提示标签
        for (int i = 0; i < localPointsFull.Count; i++)
        {
            // Clears last call's mission tags so missions that ended leave no label behind.
            if (localPointsFull[i].icon.transform.Find("HaveMission").gameObject.activeInHierarchy)
            {
                localPointsFull[i].icon.transform.Find("HaveMission").gameObject.SetActive(false);
                localPointsFull[i].icon.transform.Find("HaveMission").GetComponent<SimpleDetailText>().text = string.Empty;
            }

        }
        //添加本次任务标签
        for (int i = 0; i < worldData.Missions.Count; i++)
        {
            if (worldData.Missions[i].targetPoint != null)
            {
                if (worldData.localPoints.Contains(worldData.Missions[i].targetPoint))
                {
                    // Icons are found by the target's index in localPoints, which matches
                    // localPointsFull.
                    GameObject iconObj = localPointsFull[worldData.localPoints.IndexOf(worldData.Missions[i].targetPoint)].icon;
                    iconObj.transform.Find("HaveMission").gameObject.SetActive(true);
                    iconObj.transform.Find("HaveMission").GetComponent<UISprite>().color = GlobalData.MissionColor[(int)worldData.Missions[i].missionSourceType];

                    var missionNameTag = iconObj.transform.Find("HaveMission").GetComponent<SimpleDetailText>();
                    // Several missions on one point are joined, one title per line. The tag colour
                    // comes from the last mission's source type.
                    missionNameTag.text = missionNameTag.text + (iconObj.transform.Find("HaveMission").GetComponent<SimpleDetailText>().text == string.Empty ? string.Empty : "\n") + worldData.Missions[i].GetTitle();
                }
            }
        }

        // Standing on a point marks it seen, visited and scanned, and marks all of its neighbours
        // seen. Each neighbour gets ScanPoint only once, guarded by autoScaned.
        if (worldData.playerPoint != null)
        {
            worldData.playerPoint.seen = true;
            worldData.playerPoint.been = true;
            worldData.playerPoint.autoScaned = true;
            for (int i = 0; i < localPointsFull[worldData.playerPoint.pointId].localPoint.roads.Count; i++)
            {
                if (!worldData.localPoints[localPointsFull[worldData.playerPoint.pointId].localPoint.roads[i].nextPointID].autoScaned)
                {
                    ScanPoint(worldData.localPoints[localPointsFull[worldData.playerPoint.pointId].localPoint.roads[i].nextPointID]);
                    worldData.localPoints[localPointsFull[worldData.playerPoint.pointId].localPoint.roads[i].nextPointID].autoScaned = true;
                }
                worldData.localPoints[localPointsFull[worldData.playerPoint.pointId].localPoint.roads[i].nextPointID].seen = true;
            }
        }
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            // A visited point shows all its hidden details from then on.
            if (worldData.localPoints[i].been)
            {
                worldData.localPoints[i].dangerLvSeen = true;
                worldData.localPoints[i].treasureLvSeen = true;
                worldData.localPoints[i].buildingTypeSeen = true;
                worldData.localPoints[i].speLocalBuffSeen = true;
            }

            bool moveAble = false;
            // The current target is always movable. Otherwise a neighbour of the player counts
            // only if the player's point or that neighbour is passed. freeMove makes every point
            // but the player's own movable.
            if (localPointsFull[i] == targetPoint)
            {
                moveAble = true;
            }
            else
            {
                for (int j = 0; worldData.playerPoint != null && j < localPointsFull[worldData.playerPoint.pointId].localPoint.roads.Count; j++)
                {
                    if (i == localPointsFull[worldData.playerPoint.pointId].localPoint.roads[j].nextPointID)
                    {
                        if (worldData.playerPoint.passed || worldData.localPoints[localPointsFull[worldData.playerPoint.pointId].localPoint.roads[j].nextPointID].passed)
                        {
                            moveAble = true;
                            break;
                        }
                    }
                }
                if (freeMove && worldData.playerPoint != localPointsFull[i].localPoint)
                {
                    moveAble = true;
                }
            }
            // A locked point is never movable, whatever the checks above found.
            if (moveAble && !worldData.localPoints[i].locked)
            {
                localPointsFull[i].localPoint.moveAble = true;

                // The hand hint shows on movable points other than the target, only while standing
                // on point 0 with scenePassed equal to 1. Outside the special show version it also
                // needs testVersion off.
                if (worldData.playerPointID == 0 && RePlayer.Instance.PlayerData.scenePassed == 1 && localPointsFull[i] != targetPoint && (!worldData.testVersion || ReGameDataController.Instance.Version == Version.SpeShowVersion))
                {
                    if (!localPointsFull[i].icon.transform.Find("LittleHand").gameObject.activeInHierarchy)
                    {
                        localPointsFull[i].icon.transform.Find("LittleHand").gameObject.SetActive(true);
                    }
                }
                else if (localPointsFull[i].icon.transform.Find("LittleHand").gameObject.activeInHierarchy)
                {
                    localPointsFull[i].icon.transform.Find("LittleHand").gameObject.SetActive(false);
                }
            }
            else
            {
                localPointsFull[i].localPoint.moveAble = false;
                if (localPointsFull[i].icon.transform.Find("LittleHand").gameObject.activeInHierarchy)
                {
                    localPointsFull[i].icon.transform.Find("LittleHand").gameObject.SetActive(false);
                }
            }

            if (worldData.localPoints[i].seen)
            {
                localPointsFull[i].icon.SetActive(true);
            }
            else
            {
                localPointsFull[i].icon.SetActive(false);
            }
            // Roads of visited points are shown, which reveals roads hidden by fog of war.
            if (worldData.localPoints[i].been)
            {
                for (int j = 0; j < localPointsFull[i].roadsObj.Count; j++)
                {
                    localPointsFull[i].roadsObj[j].SetActive(true);
                }
            }

            // The icon sprite name joins the area type name and the size ID. MakePixelPerfect
            // resets it to native size before the height scaling below.
            localPointsFull[i].icon.GetComponent<UISprite>().spriteName = areaTypeData[localPointsFull[i].localPoint.areaType].typeName + localPointsFull[i].localPoint.mapSizeID;
            localPointsFull[i].icon.GetComponent<UISprite>().MakePixelPerfect();
            localPointsFull[i].icon.transform.Find("DecorationBack").GetComponent<UISprite>().spriteName = localPointsFull[i].icon.GetComponent<UISprite>().spriteName + "水印";
            localPointsFull[i].icon.transform.Find("DecorationBack").GetComponent<UISprite>().MakePixelPerfect();
            localPointsFull[i].icon.transform.Find("DecorationBack").localScale *= (0.4f * (1f - 0.05f * localPointsFull[i].localPoint.mapSizeID));

            // Icons scale with size: size 2 gives 0.45, so the target marker becomes 150 × 0.45 =
            // 67.5, rounded to 68.
            float sizePer = 0.3f + 0.075f * localPointsFull[i].localPoint.mapSizeID;
            localPointsFull[i].icon.GetComponent<UISprite>().height = Mathf.RoundToInt(localPointsFull[i].icon.GetComponent<UISprite>().height * sizePer);
            localPointsFull[i].icon.transform.Find("Target").GetComponent<UISprite>().height = Mathf.RoundToInt(150 * sizePer);
            ManageLocalPointIcon(localPointsFull[i].localPoint, localPointsFull[i].icon, true);
            ManageLocalPointIcon(worldData.playerPoint, this.nowLocalPoint, false);

            // An unconquered building point skips the passable-road step. Road objects are shared,
            // so its roads still turn passable when a passed neighbour reaches that step.
            if (worldData.localPoints[i].buildingType != -1 && worldData.localPoints[i].conquerLv == 0)
            {
                continue;
            }

            if (worldData.localPoints[i].passed)
            {
                for (int j = 0; j < localPointsFull[i].roadsObj.Count; j++)
                {
                    localPointsFull[i].roadsObj[j].GetComponent<UISprite>().spriteName = RoadTypeData[localPointsFull[i].localPoint.roads[j].roadType].roadTypeName + "_可行";
                }
            }
            else
            {
            }
        }
        // Refreshes army icons using only each army's current point.
        ManageGovArmyIconCanSee(true);
    }
    /// <summary> 刷新各势力队伍显示，onlyNowPoint==true仅按照现在目标点显示 </summary>
    public void ManageGovArmyIconCanSee(bool onlyNowPoint)
    {
        // GovArmyIcon is indexed in step with govArmyData. An icon shows when its army's current
        // point is seen, or, with onlyNowPoint false, when its target point is seen.
        for (int i = 0; i < worldData.govArmyData.Count; i++)
        {
            this.GovArmyIcon[i].SetActive(onlyNowPoint ? (worldData.govArmyData[i].nowPoint.seen) : (worldData.govArmyData[i].nowPoint.seen || worldData.govArmyData[i].targetPoint.seen));
        }
    }
    #endregion
}
