/*
 * Serializable settings for one event prefab: placement, expected enemy count, minimum danger and
 * a six-entry per-world availability mask.
 */
using UnityEngine;

[System.Serializable]
public class EventPrefabData  {
    public string eventName;
    public GameObject eventPrefab;
    public float yPos;

    public float forceZPos;
    public bool useXPos;
    public int xPos;
    public float averageEnemyCount;
    public bool littleEvent;
    public int minDanger;
    public int targetBranchMissionID;
    public bool[] worldLimit = new bool[6];
    public bool hideIfCheckVersion = false;
}
