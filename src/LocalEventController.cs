/*
 * Runs the event panel that appears when the player's army meets an event point on the area map,
 * and the move into and out of indoor rooms. EventStart takes the colliding object, fires its meet
 * hooks and plot triggers, and then does one of three things: it ends the world, starts a fight
 * with an enemy army, or stores the object in nowEventObject and calls RefreshEventMenu to build
 * the description and show the choice buttons. While nowEventObject is set, Update repaints each
 * choice button every frame. EnterIndoorScene and LeaveIndoorScene start a timed action through
 * StartDoingStuff, which is given the name of the matching Finish method. Those Finish methods
 * then set up or tear down RoomController and switch the outdoor scenery. The shared Instance
 * singleton, nowEventObject, isIndoor and noLeave carry state between these steps.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public partial class LocalEventController : MonoBehaviour
{
    /// <summary>
    /// The event point currently on screen. EventStart sets it and FinishGoIndoorScene clears it.
    /// RefreshEventDescribe and RefreshEventMenu read it without a null check, so they must only
    /// run while it is set.
    /// </summary>
    public GameObject nowEventObject;

    /// <summary>
    /// Reset to -1 whenever the player starts entering or leaving an indoor scene.
    /// </summary>
    public int eventChoiceSelectedID;//1
    /// <summary>
    /// Set to true at the end of FinishGoIndoorScene and back to false in FinishLeaveIndoorScene.
    /// </summary>
    public bool isIndoor;//1
    /// <summary>
    /// True when the leave button was not shown through the normal entry path: either the room was
    /// forced (noGoIcon was showing) or ShowLeaveButton was used. In that case
    /// FinishLeaveIndoorScene skips reversing the leave button tween.
    /// </summary>
    public bool noLeave;//1

    public UILabel indoorLabel;//1
    public GameObject leaveButton;//1
    public GameObject eventMenu;//1
    public GameObject eventName;//1
    /// <summary>
    /// Filled in Start from eventMenu's children named "0", "1", and so on. ActiveEventButton,
    /// DeactiveEventButton, QuickDeactiveEventButton and RefreshEventMenu always touch indices 0 to
    /// 3, so the array needs at least four entries. Update indexes it by choice, so an event with
    /// more choices than buttons throws.
    /// </summary>
    public GameObject[] eventButton;//2
    public GameObject stuffUI;//1
    public GameObject successText;//1

    public int failTimeCount;//1
    /// <summary>
    /// dangerLv and treasureLv are overwritten every frame in Update from the world's last point,
    /// so values set in the Inspector do not last.
    /// </summary>
    public int dangerLv;//1
    public int treasureLv;

    public int cannonAngleChoiceID;//1
    public int ambushTrapID;//1
    public int ambushPointID;//1
    public int bombBossRateID;//1
    public int lockPickTestSuccessCount;
    public int wirstTestSuccessCount;
    public int truckState;
    public GameObject waterTrapCover;
    /// <summary>
    /// The named team buffs that events hand out (EventAddBuffManager), set in the scene.
    /// </summary>
    public List<HeroBuffData> eventBuffData;
    int researchSpringBagTime;

    private static LocalEventController _instance;
    public static LocalEventController Instance { get { return _instance; } }
    string SpeAncientButtonChoice;
    int SpeAncientButtonCount;
    private List<string> choiceSelected = new List<string>();

    void Awake()
    {
        // Assigned in Awake so that other objects can reach Instance from their Start, because
        // Unity runs every Awake in a scene before any Start.
        _instance = this;
    }

    void Start()
    {
        for (int i = 0; i < eventButton.Length; i++)
        {
            // Find returns null when a child with that index name is missing, and .gameObject then
            // throws. The menu must therefore have one child per array slot.
            eventButton[i] = eventMenu.transform.Find(i.ToString()).gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Runs every frame, which keeps counters, enabled states and success rates current after a
        // choice changes them, at the cost of repeated Find calls.
        if (nowEventObject != null)
        {
            EventChoice[] nowChoices = nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices;
            for (int i = 0; i < nowChoices.Length; i++)
            {
                eventButton[i].transform.Find("Label").GetComponents<UILabel>()[0].text = nowChoices[i].choiceText;
                // A choice with a use limit (either the current or the base count above zero)
                // shows an "xN" counter and is enabled only while uses remain. For example,
                // leftTimes 2 and nowLeftTimes 0 shows "x0" and disables the button. Unlimited
                // choices (both counts 0) hide the counter and stay enabled.
                if (nowChoices[i].nowLeftTimes > 0 || nowChoices[i].leftTimes > 0)
                {
                    eventButton[i].transform.Find("Time").gameObject.SetActive(true);
                    eventButton[i].transform.Find("Time").GetComponents<UILabel>()[0].text = "x" + nowChoices[i].nowLeftTimes.ToString();
                    eventButton[i].GetComponents<UIButton>()[0].isEnabled = nowChoices[i].nowLeftTimes > 0 ? true : false;
                }
                else
                {
                    eventButton[i].transform.Find("Time").gameObject.SetActive(false);
                    eventButton[i].GetComponents<UIButton>()[0].isEnabled = true;
                }
                // The description line takes the first of these that applies: the resource cost
                // text when the cost is above zero, then the localized addInfo, then an empty
                // string.
                if (nowChoices[i].realCostResource != null && nowChoices[i].realCostResource.num > 0)
                {
                    eventButton[i].transform.Find("Describe").GetComponents<UILabel>()[0].text = LTLocalization.GetText("消耗") + " " + nowChoices[i].realCostResource.GetResourceText();
                }
                else
                {
                    if (nowChoices[i].addInfo != null && nowChoices[i].addInfo != "") {
                        eventButton[i].transform.Find("Describe").GetComponents<UILabel>()[0].text =  LTLocalization.GetText(nowChoices[i].addInfo);
                    } else {
                        eventButton[i].transform.Find("Describe").GetComponents<UILabel>()[0].text = "";
                    }
                }
                // effectAttri is 1-based, and 0 means no attribute check. Values 1 and up index
                // GlobalData.AttriName and AttriColor at effectAttri - 1, so 3 reads index 2. The
                // "#0.#" format prints a rate of 62.5 as "62.5%" and 40 as "40%".
                if (nowChoices[i].effectAttri != 0)
                {
                    eventButton[i].transform.Find("AttriEff").GetComponents<UILabel>()[0].alpha = 1;
                    eventButton[i].transform.Find("AttriEff").GetComponents<UILabel>()[0].text = CountSuccessRate(i).ToString("#0.#") + "%";
                    eventButton[i].transform.Find("AttriEff").GetComponents<SimpleDetailText>()[0].text = LTLocalization.GetText(GlobalData.AttriName[nowChoices[i].effectAttri - 1]);
                    eventButton[i].transform.Find("AttriEff").Find("AttriBack").GetComponents<UISprite>()[0].color = GlobalData.AttriColor[nowChoices[i].effectAttri - 1];
                }
                else
                {
                    eventButton[i].transform.Find("AttriEff").GetComponents<UILabel>()[0].alpha = 0;
                }
                // The icon is made visible first and hidden only by the final else. The first
                // matching rule wins, so shop and combat choices get their icons before the text
                // keywords are checked, even when their text also contains a keyword.
                eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].alpha = 1;
                if (nowChoices[i].callSpeFuc=="ShowShopItem") {
                    eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].spriteName="旅行资源商队";
                }else if (nowChoices[i].callSpeFuc == "AttackEnemy" || nowChoices[i].callSpeFuc == "SneakAttackEnemy" || nowChoices[i].callSpeFuc == "ExplodeEnemy" || nowChoices[i].callSpeFuc == "StartFightEnemy")
                {
                        eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].spriteName = "区域难度check";
                }else if(nowChoices[i].choiceText.Contains(LTLocalization.GetText("调查"))){
                    eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].spriteName = "普通事件标记";
                }
                else if(nowChoices[i].choiceText.Contains(LTLocalization.GetText("侦查"))){
                    eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].spriteName = "普通事件标记";
                }
                else if(nowChoices[i].choiceText.Contains(LTLocalization.GetText("检查"))){
                    eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].spriteName = "普通事件标记";
                } else if (nowChoices[i].choiceText.Contains(LTLocalization.GetText("查看"))){
                    eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].spriteName = "普通事件标记";
                }
                else if (nowChoices[i].callSpeFuc!=null && nowChoices[i].callSpeFuc.Contains("EnterIndoorScene"))
                {
                    eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].spriteName = "进入建筑标记";
                } else if (nowChoices[i].callSpeFuc != null && 
                            (nowChoices[i].callSpeFuc.Contains("OpenDoor") ||
                                nowChoices[i].callSpeFuc == "BreakRoomDoor" ||
                                nowChoices[i].callSpeFuc == "LockPickRoomDoor" ||
                                nowChoices[i].callSpeFuc == "ExplodeRoomDoor" ||
                                nowChoices[i].callSpeFuc == "ExplodeRoomDoor"
                            )
                          )
                {
                    eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].spriteName = "室内门标记";
                }
                else
                {
                    eventButton[i].transform.Find("SpeIcon").GetComponents<UISprite>()[0].alpha = 0;
                }
            }

        }

        // These are copied every frame whether or not an event is open.
        dangerLv = ReGameController.Instance.worldData.lastPoint.dangerLv;
        treasureLv = ReGameController.Instance.worldData.lastPoint.treasureLv;
    }

    void ActiveEventButton()
    {
        // Shows the menu and the event name, then replays every scale tween from its start.
        // ResetToBeginning between the two PlayForward calls makes the pop-in animation run again
        // even when the tween had already finished.
        eventMenu.SetActive(true);
        eventName.SetActive(true);
        eventName.GetComponent<TweenScale>().PlayForward();
        eventName.GetComponent<TweenScale>().ResetToBeginning();
        eventName.GetComponent<TweenScale>().PlayForward();
        for (int i = 0; i < 4; i++)
        {
            // The alpha tween is turned off so only the scale animation drives the buttons.
            // Buttons are re-enabled by Update on the next frame while nowEventObject is set.
            eventButton[i].GetComponent<TweenAlpha>().enabled = false;
            eventButton[i].GetComponent<TweenScale>().PlayForward();
            eventButton[i].GetComponent<TweenScale>().ResetToBeginning();
            eventButton[i].GetComponent<TweenScale>().PlayForward();
        }
    }

    void DeactiveEventButton(bool includeIndoorButton)
    {
        // Pass false to shrink only the choice buttons and keep the event name panel on screen.
        if (includeIndoorButton)
        {
            eventName.GetComponent<TweenScale>().PlayReverse();
        }
        for (int i = 0; i < 4; i++)
        {
            // Buttons are disabled at once, not after the tween, so they cannot be clicked again
            // while they shrink.
            eventButton[i].GetComponents<UIButton>()[0].isEnabled = false;
            eventButton[i].GetComponent<TweenScale>().PlayReverse();
        }
    }

    void DeactiveEventButton()
    {
        this.DeactiveEventButton(true);
    }

    /// <summary>
    /// Snaps the event name and the four buttons to the start of their scale tweens with no
    /// animation. It does not change whether the buttons are enabled.
    /// </summary>
    public void QuickDeactiveEventButton()
    {
        eventName.GetComponent<TweenScale>().ResetToBeginning();
        for (int i = 0; i < 4; i++)
        {
            eventButton[i].GetComponent<TweenScale>().ResetToBeginning();
        }
    }


    /// <summary>
    /// Only starts the entry. Random.Range with int bounds excludes the maximum, so the door sound
    /// is BigDoorOpen0 or BigDoorOpen1. FinishGoIndoorScene is named as the follow-up to the
    /// one-second action.
    /// </summary>
    public void EnterIndoorScene()
    {
        this.eventChoiceSelectedID = -1;
        AudioSource.PlayClipAtPoint(Resources.Load("Sound/FootStepContinue") as AudioClip, transform.position);
        AudioSource.PlayClipAtPoint(Resources.Load("Sound/Door/BigDoorOpen" + UnityEngine.Random.Range(0, 2)) as AudioClip, transform.position);
        this.StartDoingStuff(LTLocalization.GetText("进入"), 1f, "FinishGoIndoorScene", false);
    }

    public void FinishGoIndoorScene()
    {
        // Shows the event name as the room title and restarts its fade-in.
        this.indoorLabel.text = this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventName;

        if (!this.indoorLabel.gameObject.activeInHierarchy)
        {
            this.indoorLabel.gameObject.SetActive(true);
        }

        this.indoorLabel.GetComponents<TweenAlpha>()[0].ResetToBeginning();
        this.indoorLabel.GetComponents<TweenAlpha>()[0].PlayForward();

        // Enter triggers fire once. Each is sent by name to ReGameController, with its parameter
        // only when the parameter is non-empty, and is then removed. The i-- offsets the shift
        // after RemoveAt. For example, with [Enter, Meet, Enter], index 0 fires and is removed, i
        // returns to 0, the Meet now at 0 is skipped, and the Enter now at 1 fires.
        for (int i = 0; i < this.nowEventObject.GetComponent<EventPointData>().plotTriggers.Count; i++)
        {
            if (this.nowEventObject.GetComponent<EventPointData>().plotTriggers[i].plotTriggerType == PlotTriggerType.Enter)
            {
                if (this.nowEventObject.GetComponent<EventPointData>().plotTriggers[i].callFucParam == string.Empty)
                {
                    ReGameController.Instance.SendMessage(this.nowEventObject.GetComponent<EventPointData>().plotTriggers[i].callFuc);
                }
                else
                {
                    ReGameController.Instance.SendMessage(this.nowEventObject.GetComponent<EventPointData>().plotTriggers[i].callFuc, this.nowEventObject.GetComponent<EventPointData>().plotTriggers[i].callFucParam);
                }
                this.nowEventObject.GetComponent<EventPointData>().plotTriggers.RemoveAt(i);
                i--;
            }
        }
        // Cleared here so that leaving counts a clearBuilding mission as failed unless the room
        // search sets this back to true.
        RoomController.Instance.finishSearchRoom = false;

        RoomController.Instance.sourceEvent = this.nowEventObject.GetComponent<EventPointData>().sourceEvent;
        RoomController.Instance.indoorSceneName = this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventName;
        // RoomController works on the result of Clone, and the next two lines adjust that result.
        // The item rate is still computed from the event point's own indoorItemRate.
        RoomController.Instance.indoorSceneSetting = (IndoorSceneSetting)this.nowEventObject.GetComponent<EventPointData>().indoorSceneSetting.Clone();
        // A limit of 0 is treated as unset and replaced with noLimit (any resource); any other value is kept.
        RoomController.Instance.indoorSceneSetting.indoorItemTypeLimit = (RewardTypeLimit)((int)RoomController.Instance.indoorSceneSetting.indoorItemTypeLimit == 0 ? (int)RewardTypeLimit.noLimit : (int)RoomController.Instance.indoorSceneSetting.indoorItemTypeLimit);
        // Item rate is (1 + base rate + 0.05 per treasure level) times the local indoorItemRate
        // multiplier. For example, base 0.2 and treasureLv 3 give 1.35, and a multiplier of 1.1
        // gives 1.485.
        RoomController.Instance.indoorSceneSetting.indoorItemRate = (1f + nowEventObject.GetComponent<EventPointData>().indoorSceneSetting.indoorItemRate + 0.05f * ReGameController.Instance.worldData.playerPoint.treasureLv) * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.indoorItemRate];

        // A BGM ID of 0 means the room keeps the current music. FinishLeaveIndoorScene stops the
        // music under the same condition.
        if (RoomController.Instance.indoorSceneData[RoomController.Instance.indoorSceneSetting.indoorSceneID].indoorBgmID != 0)
        {
            ReBGMController.Instance.SetBgm(RoomController.Instance.indoorSceneData[RoomController.Instance.indoorSceneSetting.indoorSceneID].indoorBgmID);
        }

        if (RoomController.Instance.indoorSceneData[RoomController.Instance.indoorSceneSetting.indoorSceneID].enterCallFuc != string.Empty)
        {
            // The room's enter hook is sent to this controller's GameObject, unlike plot triggers,
            // which go to ReGameController.
            this.SendMessage(RoomController.Instance.indoorSceneData[RoomController.Instance.indoorSceneSetting.indoorSceneID].enterCallFuc);
        }

        if (RoomController.Instance.indoorSceneSetting.enterPlayerSpeak != string.Empty)
        {
            PlayerArmy.Instance.PlayerTalk(RoomController.Instance.indoorSceneSetting.enterPlayerSpeak);
        }

        // The room object is activated before GenerateRoom builds its contents.
        RoomController.Instance.gameObject.SetActive(true);
        RoomController.Instance.GenerateRoom();
        this.isIndoor = true;
        this.DeactiveEventButton();

        // A showing noGoIcon marks a forced-stop event. The player is then shown no leave button
        // and noLeave is set. Otherwise the leave button pops in with its collider enabled.
        if (AreaGameController.Instance.noGoIcon.activeInHierarchy)
        {
            AreaGameController.Instance.noGoIcon.SetActive(false);
            this.noLeave = true;
        }
        else
        {
            this.leaveButton.SetActive(true);
            this.leaveButton.GetComponent<TweenScale>().PlayForward();
            this.leaveButton.GetComponent<Collider>().enabled = true;
            this.noLeave = false;
        }

        // Hides the outdoor scenery and water while indoors. FinishLeaveIndoorScene turns them
        // back on.
        AreaGameController.Instance.backGroundNow[0].SetActive(false);
        AreaGameController.Instance.backGroundNext[0].SetActive(false);
        AreaGameController.Instance.mostNearDecoration.SetActive(false);
        // Cleared only after every read of the event point above. From here on, Update stops
        // repainting the choice buttons.
        this.nowEventObject = null;
        AreaGameStartController.Instance.PlayStartBlackAnim(2f);
        RePrefabController.Instance.water.SetActive(false);
    }


    /// <summary>
    /// Shows the leave button with its highlight off. noLeave is set to true so
    /// FinishLeaveIndoorScene does not reverse its tween or disable its collider.
    /// </summary>
    void ShowLeaveButton()
    {
        this.leaveButton.SetActive(true);
        this.leaveButton.GetComponent<TweenScale>().PlayForward();
        this.leaveButton.GetComponent<Collider>().enabled = true;
        this.leaveButton.transform.Find("HighLight").gameObject.SetActive(false);
        this.noLeave = true;
    }

    public void LeaveIndoorScene()
    {
        this.eventChoiceSelectedID = -1;
        AudioSource.PlayClipAtPoint(Resources.Load("Sound/FootStepContinue") as AudioClip, transform.position);
        // Works like EnterIndoorScene: a random close sound, then FinishLeaveIndoorScene after the
        // one-second action.
        AudioSource.PlayClipAtPoint(Resources.Load("Sound/Door/BigDoorClose" + UnityEngine.Random.Range(0, 2)) as AudioClip, transform.position);
        this.StartDoingStuff(LTLocalization.GetText("离开"), 1f, "FinishLeaveIndoorScene", false);
        this.leaveButton.transform.Find("HighLight").gameObject.SetActive(false);
    }

    public void FinishLeaveIndoorScene()
    {
        // Does nothing when no RoomController exists, so isIndoor and the scenery stay as they
        // are.
        if (RoomController.Instance == null)
        {
            return;
        }

        if (RoomController.Instance.sourceEvent != null)
        {
            // Checks each clearBuilding target of the event that created the room. It is marked
            // finished if the search completed. Otherwise it is given up, with a message built
            // from the localized mission type name followed by the localized failure text. Walking
            // from the end keeps the remaining indices valid if the list shrinks during the loop.
            for (int i = RoomController.Instance.sourceEvent.missionTarget.Count - 1; i >= 0; i--)
            {
                if (RoomController.Instance.sourceEvent.missionTarget[i].missionType == MissionType.clearBuilding)
                {
                    if (RoomController.Instance.finishSearchRoom)
                    {
                        RoomController.Instance.sourceEvent.missionTarget[i].finished = true;
                    }
                    else
                    {
                        ReGameController.Instance.GiveUpMission(RoomController.Instance.sourceEvent.missionTarget[i], LTLocalization.GetText(ReGameController.Instance.reMissionTypeData[(int)MissionType.clearBuilding].missionTypeName) + LTLocalization.GetText("任务失败！"));
                    }
                }
            }
        }

        // Uses the same check as on entry, so music is stopped only when the room had changed it.
        if (RoomController.Instance.indoorSceneData[RoomController.Instance.indoorSceneSetting.indoorSceneID].indoorBgmID != 0)
        {
            ReBGMController.Instance.StopNowBgm();
        }

        RoomController.Instance.gameObject.SetActive(false);
        this.isIndoor = false;
        this.DeactiveEventButton();

        // Reverses the leave button only when entry showed it through the normal path, which is
        // the case where noLeave is false.
        if (!this.noLeave)
        {
            this.leaveButton.GetComponent<TweenScale>().PlayReverse();
            this.leaveButton.GetComponent<Collider>().enabled = false;
        }

        AreaGameController.Instance.backGroundNow[0].SetActive(true);
        AreaGameController.Instance.backGroundNext[0].SetActive(true);
        AreaGameController.Instance.mostNearDecoration.SetActive(true);
        AreaGameController.Instance.noGoIcon.SetActive(false);
        // Water is restored according to the current area type's haveWater, because entry hid it
        // unconditionally.
        RePrefabController.Instance.water.SetActive(ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].haveWater);
    }

    /// <summary>
    /// Builds the event title and description from the current event point. The title is the event
    /// name, plus "-" and the door event's name when the point has random door events. For example,
    /// "Temple" with door event "Gate" becomes "Temple-Gate". Placeholders in the form #NAME# are
    /// then replaced with god, diplomacy, search and special-event values.
    /// </summary>
    public void RefreshEventDescribe()
    {
        //地点或者事件的描述
        this.eventName.transform.Find("EventName").GetComponent<UILabel>().text = this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventName + (this.nowEventObject.GetComponent<EventPointData>().randomDoorEventID.Count > 0 ? "-" + AllDoorEventData.Instance.gateEventData[this.nowEventObject.GetComponent<EventPointData>().doorEvent].eventName : string.Empty);

        if (this.nowEventObject.GetComponent<EventPointData>().GodRelated)
        {
            this.eventName.transform.Find("EventName").GetComponent<UILabel>().text = this.eventName.transform.Find("EventName").GetComponent<UILabel>().text.Replace("#GODNAME#", LTLocalization.GetText(ReGameController.Instance.godData[this.nowEventObject.GetComponent<EventPointData>().GodID].godName)).Replace("#GODPOINT#", ReGameController.Instance.worldData.GodSacrificePoint[this.nowEventObject.GetComponent<EventPointData>().GodID].ToString());
        }

        if (this.nowEventObject.GetComponent<EventPointData>().DipForceID != -1)
        {
            this.eventName.transform.Find("EventName").GetComponent<UILabel>().text = this.eventName.transform.Find("EventName").GetComponent<UILabel>().text.Replace("#DIPFORCENAME#", ReGameController.Instance.diplomacyForceDataBase[this.nowEventObject.GetComponent<EventPointData>().DipForceID].name);
        }

        this.eventName.transform.Find("EventName").GetComponent<UILabel>().text = this.eventName.transform.Find("EventName").GetComponent<UILabel>().text.Replace("#SearchPeopleName#", this.nowEventObject.GetComponent<EventPointData>().SearchPeopleName);

        // The description is rebuilt only when baseDescribe has entries. Otherwise the label keeps
        // its previous text. One entry is picked at random, and any literal backslash-n sequences
        // become real line breaks.
        if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.baseDescribe.Length > 0)
        {
            this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.nowEventObject.GetComponent<EventPointData>().nowEventData.baseDescribe[UnityEngine.Random.Range(0, this.nowEventObject.GetComponent<EventPointData>().nowEventData.baseDescribe.Length)].Replace("\\n", "\n");

            // The collapse rate is stored as a fraction. 0.35 is shown as "35%" because of the
            // "f0" format.
            if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate > 0f)
            {
                eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text += "\n" + LTLocalization.GetText("每次操作都会增加倒塌概率。如果发生整体倒塌，我们会受到大量伤害！") + "\n" + LTLocalization.GetText("当前发生倒塌的概率为") + (this.nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate * 100f).ToString("f0") + "%";
            }

            if (this.nowEventObject.GetComponent<EventPointData>().GodRelated)
            {
                this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text.Replace("#GODNAME#", LTLocalization.GetText(ReGameController.Instance.godData[this.nowEventObject.GetComponent<EventPointData>().GodID].godName)).Replace("#GODDES#", LTLocalization.GetText(ReGameController.Instance.godData[this.nowEventObject.GetComponent<EventPointData>().GodID].godDescribe)).Replace("#GODPOINT#", ReGameController.Instance.worldData.GodSacrificePoint[this.nowEventObject.GetComponent<EventPointData>().GodID].ToString());
            }

            if (this.nowEventObject.GetComponent<EventPointData>().DipForceID != -1)
            {
                // favorLevel is fixed at 0 here, so the text shows level 0 and an experience cap
                // equal to GlobalData.FavorExpBase. Experience is rounded, so 37.6 shows as "38".
                int favorLevel = 0;
                float favorExp = ReGameController.Instance.worldData.diplomacyForceData[this.nowEventObject.GetComponent<EventPointData>().DipForceID].favorExp;
                this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text.Replace("#DIPFORCENAME#", ReGameController.Instance.diplomacyForceDataBase[this.nowEventObject.GetComponent<EventPointData>().DipForceID].name).Replace("#DIPFORCEFAVOR#", LTLocalization.GetText("等级") + favorLevel + ";" + LTLocalization.GetText("经验") + favorExp.ToString("f0") + "/" + (GlobalData.FavorExpBase + favorLevel * GlobalData.FavorExpPerLv));
            }

            this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text.Replace("#SearchPeopleName#", this.nowEventObject.GetComponent<EventPointData>().SearchPeopleName).Replace("#TruckState#", this.truckState.ToString());

            // Trap text appears only for a Door whose trap name is non-empty and whose trap has
            // been seen through. A defused trap takes precedence over a triggered one. The added
            // block is wrapped in NGUI [b]...[/b] bold markup.
            if (this.nowEventObject.GetComponent<Door>() != null && this.nowEventObject.GetComponent<Door>().trapName != null && this.nowEventObject.GetComponent<Door>().trapName != string.Empty && this.nowEventObject.GetComponent<Door>().seenThroughed)
            {
                this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text + "\n\n[b]" + LTLocalization.GetText("在门后检测到了") + LTLocalization.GetText(this.nowEventObject.GetComponent<Door>().trapName);

                if (this.nowEventObject.GetComponent<Door>().trapDefused)
                {
                    this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text + "(" + LTLocalization.GetText("陷阱已解除") + ")";
                }
                else if (this.nowEventObject.GetComponent<Door>().trapTriggered)
                {
                    this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text + "(" + LTLocalization.GetText("陷阱已触发") + ")";
                }

                this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text += "[/b]";
            }

            // maxStrength indexes GlobalData.OilWellState, so it must stay within that array. The
            // built block replaces #SpeOilEventDes#, and the negotiation block below replaces
            // #NegotiateEventDes# in the same way.
            if (this.nowEventObject.GetComponent<EventPointData>().speOilWellEvent.isEnabled)
            {
                string speOilEvenInfo = "[b]" + LTLocalization.GetText("机器状态") + " " + LTLocalization.GetText(GlobalData.OilWellState[this.nowEventObject.GetComponent<EventPointData>().speOilWellEvent.maxStrength]) + "\n" + LTLocalization.GetText("剩余次数") + " " + this.nowEventObject.GetComponent<EventPointData>().speOilWellEvent.leftTime + "\n" + LTLocalization.GetText("当前深度") + " " + this.nowEventObject.GetComponent<EventPointData>().speOilWellEvent.nowDepth + "\n" + LTLocalization.GetText("目标深度") + " " + this.nowEventObject.GetComponent<EventPointData>().speOilWellEvent.targetDepth + "[/b]";
                this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text.Replace("#SpeOilEventDes#", speOilEvenInfo);
            }

            if (this.nowEventObject.GetComponent<EventPointData>().speNegotiateEvent.isEnabled)
            {
                string speNeger = "[b]" + LTLocalization.GetText("当前价码") + " " + this.nowEventObject.GetComponent<EventPointData>().speNegotiateEvent.moneyNum + "\n" + LTLocalization.GetText("谈判轮次") + " " + this.nowEventObject.GetComponent<EventPointData>().speNegotiateEvent.nowRound + "/" + this.nowEventObject.GetComponent<EventPointData>().speNegotiateEvent.totalRound + "\n" + LTLocalization.GetText("我方耐心") + " " + this.nowEventObject.GetComponent<EventPointData>().speNegotiateEvent.selfPatient + "\n" + LTLocalization.GetText("对方耐心") + " " + this.nowEventObject.GetComponent<EventPointData>().speNegotiateEvent.enemyPatient + "[/b]";
                this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text.Replace("#NegotiateEventDes#", speNeger);
            }

            // brokenRate is a fraction, so 0.12 is shown as "12%".
            this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text.Replace("#BrokenRate#", (this.nowEventObject.GetComponent<EventPointData>().brokenRate * 100f).ToString("f0") + "%");
        }
    }

    /// <summary>
    /// Hides all four buttons, rebuilds the description, and then shows button i for each choice i
    /// that is not hidden. Button indices stay aligned with choice indices, so a hidden choice
    /// leaves a gap. In the CheckVersion build, choices whose raw text equals one of the four
    /// listed strings are never shown.
    /// </summary>
    public void RefreshEventMenu()
    {
        for (int i = 0; i < 4; i++)
        {
            this.eventButton[i].SetActive(false);
        }

        this.RefreshEventDescribe();

        EventChoice[] nowChoices = nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices;

        for (int i = 0; i < nowChoices.Length; i++)
        {
            if (ReGameDataController.Instance.Version != Version.CheckVersion || (nowChoices[i].choiceText != "抢劫" && nowChoices[i].choiceText != "攻击" && nowChoices[i].choiceText != "偷窃" && nowChoices[i].choiceText != "交谈"))
            {
                if (!nowChoices[i].hide)
                {
                    this.eventButton[i].SetActive(true);
                }
            }
        }

        this.ActiveEventButton();
        // Sets the AreaGameController timer noPlayerGoTime to 1 second.
        AreaGameController.Instance.noPlayerGoTime = 1f;
    }

    public void EventStart(GameObject other)
    {
        // The meeting sound plays unless the object's parent is an enemy NpcArmy. other must have
        // a parent, or this line throws.
        if (other.transform.parent.GetComponent<NpcArmy>() == null || !other.transform.parent.GetComponent<NpcArmy>().isEnemy)
        {
            NGUITools.PlaySound(Resources.Load("Sound/Event") as AudioClip, 0.6f);
        }
        if (other.GetComponent<EventPointData>().eventIcon != null)
        {
            other.GetComponent<EventPointData>().eventIcon.GetComponent<UIPlayTween>().Play(true);
        }

        if (other.GetComponent<EventPointData>().nowEventData.meetPlayerSpeak != string.Empty)
        {
            PlayerArmy.Instance.PlayerTalk(0, other.GetComponent<EventPointData>().nowEventData.meetPlayerSpeak, false);
        }

        if (other.GetComponent<EventPointData>().nowEventData.meetFuc != string.Empty)
        {
            this.SendMessage(other.GetComponent<EventPointData>().nowEventData.meetFuc);
        }

        // Meeting the event whose name matches this localized key ends the world instead of
        // opening a menu. nowEventObject is left unchanged.
        if (other.GetComponent<EventPointData>().nowEventData.eventName == LTLocalization.GetText("结束路标"))
        {
            AreaGameController.Instance.worldIsEnding = true;
            AreaGameController.Instance.forGroundPanel.SetActive(false);

            // The game title is shown only when the player stands on the first local point. Its
            // sprite follows the saved Language preference, and any unlisted language falls back
            // to the English sprite.
            if (ReGameController.Instance.worldData.localPoints.IndexOf(ReGameController.Instance.worldData.playerPoint) == 0)
            {
                RePrefabController.Instance.SpeGameTitle.SetActive(true);

                switch (ReGameDataController.playerPrefData.playerPrefData.GetString("Language"))
                {
                    case "CN":
                        RePrefabController.Instance.SpeGameTitle.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "title";
                        break;
                    case "TC":
                        RePrefabController.Instance.SpeGameTitle.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "title_tc";
                        break;
                    case "EN":
                        RePrefabController.Instance.SpeGameTitle.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "title_en";
                        break;
                    case "JP":
                        RePrefabController.Instance.SpeGameTitle.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "title_jp";
                        break;
                    default:
                        RePrefabController.Instance.SpeGameTitle.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "title_en";
                        break;
                }
                ReBGMController.Instance.SetBgm(63, 87f);
            }

            PlayerArmy.Instance.PlayerTalk(GlobalData.FinishSearchTalk[UnityEngine.Random.Range(0, GlobalData.FinishSearchTalk.Length)]);
        }
        else
        {
            // Every other event stops the player and becomes the current event before its triggers
            // run.
            AreaGameController.Instance.PlayerStop();
            this.nowEventObject = other;

            // Meet triggers fire once and are removed. Walking backwards means RemoveAt never
            // shifts an entry that has not been checked yet.
            for (int i = other.GetComponent<EventPointData>().plotTriggers.Count - 1; i >= 0; i--)
            {
                if (other.GetComponent<EventPointData>().plotTriggers[i].plotTriggerType == PlotTriggerType.Meet)
                {
                    if (other.GetComponent<EventPointData>().plotTriggers[i].callFucParam == string.Empty)
                    {
                        ReGameController.Instance.SendMessage(other.GetComponent<EventPointData>().plotTriggers[i].callFuc);
                    }
                    else
                    {
                        ReGameController.Instance.SendMessage(other.GetComponent<EventPointData>().plotTriggers[i].callFuc, other.GetComponent<EventPointData>().plotTriggers[i].callFucParam);
                    }

                    other.GetComponent<EventPointData>().plotTriggers.RemoveAt(i);
                }
            }

            if (other.GetComponent<EventPointData>().nowEventData.meetSelfSpeak != string.Empty)
            {
                NpcTalk(other.GetComponent<EventPointData>().nowEventData.meetSelfSpeak);
            }

            // An enemy NpcArmy goes straight to fight preparation and returns early, so no
            // tutorial or event menu is shown. nowEventObject still points at it.
            if (other.tag == "NpcArmy")
            {
                other.GetComponent<NpcArmy>().MeetPlayer();

                if (other.GetComponent<NpcArmy>().isEnemy)
                {
                    FightController.Instance.FightingPrepare(other.GetComponent<NpcArmy>());
                    return;
                }
            }

            TutorialController.Instance.MainTutorialStart(2);

            if (this.nowEventObject.GetComponent<EventPointData>().randomDoorEventID.Count > 0)
            {
                TutorialController.Instance.MainTutorialStart(16);
            }

            if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.meetSound != string.Empty && this.nowEventObject.GetComponent<EventPointData>().nowEventData.meetSound != null)
            {
                NGUITools.PlaySound(Resources.Load("Sound/" + this.nowEventObject.GetComponent<EventPointData>().nowEventData.meetSound) as AudioClip);
            }


            if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.forceStop)
            {
                AreaGameController.Instance.noGoIcon.SetActive(true);
            }
            else
            {
                AreaGameController.Instance.noGoIcon.SetActive(false);
            }

            // Doors, furniture and points with door events get every choice's remaining uses reset
            // to the base count on each meeting, and their success rates recomputed. Other events
            // keep the counts they had.
            if (this.nowEventObject.GetComponent<Door>() != null || this.nowEventObject.GetComponent<Furniture>() != null || this.nowEventObject.GetComponent<EventPointData>().randomDoorEventID.Count > 0)
            {
                for (int i = 0; i < this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
                {
                    this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].nowLeftTimes = this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].leftTimes;
                }

                this.nowEventObject.GetComponent<EventPointData>().ManageChoiceSuccessRate(this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices);
            }

            // The indoor door event opens on meeting only when the point has door events, the door
            // event is not force-stop, and the point is not on fire.
            if (this.nowEventObject.GetComponent<EventPointData>().randomDoorEventID.Count > 0 &&
                !AllDoorEventData.Instance.gateEventData[this.nowEventObject.GetComponent<EventPointData>().doorEvent].forceStop && !this.nowEventObject.GetComponent<EventPointData>().isOnFire)
            {
                this.nowEventObject.GetComponent<EventPointData>().OpenIndoorEvent();
            }

            // The menu is built last, after triggers, counts and door events have changed the
            // choices it shows.
            this.RefreshEventMenu();
        }
    }
}
