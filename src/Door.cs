/*
 * Decides at start whether a closed door carries a trap, draws that trap, and plays the opening
 * once after opened becomes true. ManageTrap picks the trap sprite from the triggered and defused
 * flags. OpenDoor swaps to the open sprite and redraws the trap.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public bool seenThroughed;
    public bool unlocked;
    public bool opened;
    public bool noOpenSound;
    public string trapName;
    public bool trapDefused;
    public bool trapTriggered;
    public GameObject trapObj;
    private bool finishedOpen;

    private void Start()
    {
        if (!opened)
        {
            // A room setting that forces traps overrides the random roll and applies even to
            // unlocked doors. Otherwise only locked doors roll, with the chance rising 1.5 points
            // per danger level.
            if (RoomController.Instance.indoorSceneSetting.forceRoomDoorTrapID.Count > 0)
            {
                int forceTrapID = RoomController.Instance.indoorSceneSetting.forceRoomDoorTrapID[Random.Range(0, RoomController.Instance.indoorSceneSetting.forceRoomDoorTrapID.Count)];
                trapName = GlobalData.DoorTrapName[forceTrapID];
            }
            else if (!unlocked && Random.value <= (GlobalData.BaseRoomDoorTrapRate + RoomController.Instance.indoorSceneSetting.trapRateChange + ReGameController.Instance.worldData.playerPoint.dangerLv * 0.015f))
            {
                trapName = GlobalData.DoorTrapName[Random.Range(0, GlobalData.DoorTrapName.Length)];
            }
        }
        ManageTrap();
    }

    public void ManageTrap()
    {
        if (trapName != string.Empty)
        {
            trapObj.SetActive(true);
            Transform parentTmp = transform;
            trapObj.transform.parent = parentTmp;
            if (parentTmp)
            {
                trapObj.transform.parent = transform.parent;
            }
            // Triggered, then Defused, are appended to the path; if no such sprite exists, the
            // current sprite is kept.
            Sprite temp = Resources.Load("Indoor/Trap/" + trapName + (trapTriggered ? "Triggered" : string.Empty) + ((trapDefused) ? "Defused" : string.Empty), typeof(Sprite)) as Sprite;
            if (temp != null)
            {
                trapObj.GetComponent<SpriteRenderer>().sprite = temp;
            }
            if (trapTriggered && trapName == "尖刺陷阱")
            {
                // Only a trap still at zero rotation starts its tween, so repeated calls don't
                // replay it.
                if (trapObj.transform.localRotation.z == 0)
                {
                    trapObj.GetComponent<TweenRotation>().PlayForward();
                }
            }
        }
        else
        {
            trapObj.SetActive(false);
        }
    }

    private void Update()
    {
        // finishedOpen makes the opening run once, on the first frame after opened is set.
        if (opened && !finishedOpen)
        {
            OpenDoor();
        }
    }

    public void OpenDoor()
    {
        foreach (Transform child in transform)
        {
            if (child.tag == "EventIcon")
            {
                child.GetComponent<UIPlayTween>().Play(true);
            }
        }
        finishedOpen = true;
        GetComponent<Collider>().enabled = false;
        seenThroughed = true;
        unlocked = true;
        GetComponent<SpriteRenderer>().sprite = Resources.Load("Indoor/Door/" + GetComponent<SpriteRenderer>().sprite.name + "开", typeof(Sprite)) as Sprite;
        GetComponent<TweenScale>().enabled = true;
        GetComponent<TweenAlpha>().enabled = true;
        if (!noOpenSound)
        {
            // Picks one of seven sounds, 0 to 6, since the integer Range excludes 7.
            AudioSource.PlayClipAtPoint(Resources.Load("Sound/Door/" + Random.Range(0, 7).ToString()) as AudioClip, transform.position);
        }
        ManageTrap();
    }
}
