/*
 * Spawns event objects beside its own object when it starts. Each MultiEvent entry picks a count
 * between minNum and maxNum. For each spawn it then chooses a prefab at random, adds it as a child
 * of this object's parent and places it within posRange using one of three layouts. City entries
 * share a record of created buildings on AreaGameController, so one building name is not reused
 * across generators.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MultiEvent
{
    public List<GameObject> eventPrefab;

    //次数
    public int minNum;
    public int maxNum;
    //生成位置
    public GeneratePosType generatePosType;
    /// <summary>
    /// Index 0 holds the lower x and y bounds and index 1 holds the upper ones.
    /// </summary>
    public Vector2[] posRange = new Vector2[2];

    public bool inPickup;
    //生成事件不重复
    public bool noSameEvent;
    //位置与父物体的位置相关
    public bool relativePos;

    public bool cityGenerater;
}

public class MultiEventGenerator : MonoBehaviour
{
    public List<MultiEvent> multiEvent;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < multiEvent.Count; i++)
        {
            // The integer Random.Range excludes its upper bound, hence maxNum + 1 so that maxNum
            // itself can be drawn.
            int maxGenerate = UnityEngine.Random.Range(multiEvent[i].minNum, multiEvent[i].maxNum + 1);
            float posRangeLength = multiEvent[i].posRange[1].x - multiEvent[i].posRange[0].x;
            float balancePerLength = posRangeLength / maxGenerate;
            // Spacing for the noOverLay layout; the Max keeps a single spawn from dividing by
            // zero.
            float noOverlayLength = posRangeLength / Mathf.Max(1, maxGenerate - 1);
            for (int j = 0; j < maxGenerate; j++)
            {
                //尝试排除重复建筑
                if (multiEvent[i].cityGenerater)
                {
                    // Walks backwards so removals do not shift prefabs that have not been checked
                    // yet.
                    for (int z = multiEvent[i].eventPrefab.Count - 1; z >= 0; z--)
                    {
                        if (AreaGameController.Instance.cityBuildingCreated.Contains(multiEvent[i].eventPrefab[z].name))
                        {
                            multiEvent[i].eventPrefab.Remove(multiEvent[i].eventPrefab[z]);
                        }
                    }
                }

                int index = UnityEngine.Random.Range(0, multiEvent[i].eventPrefab.Count);
                GameObject gene = NGUITools.AddChild(transform.parent.gameObject, multiEvent[i].eventPrefab[index]);

                //记录已经生成的建筑名
                if (multiEvent[i].cityGenerater)
                {
                    AreaGameController.Instance.cityBuildingCreated.Add(multiEvent[i].eventPrefab[index].name);
                    AreaGameController.Instance.cityBuildingCount++;
                }

                if (multiEvent[i].noSameEvent)
                {
                    // Removes the used prefab from this component's own list so it cannot be
                    // picked again by later spawns.
                    multiEvent[i].eventPrefab.Remove(multiEvent[i].eventPrefab[index]);
                }

                float selfPosX = multiEvent[i].relativePos == true ? transform.localPosition.x : 0;
                float addY = UnityEngine.Random.Range(multiEvent[i].posRange[0].y, multiEvent[i].posRange[1].y);
                if (multiEvent[i].generatePosType == GeneratePosType.normal)
                {
                    // z is set equal to the random y.
                    gene.transform.localPosition = new Vector3(UnityEngine.Random.Range(multiEvent[i].posRange[0].x, multiEvent[i].posRange[1].x) + selfPosX, addY, addY);
                }
                else if (multiEvent[i].generatePosType == GeneratePosType.balance)
                {
                    // The balance layout splits the x range into equal slots, one per spawn. With
                    // x from 0 to 90 and 3 spawns, spawn j lands between 30j and 30j + 30.
                    gene.transform.localPosition = new Vector3(UnityEngine.Random.Range(multiEvent[i].posRange[0].x + balancePerLength * (j), multiEvent[i].posRange[0].x + balancePerLength * (j + 1)) + selfPosX, addY, addY);
                }
                else if (multiEvent[i].generatePosType == GeneratePosType.noOverLay)
                {
                    // The noOverLay layout places spawns near evenly spaced points that include
                    // both ends. With x from 0 to 100 and 3 spawns the spacing is 50, so spawns
                    // sit within 2.5 of 0, 50 and 100.
                    gene.transform.localPosition = new Vector3(multiEvent[i].posRange[0].x + noOverlayLength * (j - 1) + noOverlayLength * UnityEngine.Random.Range(0.95f, 1.05f) + selfPosX, addY, addY);
                }

                if(multiEvent[i].cityGenerater)
                {
                    // Each city building has its z lowered by 0.01 times the number of city
                    // buildings counted so far, so the third one gets 0.03 less.
                    gene.transform.localPosition = new Vector3(gene.transform.localPosition.x, gene.transform.localPosition.y, gene.transform.localPosition.z - 0.01f * AreaGameController.Instance.cityBuildingCount);
                }
            }
        }
    }
}
