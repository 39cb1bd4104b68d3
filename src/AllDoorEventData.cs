/*
 * Holds the gate and room-door event lists and exposes the last-awakened instance as a static
 * singleton. In Start it overwrites each event's name, its first base description and every choice
 * text with LTLocalization.GetText of the stored value. Code reading these lists before Start has
 * run sees the untranslated values.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllDoorEventData : MonoBehaviour {
    public List<EventDescribeAndChoiceData> gateEventData;
    public List<EventDescribeAndChoiceData> roomDoorEventData;

    private static AllDoorEventData _instance;
    public static AllDoorEventData Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
	// Use this for initialization
	void Start () {
        for (int i = 0; i < gateEventData.Count; i++)
        {
            gateEventData[i].eventName = LTLocalization.GetText(gateEventData[i].eventName);
            // Only index 0 of baseDescribe is translated, so each event needs at least one
            // description entry.
            gateEventData[i].baseDescribe[0] = LTLocalization.GetText(gateEventData[i].baseDescribe[0]);
            for (int j = 0; j < gateEventData[i].eventChoices.Length; j++)
            {
                gateEventData[i].eventChoices[j].choiceText = LTLocalization.GetText(gateEventData[i].eventChoices[j].choiceText);
            }
        }
        // Room-door events are translated the same way as gate events.
        for (int i = 0; i < roomDoorEventData.Count; i++)
        {
            roomDoorEventData[i].eventName = LTLocalization.GetText(roomDoorEventData[i].eventName);
            roomDoorEventData[i].baseDescribe[0] = LTLocalization.GetText(roomDoorEventData[i].baseDescribe[0]);
            for (int j = 0; j < roomDoorEventData[i].eventChoices.Length; j++)
            {
                roomDoorEventData[i].eventChoices[j].choiceText = LTLocalization.GetText(roomDoorEventData[i].eventChoices[j].choiceText);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
