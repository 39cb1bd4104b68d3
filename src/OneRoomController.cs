/*
 * Builds one indoor room at Start. It spawns the room's upper overlay as a sibling, then either
 * opens the cover or spawns an event door or an unlocked door, and sets the overlay's light and
 * net sprites from the current indoor scene settings. Update then checks the spawned Door every
 * frame, uncovering the room once the door is seen through and latching doorOpened once the door
 * opens. The door and overlay are placed relative to this room's local position within the same
 * parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class OneRoomController : MonoBehaviour
{
    public int doorType;            //-2是盖子
    public bool seenThroughed;      //是否被看穿过
    public bool doorOpened;         //是否被打开过

    public GameObject doorPrefab;

    public GameObject door;         //门对象
    public GameObject roomAbovePrefab;
    public GameObject roomAbove;    //室内上方对象

    public List<GameObject> furnitureInside;

    private int netTypeNum = 3;

    // Use this for initialization
    void Start()
    {
        //生成房间的上半部分
        roomAbove = NGUITools.AddChild(transform.parent.gameObject, roomAbovePrefab);
        roomAbove.transform.localPosition = transform.localPosition + new Vector3(0, 0, -9.98f);
        roomAbove.transform.localScale = RoomController.Instance.tempRoomScale;

        // Rooms already seen through, and doorType -2, get no door, only an open cover; -1 gives
        // an unlocked door; any other value indexes roomDoorEventData in CreateDoor.
        if (seenThroughed)
        {
            OpenCover();
            doorOpened = true;
        }
        else
        {
            if (doorType == -2)
            {
                OpenCover();
                doorOpened = true;
            }
            else if(doorType == -1)
            {
                CreateUnlockedDoor();
            }
            else
            {
                CreateDoor();
            }
        }

        //是否有灯
        string lightCoverName = RoomController.Instance.indoorSceneData[RoomController.Instance.indoorSceneSetting.indoorSceneID].lightCoverName;
        // A null or empty light cover name hides the Light child; otherwise its sprite is loaded
        // from Indoor/LightCover.
        if (lightCoverName == null || lightCoverName == string.Empty)
        {
            roomAbove.transform.Find("Light").gameObject.SetActive(false);
        }
        else
        {
            roomAbove.transform.Find("Light").gameObject.SetActive(true);
            roomAbove.transform.Find("Light").GetComponent<SpriteRenderer>().sprite = Resources.Load("Indoor/LightCover/" + lightCoverName, typeof(Sprite)) as Sprite;
        }

        //是否有网
        if (RoomController.Instance.indoorSceneSetting.haveNet)
        {
            // The up and down nets each pick one of netTypeNum (3) variants independently, each
            // with a 50% chance of a horizontal flip.
            roomAbove.transform.Find("UpNet").GetComponent<SpriteRenderer>().sprite =
                Resources.Load("Indoor/Net/Net" + Random.Range(0, netTypeNum).ToString() + "Up", typeof(Sprite)) as Sprite;
            roomAbove.transform.Find("UpNet").GetComponent<SpriteRenderer>().flipX = Random.Range(0, 2) == 0 ? true : false;
            roomAbove.transform.Find("DownNet").GetComponent<SpriteRenderer>().sprite =
                Resources.Load("Indoor/Net/Net" + Random.Range(0, netTypeNum).ToString() + "Down", typeof(Sprite)) as Sprite;
            roomAbove.transform.Find("DownNet").GetComponent<SpriteRenderer>().flipX = Random.Range(0, 2) == 0 ? true : false;
        }
        else
        {
            roomAbove.transform.Find("UpNet").gameObject.SetActive(false);
            roomAbove.transform.Find("DownNet").gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        #region 门的更新
        //是否已经被看穿了
        if (door != null)
        {
            // OpenCover sets seenThroughed, so the cover is hidden only in the first frame the
            // door reports being seen through.
            if (!seenThroughed && door.GetComponent<Door>().seenThroughed)
            {
                OpenCover();
            }

            // Update only ever sets doorOpened to true, never back to false.
            if (!doorOpened && door.GetComponent<Door>().opened)
            {
                doorOpened = true;
            }
        }
        #endregion
    }

    /// <summary>
    /// 创建解锁了的门
    /// </summary>
    public void CreateUnlockedDoor()
    {
        door = NGUITools.AddChild(transform.parent.gameObject, doorPrefab);
        door.GetComponent<SpriteRenderer>().sprite = Resources.Load("Indoor/Door/木门", typeof(Sprite)) as Sprite;
        // Places the door's centre half a door width left of the room's scaled left edge; for
        // example, a room sprite 4 wide at scale 1 and a door 1 wide give an x offset of -2.5, so
        // the edges meet for centred sprites.
        door.transform.localPosition = transform.localPosition +
                                   new Vector3(-0.5f * GetComponent<SpriteRenderer>().sprite.bounds.size.x * transform.localScale.x -
                                               0.5f * door.GetComponent<SpriteRenderer>().sprite.bounds.size.x, GlobalData.DoorYPos, -10);

        // Unless noAutoOpenDoor is set, one time in six the door starts open, silent and with its
        // collider off; otherwise it gets the unlocked label and flag.
        if (RoomController.Instance.indoorSceneSetting.noAutoOpenDoor == false && Random.Range(0, 6) == 0)
        {
            door.GetComponent<Door>().opened = true;
            door.GetComponent<Door>().noOpenSound = true;
            door.GetComponent<Collider>().enabled = false;
        }
        else
        {
            door.GetComponent<EventPointData>().nowEventData.eventName = LTLocalization.GetText("未上锁的门");
            door.GetComponent<Door>().unlocked = true;
        }
    }

    /// <summary>
    /// 打开盖子
    /// </summary>
    public void OpenCover()
    {

        // This needs roomAbove, which Start creates before any call from it.
        seenThroughed = true;
        roomAbove.transform.Find("Cover").gameObject.SetActive(false);
    }

    /// <summary>
    /// 创造门
    /// </summary>
    public void CreateDoor()
    {
        door = NGUITools.AddChild(transform.parent.gameObject, doorPrefab);

        // 设置门事件
        door.GetComponent<EventPointData>().nowEventData.eventName = AllDoorEventData.Instance.roomDoorEventData[doorType].eventName;
        door.GetComponent<EventPointData>().nowEventData.forceStop = true;
        door.GetComponent<EventPointData>().nowEventData.baseDescribe = AllDoorEventData.Instance.roomDoorEventData[doorType].baseDescribe;
        // eventChoices gets a shallow copy of the array, so replacing entries on this door leaves
        // the shared data's array intact.
        door.GetComponent<EventPointData>().nowEventData.eventChoices = (EventChoice[])AllDoorEventData.Instance.roomDoorEventData[doorType].eventChoices.Clone();

        door.GetComponent<SpriteRenderer>().sprite = Resources.Load("Indoor/Door/" + AllDoorEventData.Instance.roomDoorEventData[doorType].eventName, typeof(Sprite)) as Sprite;
        // Falls back to the default door sprite when no sprite is named after the event.
        if (door.GetComponent<SpriteRenderer>().sprite == null)
        {
            door.GetComponent<SpriteRenderer>().sprite = Resources.Load("Indoor/Door/木门", typeof(Sprite)) as Sprite;
        }

        // Uses the same placement as CreateUnlockedDoor, based on the sprite just chosen.
        door.transform.localPosition = transform.localPosition +
            new Vector3(-0.5f * GetComponent<SpriteRenderer>().sprite.bounds.size.x * transform.localScale.x -
                        0.5f * door.GetComponent<SpriteRenderer>().sprite.bounds.size.x, GlobalData.DoorYPos, -10);
    }

}
