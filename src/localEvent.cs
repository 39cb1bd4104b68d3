/*
 * Serializable records for map-panel events: which prefab, mission targets and optional forced
 * overrides, plus a simple panel-to-prefab pairing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LocalEvent
{
	public int mapPanelID;
    public int eventPrefabID;
    public bool littleEvent;
    public List<ReMissionData> missionTarget;

    public string forceName;
    public int forceBossLv = 0;
    public int forceArmyType = -1;

    /// <summary>
    /// Starts with an empty mission target list, so missionTarget is not null on creation.
    /// </summary>
    public LocalEvent()
    {
        missionTarget = new List<ReMissionData>();
    }
}

[System.Serializable]
public class SpeStartLocalEvent
{
    public int mapPanelID;
    public GameObject eventPrefab;
}
