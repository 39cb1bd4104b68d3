/*
 * Holds every event one map point can show and decides which one is live in nowEventData. Awake
 * rolls the point's random state (breakage, fire, robber attack, search name, door event),
 * localizes the configured events, picks the start event through SetNowEvent and only then sets
 * inited. The many Generate, Refresh and Manage builders each rewrite one reusable
 * EventDescribeAndChoiceData, fill rates and real costs with ManageChoiceSuccessRate, and hand it
 * to SetNowEvent. SetNowEvent may wrap it in a broken, fire or robber event, swaps NPC visuals and
 * restarts the menu when this point is open. Update draws the map icon and drives timed self-talk.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class EventPointData : MonoBehaviour
{
    /// <summary>
    /// Set to true only on the last line of Awake. ManageRandomEventObjAndSprite reads it, so the
    /// random object pick and the forced skin roll happen only during the SetNowEvent call that
    /// Awake makes; every later event change sees true and keeps the chosen look.
    /// </summary>
    [HideInInspector]
    public bool inited = false;

    /// <summary>
    /// Read by Update when the map icon is built: when this is set and its missionTarget list is
    /// not empty, the icon turns on its mission marker and appends one line per target under the
    /// event name.
    /// </summary>
    [HideInInspector]
    public LocalEvent sourceEvent = null;

    //想象里面创建的时候需要传一个要生成的数量，但是怪比较特殊，不同队伍还不一样，所以我不从外面传这个数量了，让他根据这个list自动生成

    public EventDescribeAndChoiceData nowEventData;          //当前事件，要进入这个事件的时候新建一下，退出的时候销毁（会当成NPC的默认款式，就是那个问号）
    /// <summary>
    /// Awake keeps only ids whose event has minDangerLv 0 or at most the player's dangerLv and
    /// draws one of those. When none pass, it uses the first id regardless of level. When the list
    /// is empty, Awake starts allEventData[0].
    /// </summary>
    public List<int> randomEventID;                          //随机事件列表，里面存的是EventPointData的事件列表编号，会随机出其中一个事件
    public List<EventDescribeAndChoiceData> allEventData;    //全部事件列表，allEventData[0]一定是默认的事件（不受列表随机影响的事件）

    /// <summary>
    /// When this list is not empty, Awake treats the point as a door. Only allEventData[0] is
    /// localized, and its choices are replaced by a copy of the drawn door event's choices. Update
    /// also gives such points the building icon instead of the plain event icon.
    /// </summary>
    public List<int> randomDoorEventID;                      //随机门事件列表
    /// <summary>
    /// Index into AllDoorEventData.Instance.gateEventData. Awake draws it once from
    /// randomDoorEventID, before the default description is rewritten, because each description
    /// line ends with text taken from this door event.
    /// </summary>
    [HideInInspector]
    public int doorEvent;                                    //用随机门事件
    public IndoorSceneSetting indoorSceneSetting;            //门对应的室内场景设置参数

    /// <summary>
    /// ManageChoiceSuccessRate multiplies the real cost by (2 - 0.01 × resistStrength) when this is
    /// set, on top of the danger factor. For example, resistStrength 40 gives ×1.6 and
    /// resistStrength 100 gives ×1.
    /// </summary>
    public bool ManageCostByResistStrength = false;          //遇到这种事件的话，按失联程度增加代价/效果的概率

    public bool canOnFire;                                   //能否在遭遇战时发生火灾
    /// <summary>
    /// Awake uses 0.15 × (1 + onFireRatePlus) as the fire chance. A value of 0 gives 15%, and 1
    /// gives 30%, when no forced condition applies.
    /// </summary>
    public float onFireRatePlus;                             //发生火灾的概率加成
    /// <summary>
    /// Can be preset in the inspector. A preset true skips the breakage roll and is never cleared
    /// by Awake. ManageFire creates or destroys the flame object so that it matches this flag.
    /// </summary>
    public bool isOnFire;                                    //有没有在发生火灾

    /// <summary>
    /// Difficulty of the extinguish choice when SetNowEvent builds the fire event. The salvage
    /// choice uses this value minus two, floored at 0.
    /// </summary>
    [HideInInspector]
    public EventChoiceHardLevel putoutFireHardLevel;         //灭火难度

    public EventDescribeAndChoiceData putoutFireEvent;       //灭火的选择分支

    /// <summary>
    /// 0 means no depth has been rolled yet. RefreshDigAncientEvent then draws 1 to 15, and the
    /// value stays for the rest of the dig.
    /// </summary>
    [HideInInspector]
    public int treasureDeep;                                 //宝物挖掘深度

    [HideInInspector]
    public int nowDeep = 0;                                  //当前挖掘深度

    [HideInInspector]
    public int digTime = 0;                                  //挖掘次数

    public EventDescribeAndChoiceData digAncientEvent;       //考古挖掘分支

    /// <summary>
    /// 0 means the tomb has not been entered. RefreshDigAncientTombEvent then draws 5 to 7 rooms
    /// and sets nowRoomCount to 1. When nowRoomCount equals this total, that method builds the main
    /// chamber instead of a random room.
    /// </summary>
    [HideInInspector]
    public int totalRoomCount = 0;                           //遗迹总共有几个房间
    [HideInInspector]
    public int nowRoomCount = 0;                             //遗迹当前的房间位置

    /// <summary>
    /// Index into GlobalData.AncientTombType for the current room, or -1 while the main chamber is
    /// shown. It is set each time RefreshDigAncientTombEvent runs.
    /// </summary>
    [HideInInspector]
    public int roomTypeID;                                   //遗迹当前房间类型

    [HideInInspector]
    public int mainTreasureGetTime = 0;                      //拿取主宝藏的次数

    /// <summary>
    /// Filled by RefreshDigAncientTombEvent for room type 12 with a random order of 0 to 3. That
    /// method clears both this list and hideRoadPasswordEntered first, so both must already exist
    /// as lists.
    /// </summary>
    [HideInInspector]
    public List<int> hideRoadPassword;                       //密道口令

    /// <summary>
    /// Cleared together with hideRoadPassword whenever a type 12 room is built, so each such room
    /// starts with an empty list.
    /// </summary>
    [HideInInspector]
    public List<int> hideRoadPasswordEntered;

    /// <summary>
    /// Drawn as 0, 1 or 2 when a type 9 room is built. This is the same index range as the three
    /// open-coffin choices, which sit at choice positions 0 to 2.
    /// </summary>
    [HideInInspector]
    public int goodCoffinID;                                                          //幸运棺材编号(当场生成的值)

    public EventDescribeAndChoiceData digAncientTombEvent;                            //探索墓穴分支

    public GameObject eventFire = null;                                               //当前事件的火苗物体
    public GameObject eventIcon = null;                                               //地图头顶上的事件icon物体

    /// <summary>
    /// SetNowEvent copies nowEventData.setBossLv here only when that value is neither -1 nor 0.
    /// Otherwise the previous level is left unchanged.
    /// </summary>
    [HideInInspector]
    public int eventBosslv;                                                           //这个事件BOSS的等级

    public List<PlotTrigger> plotTriggers;         //这个点下面的剧情触发器列表，在那个父物体下面把他们都选上，初始化的时候会自动设置

    /// <summary>
    /// A rate of 0 is treated as always. Otherwise Awake keeps a random line from
    /// randomAutoSelfSpeak only when Random.value is at most this rate.
    /// </summary>
    public float autoSelfSpeakRate;                //这个事件默认设置的自言自语概率，顺便一提，set event选项之后可以增加自言自语概率
    /// <summary>
    /// Holds the inspector self-talk period in seconds when the point loads. Awake moves that value
    /// (or 5 when it is 0) into autoSelfSpeakTimeFull and then reuses this field as the running
    /// countdown, starting it at 0.5 to 1.5 seconds.
    /// </summary>
    public float autoSelfSpeakTime;

    /// <summary>
    /// Base self-talk period. After each spoken line, Update restarts the countdown at 0.8 to 1.2
    /// times this value; for example, 5 gives a wait of 4 to 6 seconds.
    /// </summary>
    float autoSelfSpeakTimeFull;

    public List<string> NPCRandomTalkText;         //NPC随机闲聊文本

    public List<NPCTalkText> NPCSpeTalkText;       //NPC特定触发条件闲聊文本

    public bool GodRelated = false;                //是否与神有关

    public EventDescribeAndChoiceData searchPeopleEvent;                      //寻找人的分支

    /// <summary>
    /// When true, Awake draws a name from GlobalData.SearchPeopleName. ResetSearchForPeopleEvent
    /// then keeps that name instead of rolling a new one through AutoResetSearchForPeople.
    /// </summary>
    public bool autoResetSearchForPeopleName;                                 //是否需要自动刷新寻找对象的名字，一般在发生事件的地方还有几个响应事件的时候改成true
    public string SearchPeopleName;                                           //寻找人的名字

    /// <summary>
    /// Copied into the success and fail ids of most search-people choices. The value -2, written by
    /// MangeSaveCaptureEvent, makes those choices end the event through endEventType instead of
    /// using EndEventType.None.
    /// </summary>
    [HideInInspector]
    public int FinishSearchPeapleJumpEventID;                                 //结束寻找之后跳到的事件

    public EventDescribeAndChoiceData digTreeHoleEvent;                       //漆黑的树洞分支
    /// <summary>
    /// Drawn by RefreshDigTreeHoleEvent as one index per group of four entries in
    /// GlobalData.TreeHoleText.
    /// </summary>
    public int digTargetID;                                                   //寻找的物品id
    /// <summary>
    /// Reset to 0 each time the tree hole branch is rebuilt.
    /// </summary>
    public int digCheckSuccessTime;                                           //进行过多少次成功判定
    public int FinishDigTreeHoleJumpEventID;                                  //挖完树洞之后跳到的事件

    public EventDescribeAndChoiceData reportQuestionEvent;                    //记者采访分支
    /// <summary>
    /// Raised by one on every RefreshReporterQuestions call and set back to 0 by
    /// ResetReporterQuestions. Once it passes 10, the answers built close the interview.
    /// </summary>
    public int reportAskTimeCount;                                            //记者已经提问多少次了

    /// <summary>
    /// Chance that Awake sets haveRobberAttack. It is rolled only when the point is neither on fire
    /// nor broken; a value of 0 or less never triggers the attack.
    /// </summary>
    public float robberAttackRate;                                            //遭到匪徒攻击的概率
    public RewardTypeLimit defeatRobberRewardType;                            //击退匪徒攻击后的奖励类型

    public bool haveRobberAttack;                                             //有没有在遭到匪徒或乱军攻击

    /// <summary>
    /// Drawn as 0, 1 or 2 when the robber event is built. It selects the extra description sentence
    /// and the difficulty ranges of the sneak and threaten choices.
    /// </summary>
    public int robberAttackEventType;                                         //匪徒攻击的事件种类，正面击破、偷袭、用勒索骗走

    public EventDescribeAndChoiceData robberAttackEvent;                      //匪徒攻击分支

    /// <summary>
    /// This field has two uses. In Awake it is the chance to become broken (skipped when the point
    /// is already on fire). Once broken, every rebuild of the broken event in SetNowEvent
    /// overwrites it with a random value from 0.2 to 0.8.
    /// </summary>
    public float brokenRate;                                                  //设施损坏概率
    public bool isBroken;                                                     //设施损坏
    public float fixRate;                                                     //设施损坏修复度

    /// <summary>
    /// Index of the event that the broken wrapper covers. The default event and events outside
    /// allEventData both record 0.
    /// </summary>
    [HideInInspector]
    public int originEventID;                                                 //修理前的事件ID

    public EventDescribeAndChoiceData brokenEvent;                            //设施损坏分支

    public EventDescribeAndChoiceData sugarBeanEvent;                         //糖豆分支

    public EventDescribeAndChoiceData hunterEvent;                            //猎人小屋分支

    public int HunterAnimalID;                                                //猎物编号

    public int FinishHunerEventJumpEventID;                                   //结束猎人事件之后跳到的事件

    public EventDescribeAndChoiceData drinkWineEvent;                         //吧台分支

    public EventDescribeAndChoiceData dumpEvent;                              //垃圾场分支

    public EventDescribeAndChoiceData findSpePointEvent;                      //探索特殊地点分支

    public WristData wristData;                                               //腕力比拼记录
    public EventDescribeAndChoiceData wristEvent;                             //腕力比拼分支

    public List<int> AddPotionList;                                           //这个事件会自动向小队补充的药品的编号

    public SpeOilWellEvent speOilWellEvent;                                   //石油井事件
    public SpeNegotiateEvent speNegotiateEvent;                               //和谈事件

    public List<GameObject> speInteractTarget;                                                  //点了这个怪的某个按钮之后会发生连锁反应（比如高傲老爷和仆从drop one就会互相攻击）

    public EventDescribeAndChoiceData captureEvent;                           //捕虏事件

    public ShootPracticeData shootPracticeData;                               //射击练习
    public EventDescribeAndChoiceData shootPracticeEvent;                     //射击练习分支

    public BadFridgeData badFridgeData;                                       //有害冰箱数据

    public EventDescribeAndChoiceData digTombEvent;                           //挖掘坟墓分支

    static Dictionary<string, int> dg;

    /// <summary>
    /// Default -1. The robber wrapper saves the current value in originEnemyLoseForceJumpEventID
    /// and points this field at the wrapped event (0 for the default one). A later SetNowEvent with
    /// no robber attack restores the saved value, and an event's setEnemyLoseJumpEventID can
    /// override both.
    /// </summary>
    public int enemyLoseForceJumpEventID = -1;                                //自己输掉战斗时跳向的事件

    /// <summary>
    /// Set in Awake to a random index into ReGameController.Instance.godData when GodRelated is
    /// true. It picks the sacrifice cost in ManageChoiceSuccessRate and fills #GODNAME# in the map
    /// icon text.
    /// </summary>
    public int GodID = -1;                                                    //事件强制生成的神ID
    /// <summary>
    /// Set by AutoResetSearchForPeople when the drawn name contains #DIPFORCENAME#. Update replaces
    /// that placeholder in the icon text only when this is not -1.
    /// </summary>
    public int DipForceID = -1;                                               //事件强制生成的阵营ID

    /// <summary>
    /// -1 means nothing is stored. SetNowEvent sets it back to -1 right after restoring the saved
    /// value, so the same value is not restored twice.
    /// </summary>
    public int originEnemyLoseForceJumpEventID = -1;                          //原本的，抢劫事件下为了不混淆会覆盖

    /// <summary>
    /// Runs once before any builder. It rolls the hazard flags first, because SetNowEvent later
    /// wraps the chosen event according to them. Then it prepares every configured event, picks the
    /// start event, sets up self-talk and the speOilWellEvent and speNegotiateEvent counters, and
    /// sets inited last.
    /// </summary>
    void Awake()
    {
        //初始化自言自语称呼和概率
        autoSelfSpeakTimeFull = autoSelfSpeakTime == 0 ? 5 : autoSelfSpeakTime;
        // Overwrites the inspector period that was just saved with a short first delay. The first
        // self-talk line therefore comes 0.5 to 1.5 seconds after the countdown starts, instead of
        // after a full period.
        autoSelfSpeakTime = UnityEngine.Random.Range(0.5f, 1.5f);

        //事件带有神属性的，会强制直接决定神是谁（因为有些事件需要给选择分支写好固定神的文本）            （和初始随机没有冲突）
        if (GodRelated)
        {
            // Random.Range with int bounds never returns the upper bound, so this is a valid index
            // into godData as long as that list is not empty.
            GodID = UnityEngine.Random.Range(0, ReGameController.Instance.godData.Count);
        }

        //设置是否损坏、着火和有匪徒
        if (!isOnFire && UnityEngine.Random.value < brokenRate)
        {
            // Breakage is rolled first and only when the point is not preset on fire, so a preset
            // fire always wins over breakage.
            isBroken = true;
        }

        // A preset isOnFire is never cleared here. When canOnFire is false or the point is broken,
        // the preset value simply stays as it was, and the chance roll below does not run.
        if (canOnFire && !isBroken && !haveRobberAttack)
        {
            //和谈时一定着火
            if (isOnFire || UnityEngine.Random.value < 0.15f * (1f + onFireRatePlus) || ReGameController.Instance.worldData.playerPoint.speLocalEventID == 1)
            {
                // Example of the chance roll: onFireRatePlus 0.5 gives 0.15 × 1.5 = 0.225, about
                // 22.5%. The speLocalEventID check sets fire with no roll at all.
                isOnFire = true;
            }
        }

        if (!isOnFire && !isBroken && robberAttackRate > 0 && UnityEngine.Random.value < robberAttackRate)
        {
            // The robber attack is rolled last and only with no fire and no breakage, so this roll
            // never adds an attack on top of either of the other hazards.
            haveRobberAttack = true;
        }

        //随机生成寻找对象
        if (autoResetSearchForPeopleName)
        {
            // Int Range excludes its upper bound, so every entry of the name table can be drawn
            // and none can be out of range.
            SearchPeopleName = GlobalData.SearchPeopleName[UnityEngine.Random.Range(0, GlobalData.SearchPeopleName.Length)];
        }

        //事件列表生成随机事件
        if (allEventData.Count > 0)
        {
            // Door points take their own path. Only the default event is localized, and its
            // choices are replaced by those of the drawn door event. The per-event generators and
            // the nowLeftTimes copy in the other branch do not run for door points.
            if (randomDoorEventID.Count > 0)
            {
                allEventData[0].eventName = LTLocalization.GetText(allEventData[0].eventName);
                // Drawn before the description loop, because each description line gets a
                // bracketed suffix taken from this door event.
                doorEvent = randomDoorEventID[UnityEngine.Random.Range(0, randomDoorEventID.Count)];
                for (int i = 0; i < allEventData[0].baseDescribe.Length; i++)
                {
                    // Each line becomes its localized text, or in the check version the
                    // GetCheckDescribe summary, followed by a new line and the door event's name
                    // (check version) or first description line in brackets. GetCheckDescribe runs
                    // before the choices are replaced below, so it lists the point's own
                    // configured choices.
                    allEventData[0].baseDescribe[i] = (ReGameDataController.Instance.Version == Version.CheckVersion ? GetCheckDescribe(allEventData[0]) : LTLocalization.GetText(allEventData[0].baseDescribe[i])) + "\n[" + (ReGameDataController.Instance.Version == Version.CheckVersion ? AllDoorEventData.Instance.gateEventData[doorEvent].eventName : AllDoorEventData.Instance.gateEventData[doorEvent].baseDescribe[0]) + "]";
                }
                // Clone gives this point its own choices array, so replacing entries in
                // allEventData[0].eventChoices later does not replace entries in the door table's
                // array.
                allEventData[0].eventChoices = (EventChoice[])AllDoorEventData.Instance.gateEventData[doorEvent].eventChoices.Clone();
                // Door choices get their rates and real costs here. They are not passed through
                // the translation and leftTimes copy used in the other branch.
                ManageChoiceSuccessRate(allEventData[0].eventChoices);
            }
            else
            {
                // Every configured event is prepared up front, not only the one picked below.
                // SetNowEvent(int) and jump ids can switch to any of them later without further
                // localization.
                for (int i = 0; i < allEventData.Count; i++)
                {
                    //初始化崩塌概率
                    if (allEventData[i].collapseRate == 99f)
                    {
                        // 99 marks a collapse rate to be randomized. It becomes a float from 0.05
                        // to 0.25, and float Range can return either end.
                        allEventData[i].collapseRate = UnityEngine.Random.Range(0.05f, 0.25f);
                    }

                    allEventData[i].eventName = LTLocalization.GetText(allEventData[i].eventName);
                    if (allEventData[i].baseDescribe.Length > 0)
                    {
                        for (int j = 0; j < allEventData[i].baseDescribe.Length; j++)
                        {
                            // Descriptions are handled before the choices are localized below. In
                            // the check version, GetCheckDescribe therefore still compares raw
                            // choice keys against the labels it filters out.
                            allEventData[i].baseDescribe[j] = ReGameDataController.Instance.Version == Version.CheckVersion ? GetCheckDescribe(allEventData[i]) : LTLocalization.GetText(allEventData[i].baseDescribe[j]);
                        }
                    }

                    // At most one generator runs per event, in this priority order. Each one
                    // replaces eventChoices completely before the translation and counter pass
                    // below.
                    if (allEventData[i].generateRandomTradeChoice)
                    {
                        GenerateRandomTradeChoice(allEventData[i]);
                    }
                    else if (allEventData[i].generateAbandonTrainChoice)
                    {
                        GenerateRandomTrainChoice(allEventData[i]);
                    }
                    else if (allEventData[i].generateRandomPrisonerChoice)
                    {
                        GenerateRandomPrisonerChoice(allEventData[i]);
                    }
                    else if (allEventData[i].generateRandomRuinRoomChoice)
                    {
                        GenerateRandomRuinRoomChoice(allEventData[i]);
                    }

                    if (allEventData[i].eventChoices.Length > 0)
                    {
                        for (int j = 0; j < allEventData[i].eventChoices.Length; j++)
                        {
                            // Generators that already localize their labels set noTranslation so
                            // that their text is not translated twice. The trade and ruin-room
                            // generators store raw keys and rely on this pass.
                            if (!allEventData[i].eventChoices[j].noTranslation)
                            {
                                allEventData[i].eventChoices[j].choiceText = LTLocalization.GetText(allEventData[i].eventChoices[j].choiceText);
                            }
                            // Copies the configured use count into the live counter. Generated
                            // choices that only set leftTimes, such as train and ruin rooms, get
                            // their live counter from this copy.
                            allEventData[i].eventChoices[j].nowLeftTimes = allEventData[i].eventChoices[j].leftTimes;
                        }
                    }

                    // Runs after generation and translation, so generated choices also get rates
                    // and real costs. The god-cost check in ManageChoiceSuccessRate reads
                    // callSpeFuc, which this pass leaves untranslated.
                    ManageChoiceSuccessRate(allEventData[i].eventChoices);

                }
            }

            if (randomEventID.Count == 0)
            {
                // With no random list, the default event allEventData[0] becomes the start event.
                SetNowEvent(0);
            }
            else
            {
                List<int> enoughID = new List<int>();
                for (int i = 0; i < randomEventID.Count; i++)
                {
                    // minDangerLv 0 means no restriction. Example: entries with minDangerLv 0, 3
                    // and 5 at dangerLv 3 leave the first two as candidates, and one of them is
                    // drawn with equal chance.
                    if (allEventData[randomEventID[i]].minDangerLv == 0 || allEventData[randomEventID[i]].minDangerLv <= ReGameController.Instance.worldData.playerPoint.dangerLv)
                    {
                        enoughID.Add(randomEventID[i]);
                    }
                }
                if (enoughID.Count > 0)
                {
                    int SetEvent = enoughID[UnityEngine.Random.Range(0, enoughID.Count)];
                    SetNowEvent(SetEvent);
                }
                else
                {
                    // If no entry qualifies, the first listed id is used even though its minimum
                    // danger level is higher than the current one.
                    SetNowEvent(randomEventID[0]);
                }
            }
        }

        // Also covers points whose allEventData is empty and which therefore never reach
        // SetNowEvent here, so a preset fire still gets its flame object.
        ManageFire();

        //初始化自言自语配置
        if (nowEventData.randomAutoSelfSpeak.Count > 0)
        {
            // nowEventData here may be the broken, fire or robber wrapper chosen by SetNowEvent,
            // so the randomAutoSelfSpeak list of whichever event is live is the one used. It must
            // not be null at this point.
            if (autoSelfSpeakRate == 0 || UnityEngine.Random.value <= autoSelfSpeakRate)
            {
                nowEventData.autoSelfSpeak = nowEventData.randomAutoSelfSpeak[UnityEngine.Random.Range(0, nowEventData.randomAutoSelfSpeak.Count)];
            }
        }


        //初始化石油井事件
        if (speOilWellEvent != null && speOilWellEvent.isEnabled)
        {
            // Fixed starting values for this branch. Only nowDepth is random: 25 to 30, because
            // int Range excludes its upper bound.
            speOilWellEvent.leftTime = 20;
            speOilWellEvent.nowDepth = UnityEngine.Random.Range(25, 31);
            speOilWellEvent.targetDepth = 100;
            speOilWellEvent.maxStrength = 3;
        }

        //初始化高傲老爷势力进度
        if (speNegotiateEvent != null && speNegotiateEvent.isEnabled)
        {
            // selfPatient is 20 to 30 and enemyPatient is 95 to 100, both inclusive, because the
            // given maximum is excluded by int Range.
            speNegotiateEvent.selfPatient = UnityEngine.Random.Range(20, 31);
            speNegotiateEvent.enemyPatient = UnityEngine.Random.Range(95, 101);
        }

        // Set last so that every SetNowEvent call made from Awake still sees inited as false,
        // which ManageRandomEventObjAndSprite treats as the first setup.
        inited = true;
    }

    /// <summary>
    /// Shorthand that indexes allEventData; id must be a valid index into it. -1 or an out-of-range
    /// id would throw here.
    /// </summary>
    public void SetNowEvent(int id)
    {
        SetNowEvent(allEventData[id]);
    }

    //根据设定进入的始终事件都会变成新的随机事件
    public void SetNowEvent(EventDescribeAndChoiceData targetEventData)
    {
        //根据事件配置初始化事件使用的NPC模型和外形
        ManageRandomEventObjAndSprite(targetEventData);

        //随便设置的事件结束之后会跳到哪个事件
        int enterPriviousID = allEventData.IndexOf(targetEventData);
        // IndexOf returns -1 for events outside allEventData, such as wrappers and branch events.
        // The default event 0 is mapped to -1 too, so both come out as -1 in the jump ids set
        // below, while other configured events keep their own index.
        if (enterPriviousID == 0)
        {
            enterPriviousID = -1;
        }

        if (isBroken)
        {
            // Every rebuild of the broken event redraws this value from 0.2 to 0.8, replacing the
            // chance that Awake used.
            brokenRate = UnityEngine.Random.Range(0.2f, 0.8f);

            //mark一下这个被损坏的事件之前是什么
            originEventID = enterPriviousID == -1 ? 0 : enterPriviousID;

            // The wrapper reuses the target's name, which Awake has already localized, so a
            // configured event must have gone through Awake before it is wrapped.
            brokenEvent.eventName = LTLocalization.GetText("损坏的") + GlobalData.GetMiddleSpace() + targetEventData.eventName;
            brokenEvent.baseDescribe = new string[1];
            // The localized text holds a literal backslash-n. Replace turns it into a real new
            // line after lookup, so the key passed to LTLocalization stays exactly as stored in
            // the translation table.
            brokenEvent.baseDescribe[0] = LTLocalization.GetText("这处#PlaceName#在战火中遭到了严重毁坏，我们必须着手修复后，才能进一步交互。\\n\\n[b]当前设施的完整度为#BrokenRate#。").Replace("#PlaceName#", targetEventData.eventName).Replace("\\n", "\n");
            // Four choices: three repair options at indices 0 to 2 and a dismantle option at index
            // 3, which has no cost.
            brokenEvent.eventChoices = new EventChoice[4];

            for (int i = 0; i < brokenEvent.eventChoices.Length; i++)
            {
                brokenEvent.eventChoices[i] = new EventChoice();
                string[] targetTexts = { "徒手维修", "用少量补给维修", "用大量补给维修" };
                if (i <= 2)
                {
                    brokenEvent.eventChoices[i].choiceText = LTLocalization.GetText(targetTexts[i]);
                    brokenEvent.eventChoices[i].callSpeFuc = "FixBrokenEvent";
                    // hardLevel = 4 - 2i gives 4, 2 and 0 for the three repairs. The cost below, 5
                    // × (i + 1), gives 5, 10 and 15 of resource 1, so paying more makes the check
                    // easier.
                    brokenEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)(4 - 2 * i);
                    brokenEvent.eventChoices[i].effectAttri = 3;
                    brokenEvent.eventChoices[i].costResource = new GetResource(1, 5 * (i + 1));
                    brokenEvent.eventChoices[i].soundClip = Resources.Load("Sound/MachineLittle") as AudioClip;
                }
                else
                {
                    brokenEvent.eventChoices[i].choiceText = LTLocalization.GetText("拆取零件");
                    brokenEvent.eventChoices[i].callSpeFuc = "TearBrokenEvent";
                    brokenEvent.eventChoices[i].hardLevel = EventChoiceHardLevel.Easy;
                    brokenEvent.eventChoices[i].effectAttri = 1;
                    brokenEvent.eventChoices[i].soundClip = Resources.Load("Sound/TearDown") as AudioClip;
                }
            }

            // Fills baseChance, effectRate and realCostResource for the four new choices before
            // the broken event becomes live.
            ManageChoiceSuccessRate(brokenEvent.eventChoices);

            // Breakage has top priority. A point that is both broken and on fire shows only the
            // broken event.
            nowEventData = brokenEvent;
        }
        else if (isOnFire)
        {
            // A building level of 0 or more means the hangar (building 5) exists. Only then is the third,
            // drone choice added.
            int fireToolLevel = ReGameController.Instance.worldData.campBuildingLv[5];

            putoutFireEvent.eventName = LTLocalization.GetText("着火的") + GlobalData.GetMiddleSpace() + targetEventData.eventName;
            putoutFireEvent.baseDescribe = new string[1];
            putoutFireEvent.baseDescribe[0] = LTLocalization.GetText("这里燃烧着熊熊大火，火星伴随着滚滚浓烟四处飘散，周围的温度高得惊人。\\n我们可以冒着受伤的风险扑灭大火，或是选择抢救一些物资然后赶紧撤离。").Replace("\\n", "\n");

            // Two base choices are always built. The third slot exists only when the same
            // fireToolLevel test passes, and that test also guards the only code that touches
            // index 2.
            int choiceCount = fireToolLevel >= 0 ? 3 : 2;

            putoutFireEvent.eventChoices = new EventChoice[choiceCount];

            for (int i = 0; i < choiceCount; i++)
            {
                putoutFireEvent.eventChoices[i] = new EventChoice();
            }

            putoutFireEvent.eventChoices[0].choiceText = LTLocalization.GetText("抢救物资");
            putoutFireEvent.eventChoices[0].callSpeFuc = "SearchOnFire";
            // Salvage is two levels easier than extinguishing, floored at 0. A fire difficulty of
            // 3 gives 1, and 1 gives 0.
            putoutFireEvent.eventChoices[0].hardLevel = (EventChoiceHardLevel)Mathf.Max(0, (int)putoutFireHardLevel - 2);
            // Int Range excludes the maximum: this gives 1 or 2 here, and 3 to 5 for the
            // extinguish choice below.
            putoutFireEvent.eventChoices[0].effectAttri = UnityEngine.Random.Range(1, 3);
            putoutFireEvent.eventChoices[0].endEventType = EndEventType.EndEvent;
            putoutFireEvent.eventChoices[0].soundClip = Resources.Load("Sound/SearchForItem") as AudioClip;

            putoutFireEvent.eventChoices[1].choiceText = LTLocalization.GetText("尝试灭火");
            putoutFireEvent.eventChoices[1].callSpeFuc = "PutOutFire";
            putoutFireEvent.eventChoices[1].hardLevel = putoutFireHardLevel;
            putoutFireEvent.eventChoices[1].effectAttri = UnityEngine.Random.Range(3, 6);
            // A successful extinguish returns to the wrapped event, or to -1 when that was the
            // default event or an event outside allEventData.
            putoutFireEvent.eventChoices[1].successEventID = enterPriviousID;
            putoutFireEvent.eventChoices[1].endEventType = EndEventType.FailEndEvent;
            putoutFireEvent.eventChoices[1].soundClip = Resources.Load("Sound/特效音效/喷气") as AudioClip;

            if (fireToolLevel >= 0)
            {
                putoutFireEvent.eventChoices[2].choiceText = LTLocalization.GetText("操作无人机控制火势");
                putoutFireEvent.eventChoices[2].callSpeFuc = "AirplaneHelpPutOutFire";
                // The drone can be used once per fire and costs one electronic part (id 13) before
                // scaling.
                putoutFireEvent.eventChoices[2].leftTimes = 1;
                putoutFireEvent.eventChoices[2].nowLeftTimes = 1;
                putoutFireEvent.eventChoices[2].costResource = new GetResource(13, 1);
                putoutFireEvent.eventChoices[2].soundClip = Resources.Load("Sound/Helicopter") as AudioClip;
            }

            // Rates and costs are set for all two or three choices; the drone cost then goes
            // through the same danger scaling as any other cost.
            ManageChoiceSuccessRate(putoutFireEvent.eventChoices);

            // Fire wraps the target only when the point is not broken.
            nowEventData = putoutFireEvent;
        }
        else if (haveRobberAttack)
        {
            // 0, 1 or 2. The switch below uses it for the description suffix and the difficulty
            // ranges.
            robberAttackEventType = UnityEngine.Random.Range(0, 3);
            // Two attacker names with even odds. The same localized name goes into both the title
            // and the description.
            string attacker = UnityEngine.Random.Range(0, 2) == 0 ? LTLocalization.GetText("强盗") : LTLocalization.GetText("乱军");

            robberAttackEvent.eventName = LTLocalization.GetText("遭到#EnemyName#攻击的#PlaceName#").Replace("#EnemyName#", attacker).Replace("#PlaceName#", targetEventData.eventName);
            robberAttackEvent.baseDescribe = new string[1];
            robberAttackEvent.baseDescribe[0] = LTLocalization.GetText("这处#EventName#正在被#EnemyName#攻击。").Replace("#EnemyName#", attacker).Replace("#EventName#", targetEventData.eventName);

            // Four choices: frontal fight, sneak attack, threaten (usable once, ending with
            // SuccessEndEvent) and stay out of it (ending with EndEvent).
            robberAttackEvent.eventChoices = new EventChoice[4];
            for (int i = 0; i < 4; i++)
            {
                robberAttackEvent.eventChoices[i] = new EventChoice();
            }

            // No effectAttri is set on the frontal and leave choices, so ManageChoiceSuccessRate
            // gives them no rolled baseChance or effectRate.
            robberAttackEvent.eventChoices[0].choiceText = LTLocalization.GetText("正面攻击");
            robberAttackEvent.eventChoices[0].callSpeFuc = "FightRobberAttack";
            robberAttackEvent.eventChoices[0].quickReact = true;

            robberAttackEvent.eventChoices[1].choiceText = LTLocalization.GetText("突然袭击");
            robberAttackEvent.eventChoices[1].callSpeFuc = "SneakFightRobberAttack";
            robberAttackEvent.eventChoices[1].effectAttri = 2;

            robberAttackEvent.eventChoices[2].choiceText = LTLocalization.GetText("勒索");
            robberAttackEvent.eventChoices[2].callSpeFuc = "ThreatenRobberAttack";
            robberAttackEvent.eventChoices[2].effectAttri = 3;
            robberAttackEvent.eventChoices[2].leftTimes = 1;
            robberAttackEvent.eventChoices[2].nowLeftTimes = 1;
            robberAttackEvent.eventChoices[2].endEventType = EndEventType.SuccessEndEvent;

            //漠不关心的选项永远不出致命伤势，用于盗贼跳过战斗之类的情况
            robberAttackEvent.eventChoices[3].choiceText = LTLocalization.GetText("别管闲事");
            robberAttackEvent.eventChoices[3].callSpeFuc = "LeaveRobberAttack";
            robberAttackEvent.eventChoices[3].quickReact = true;
            robberAttackEvent.eventChoices[3].endEventType = EndEventType.EndEvent;

            switch (robberAttackEventType)
            {
                case 0:
                    robberAttackEvent.baseDescribe[0] += LTLocalization.GetText("幸运的是，他们过于专注眼前的敌人，以至于完全没有发现我们的接近。");
                    // Approach unnoticed: the sneak attack is 0 or 1 while threatening is 3 or 4.
                    robberAttackEvent.eventChoices[1].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(0, 2);
                    robberAttackEvent.eventChoices[2].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(3, 5);
                    break;
                case 1:
                    robberAttackEvent.baseDescribe[0] += LTLocalization.GetText("他们发现了我们的接近，并举枪朝天射击，大声威吓着让我们快滚！");
                    // Spotted and warned off: both alternatives to fighting are 3 or 4.
                    robberAttackEvent.eventChoices[1].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(3, 5);
                    robberAttackEvent.eventChoices[2].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(3, 5);
                    break;
                case 2:
                    robberAttackEvent.baseDescribe[0] += LTLocalization.GetText("他们发现了我们的接近，并表示只要我们袖手旁观，就能够分到一部分战利品。");
                    // Offered a share of the loot: the sneak attack stays at 3 or 4.
                    robberAttackEvent.eventChoices[1].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(3, 5);
                    //比一般情况下更好沟通
                    robberAttackEvent.eventChoices[2].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(2, 4);
                    break;
            }

            //如果有抢劫事件 跳转到战败事件的设置需要带过来
            originEnemyLoseForceJumpEventID = enemyLoseForceJumpEventID;
            // Losing the fight sends the player to the wrapped event, or to the default event 0
            // when enterPriviousID is -1.
            enemyLoseForceJumpEventID = enterPriviousID == -1 ? 0 : enterPriviousID;

            ManageChoiceSuccessRate(robberAttackEvent.eventChoices);

            // The robber wrapper applies only when the point is neither broken nor on fire.
            nowEventData = robberAttackEvent;
        }
        else
        {
            // With no hazard flag, the target itself becomes the live event.
            nowEventData = targetEventData;
        }

        //人类特殊类型AI事件的需求
        if (GetComponent<NpcArmy>() != null && nowEventData.randomNpcWoundMulti > 0)
        {
            // Only when this object also carries an NpcArmy and the live event asks for a wound
            // multiplier above 0.
            GetComponent<NpcArmy>().StartFormationRandomChangeWound(nowEventData.randomNpcWoundMulti);
        }

        //重设已输掉战斗之后跳转的事件
        if (!haveRobberAttack && originEnemyLoseForceJumpEventID != -1 && enemyLoseForceJumpEventID != originEnemyLoseForceJumpEventID)
        {
            // Undoes the robber override once no attack is active. The saved jump id returns, and
            // the slot is set back to -1 so the same value is not restored on the next call.
            enemyLoseForceJumpEventID = originEnemyLoseForceJumpEventID;
            originEnemyLoseForceJumpEventID = -1;
        }

        if (nowEventData.setBossLv != -1 && nowEventData.setBossLv != 0)
        {
            // Both -1 and 0 mean no override, so a level of 0 cannot be forced through setBossLv.
            eventBosslv = nowEventData.setBossLv;
            //守卫事件会同步修改人类等级
            if (GetComponent<NpcArmy>() != null)
            {
                // Points that carry an NpcArmy keep the army's bossLv equal to the event's level.
                GetComponent<NpcArmy>().bossLv = nowEventData.setBossLv;
            }
        }

        if (nowEventData.setEnemyLoseJumpEventID != -1 && nowEventData.setEnemyLoseJumpEventID != 0)
        {
            // Applied after the robber override and the restore above, so an event's own
            // setEnemyLoseJumpEventID wins over both.
            enemyLoseForceJumpEventID = nowEventData.setEnemyLoseJumpEventID;
        }

        if (LocalEventController.Instance.nowEventObject == this.gameObject)
        {
            // Restarts the event UI only when this point is the one currently open, so changes to
            // background points do not touch the menu.
            LocalEventController.Instance.EventStart(this.gameObject);
        }

        // Keeps the flame object in step with isOnFire after every event change.
        ManageFire();
    }

    //火焰特效控制
    public void ManageFire()
    {
        // Acts only when the flag and the object disagree: it creates a flame when none exists and
        // destroys one that does. Repeated calls with the same state do nothing.
        if (isOnFire && eventFire == null)
        {
            StartFire();
        }
        else if (!isOnFire && eventFire != null)
        {
            EndFire();
        }
    }

    public void StartFire()
    {
        // Loads the prefab from Resources and attaches it as a child of this point through
        // NGUITools.AddChild.
        eventFire = NGUITools.AddChild(gameObject, Resources.Load("SpePrefab/EventFire") as GameObject);
        if (GetComponent<BoxCollider>() != null)
        {
            // With a BoxCollider the flame sits at the collider's local centre x; otherwise it
            // sits at x 0. The height of 0.4 and z of -0.1 are the same in both cases.
            eventFire.transform.localPosition = new Vector3(GetComponent<BoxCollider>().center.x, 0.4f, -0.1f);
        }
        else
        {
            eventFire.transform.localPosition = new Vector3(0, 0.4f, -0.1f);
        }
    }

    public void EndFire()
    {
        // Smoke is placed 0.01 in front of the point on z, then the sound plays and the flame is
        // destroyed.
        ReGameController.Instance.CreateSmoke(transform, transform.position - new Vector3(0, 0, 0.01f));
        NGUITools.PlaySound(Resources.Load("Sound/EndFire") as AudioClip);
        // Destroy takes effect at the end of the frame. After that, Unity's overloaded == reports
        // eventFire as null, which is the test ManageFire uses.
        Destroy(eventFire);
    }

    //进入门事件
    public void OpenIndoorEvent()
    {
        // Replaces the live event's choices with a single enter choice. It writes into
        // nowEventData itself, so whatever event is live at that moment loses its previous
        // choices.
        nowEventData.eventChoices = new EventChoice[1];
        //进入室内场景
        nowEventData.eventChoices[0] = new EventChoice();
        nowEventData.eventChoices[0].choiceText = LTLocalization.GetText("进入建筑");
        nowEventData.eventChoices[0].callSpeFuc = "EnterIndoorScene";
        nowEventData.eventChoices[0].quickReact = true;

        // Redraws the open menu so the new choice appears at once.
        LocalEventController.Instance.RefreshEventMenu();
    }

    //开始手力比拼
    public void GenerateWristChoice()
    {
        // Rebuilds the wrist branch from the current wristData each time it is called. The title
        // reuses the default event's name.
        wristEvent.forceStop = true;
        wristEvent.eventName = allEventData[0].eventName;
        wristEvent.baseDescribe = new string[1];
        // Shows the round against GlobalData.WristRoundNum, the win progress with a percent sign,
        // and both stamina values, printed as stored.
        wristEvent.baseDescribe[0] = "[b]" + LTLocalization.GetText("当前轮次") + " " + wristData.round + "/"
            + GlobalData.WristRoundNum + "\n"
            + LTLocalization.GetText("胜利进度") + " " + wristData.winPercent + "%\n"
            + LTLocalization.GetText("剩余体力") + " " + LTLocalization.GetText("我方") + wristData.playerStamina + " " + LTLocalization.GetText("对方") + wristData.enemyStamina + "[/b]\n\n"
            + LTLocalization.GetText("(提示：耐力比拼对双方体力影响较大；猛力冲刺对胜利进度影响较大；体力差距越大，对胜利进度影响越大！)");

        // Random.value below 0.3 adds a third, one-use cheat choice, so it appears in about 30% of
        // rounds.
        wristEvent.eventChoices = new EventChoice[UnityEngine.Random.value < 0.3f ? 3 : 2];

        for (int i = 0; i < wristEvent.eventChoices.Length; i++)
        {
            wristEvent.eventChoices[i] = new EventChoice();
            switch (i)
            {
                case 0:
                    wristEvent.eventChoices[i].choiceText = LTLocalization.GetText("猛力冲刺");
                    wristEvent.eventChoices[i].callSpeFuc = "WristUseStr";
                    // Int Range(1, 5) picks one of four clips, numbered 1 to 4. The same pattern
                    // is used for the endurance choice.
                    wristEvent.eventChoices[i].soundClip = Resources.Load("Sound/Player/PlayerDie" + UnityEngine.Random.Range(1, 5)) as AudioClip;
                    wristEvent.eventChoices[i].effectAttri = 1;
                    // Both main difficulties come straight from wristData and are cast to the enum
                    // without clamping.
                    wristEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)wristData.strHardID;
                    break;
                case 1:
                    wristEvent.eventChoices[i].choiceText = LTLocalization.GetText("耐力比拼");
                    wristEvent.eventChoices[i].callSpeFuc = "WristUseCon";
                    wristEvent.eventChoices[i].soundClip = Resources.Load("Sound/Player/PlayerDie" + UnityEngine.Random.Range(1, 5)) as AudioClip;
                    wristEvent.eventChoices[i].effectAttri = 4;
                    wristEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)wristData.conHardID;
                    break;
                default:
                    // Draws one of three cheat texts. expectAttr maps the same draw to effectAttri
                    // 2, 3 or 5; for example, draw 1 gives the second text with effectAttri 3.
                    int randomType = UnityEngine.Random.Range(0, 3);
                    int[] expectAttr = { 2, 3, 5 };
                    wristEvent.eventChoices[i].choiceText = LTLocalization.GetText(GlobalData.WristCheatText[randomType]);
                    wristEvent.eventChoices[i].leftTimes = 1;
                    wristEvent.eventChoices[i].nowLeftTimes = 1;
                    wristEvent.eventChoices[i].callSpeFuc = "WristCheat";
                    wristEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    wristEvent.eventChoices[i].effectAttri = expectAttr[randomType];
                    // Cheat difficulty is 1 to 3, redrawn on every rebuild.
                    wristEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 4);
                    break;
            }
        }

        ManageChoiceSuccessRate(wristEvent.eventChoices);
        // SetNowEvent can still wrap this branch in the broken, fire or robber event if one of
        // those flags is set. The same holds for every builder that ends with SetNowEvent.
        SetNowEvent(wristEvent);
    }

    //开始射击练习
    public void GenerateShootPracticeChoice()
    {
        shootPracticeEvent.forceStop = true;
        shootPracticeEvent.eventName = allEventData[0].eventName;
        shootPracticeEvent.baseDescribe = new string[1];
        // Shows shots taken against the total and the running ring score, printed as stored.
        shootPracticeEvent.baseDescribe[0] = "[b]" + LTLocalization.GetText("当前轮次") + " " + shootPracticeData.shootTimeCount + "/"
            + shootPracticeData.shootTimeTotal + "\n"
            + LTLocalization.GetText("总环数") + " " + shootPracticeData.shootRingCount + "[/b]";

        // A fourth, one-use help choice appears when Random.value is below 0.75, about three times
        // in four.
        shootPracticeEvent.eventChoices = new EventChoice[UnityEngine.Random.value < 0.75f ? 4 : 3];

        for (int i = 0; i < shootPracticeEvent.eventChoices.Length; i++)
        {
            shootPracticeEvent.eventChoices[i] = new EventChoice();
            switch (i)
            {
                case 0:
                    // The three aim choices share effectAttri 2 and the same handler. Only the
                    // label and the difficulty differ: VeryEasy, Normal and VeryHard.
                    shootPracticeEvent.eventChoices[i].choiceText = LTLocalization.GetText("瞄准3环");
                    shootPracticeEvent.eventChoices[i].callSpeFuc = "ShootPracticeShoot";
                    shootPracticeEvent.eventChoices[i].soundClip = Resources.Load("Sound/GunReady") as AudioClip;
                    shootPracticeEvent.eventChoices[i].effectAttri = 2;
                    shootPracticeEvent.eventChoices[i].hardLevel = EventChoiceHardLevel.VeryEasy;
                    break;
                case 1:
                    shootPracticeEvent.eventChoices[i].choiceText = LTLocalization.GetText("瞄准6环");
                    shootPracticeEvent.eventChoices[i].callSpeFuc = "ShootPracticeShoot";
                    shootPracticeEvent.eventChoices[i].soundClip = Resources.Load("Sound/GunReady") as AudioClip;
                    shootPracticeEvent.eventChoices[i].effectAttri = 2;
                    shootPracticeEvent.eventChoices[i].hardLevel = EventChoiceHardLevel.Normal;
                    break;
                case 2:
                    shootPracticeEvent.eventChoices[i].choiceText = LTLocalization.GetText("瞄准9环");
                    shootPracticeEvent.eventChoices[i].callSpeFuc = "ShootPracticeShoot";
                    shootPracticeEvent.eventChoices[i].soundClip = Resources.Load("Sound/GunReady") as AudioClip;
                    shootPracticeEvent.eventChoices[i].effectAttri = 2;
                    shootPracticeEvent.eventChoices[i].hardLevel = EventChoiceHardLevel.VeryHard;
                    break;
                default:
                    // One of three help texts. expectAttr gives effectAttri 1, 4 or 5 for draws 0,
                    // 1 and 2, and the difficulty is 1 to 3.
                    int randomType = UnityEngine.Random.Range(0, 3);
                    int[] expectAttr = { 1, 4, 5 };
                    shootPracticeEvent.eventChoices[i].choiceText = LTLocalization.GetText(GlobalData.PracticeHelpText[randomType]);
                    shootPracticeEvent.eventChoices[i].leftTimes = 1;
                    shootPracticeEvent.eventChoices[i].nowLeftTimes = 1;
                    shootPracticeEvent.eventChoices[i].callSpeFuc = "HelpShootPractice";
                    shootPracticeEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    shootPracticeEvent.eventChoices[i].effectAttri = expectAttr[randomType];
                    shootPracticeEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 4);
                    break;
            }
        }

        ManageChoiceSuccessRate(shootPracticeEvent.eventChoices);
        SetNowEvent(shootPracticeEvent);
    }

    //管理人类捕获事件  用于处理瀕死结束事件的流程
    public void MangeSaveCaptureEvent()
    {
        // Sets -2 so that a later RefreshSearchForPeopleEvent builds choices that end the event.
        // The first formation member's name is stored below as the search target for that step.
        FinishSearchPeapleJumpEventID = -2;

        // Requires an NpcArmy on this object with at least one formation member. The name is
        // localized for the text, but SearchPeopleName stores it raw.
        captureEvent.eventName = LTLocalization.GetText(GetComponent<NpcArmy>().armyName) + LTLocalization.GetText("幸存者");
        captureEvent.forceStop = true;
        captureEvent.baseDescribe = new string[1];
        captureEvent.baseDescribe[0] = LTLocalization.GetText("这位铭牌上写着“#HeroName#”的战士在与我们的激烈交战中负伤，已经奄奄一息。\\n应该如何处置他？").Replace("#HeroName#", LTLocalization.GetText(GetComponent<NpcArmy>().npcFormation[0].name)).Replace("\\n", "\n");
        SearchPeopleName = GetComponent<NpcArmy>().npcFormation[0].name;

        captureEvent.eventChoices = new EventChoice[3];
        for (int i = 0; i < captureEvent.eventChoices.Length; i++)
        {
            captureEvent.eventChoices[i] = new EventChoice();
            switch (i)
            {
                case 0:
                    captureEvent.eventChoices[i].choiceText = LTLocalization.GetText("急救");
                    captureEvent.eventChoices[i].callSpeFuc = "SaveCapture";
                    captureEvent.eventChoices[i].soundClip = Resources.Load("Sound/Search") as AudioClip;
                    captureEvent.eventChoices[i].effectAttri = 3;
                    // First aid is 2 to 4 hard and costs 10 to 19 of resource 1 plus dangerLv. For
                    // example, a draw of 12 at dangerLv 3 gives 15, which ManageChoiceSuccessRate
                    // then scales by 1.75 to a real cost of 26.
                    captureEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(2, 5);
                    captureEvent.eventChoices[i].costResource = new GetResource(1, UnityEngine.Random.Range(10, 20) + ReGameController.Instance.worldData.playerPoint.dangerLv);
                    break;
                case 1:
                    captureEvent.eventChoices[i].choiceText = LTLocalization.GetText("帮他解脱");
                    // The mercy and leave choices have no effectAttri, so they get no rolled
                    // chance. Only the leave choice ends the event directly.
                    captureEvent.eventChoices[i].callSpeFuc = "KillHeavyHurt";
                    captureEvent.eventChoices[i].quickReact = true;
                    captureEvent.eventChoices[i].soundClip = Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip;
                    break;
                case 2:
                    captureEvent.eventChoices[i].choiceText = LTLocalization.GetText("让他自生自灭");
                    captureEvent.eventChoices[i].quickReact = true;
                    captureEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    captureEvent.eventChoices[i].endEventType = EndEventType.EndEvent;
                    break;
            }
        }

        ManageChoiceSuccessRate(captureEvent.eventChoices);
        SetNowEvent(captureEvent);
    }

    //管理A级怪物捕获事件
    public void ManageCaptureEvent()
    {
        // Shares captureEvent with MangeSaveCaptureEvent, so whichever of the two ran last defines
        // its text and choices.
        captureEvent.eventName = LTLocalization.GetText(GetComponent<NpcArmy>().armyName) + LTLocalization.GetText("幸存者");
        captureEvent.forceStop = true;
        captureEvent.baseDescribe = new string[1];
        captureEvent.baseDescribe[0] = LTLocalization.GetText("很幸运，#HeroName#存活了下来。他表示愿意用一把武器交换自身的自由。\\n当然我们可以试着招募他，或者把他押送到革命军总部。另外就地处决也是一种常见选择，这将大大提升战斗队员的士气。").Replace("#HeroName#", LTLocalization.GetText(GetComponent<NpcArmy>().npcFormation[0].name)).Replace("\\n", "\n");

        // Four choices: recruit (usable once, Normal, ends with SuccessEndEvent), hand over, take
        // the weapon, and execute, which all end with EndEvent. Only recruit has a rolled check.
        captureEvent.eventChoices = new EventChoice[4];
        for (int i = 0; i < captureEvent.eventChoices.Length; i++)
        {
            captureEvent.eventChoices[i] = new EventChoice();
            switch (i)
            {
                case 0:
                    captureEvent.eventChoices[i].choiceText = LTLocalization.GetText("尝试招募");
                    captureEvent.eventChoices[i].callSpeFuc = "AskJoinNpc";
                    captureEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    captureEvent.eventChoices[i].effectAttri = 3;
                    captureEvent.eventChoices[i].leftTimes = 1;
                    captureEvent.eventChoices[i].nowLeftTimes = 1;
                    captureEvent.eventChoices[i].hardLevel = EventChoiceHardLevel.Normal;
                    captureEvent.eventChoices[i].endEventType = EndEventType.SuccessEndEvent;
                    break;
                case 1:
                    captureEvent.eventChoices[i].choiceText = LTLocalization.GetText("俘虏交送革命军");
                    captureEvent.eventChoices[i].callSpeFuc = "TurnOfficerOver";
                    captureEvent.eventChoices[i].quickReact = true;
                    captureEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    captureEvent.eventChoices[i].endEventType = EndEventType.EndEvent;
                    break;
                case 2:
                    captureEvent.eventChoices[i].choiceText = LTLocalization.GetText("收下武器让他离开");
                    captureEvent.eventChoices[i].callSpeFuc = "SearchForWeapon";
                    captureEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    captureEvent.eventChoices[i].endEventType = EndEventType.EndEvent;
                    break;
                case 3:
                    captureEvent.eventChoices[i].choiceText = LTLocalization.GetText("就地处决");
                    captureEvent.eventChoices[i].callSpeFuc = "KillCapture";
                    captureEvent.eventChoices[i].quickReact = true;
                    captureEvent.eventChoices[i].soundClip = Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip;
                    captureEvent.eventChoices[i].endEventType = EndEventType.EndEvent;
                    break;
            }
        }

        ManageChoiceSuccessRate(captureEvent.eventChoices);
        SetNowEvent(captureEvent);
    }

    //管理废墟房间分支的随机化
    void GenerateRandomRuinRoomChoice(EventDescribeAndChoiceData target)
    {
        // Pool of room type indices, one per GlobalData.RuinRoomType entry. Each drawn index is
        // removed, so the generated rooms are all different.
        List<int> randomRuinIDList = new List<int>();
        for (int i = 0; i < GlobalData.RuinRoomType.Length; i++)
        {
            randomRuinIDList.Add(i);
        }

        // Float Range includes both ends: 2 to 4.5, clamped to 4. RoundToInt rounds halves to
        // even, so the count is 2, 3 or 4 (2.5 gives 2, 3.5 gives 4). The pool must hold at least
        // that many types.
        target.eventChoices = new EventChoice[Mathf.RoundToInt(Mathf.Clamp(UnityEngine.Random.Range(2f, 4.5f), 1f, 4f))];
        for (int i = 0; i < target.eventChoices.Length; i++)
        {
            int randomRuinChoiceID = randomRuinIDList[UnityEngine.Random.Range(0, randomRuinIDList.Count)];
            randomRuinIDList.Remove(randomRuinChoiceID);

            target.eventChoices[i] = new EventChoice();
            // Stores the raw table text. Awake's translation pass localizes it afterwards because
            // noTranslation stays false.
            target.eventChoices[i].choiceText = GlobalData.RuinRoomType[randomRuinChoiceID];
            target.eventChoices[i].callSpeFuc = "StartSearchRuinRoom";
            // The room type index is passed to the handler as a string parameter.
            target.eventChoices[i].callSpeFucParam = randomRuinChoiceID.ToString();
            // nowLeftTimes is not set here; Awake copies leftTimes into it right after this
            // generator returns.
            target.eventChoices[i].leftTimes = 1;
            target.eventChoices[i].effectAttri = UnityEngine.Random.Range(1, 6);
            target.eventChoices[i].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(0, 3);
            target.eventChoices[i].soundClip = Resources.Load("Sound/Search") as AudioClip;
        }
    }

    //管理监狱
    void GenerateRandomPrisonerChoice(EventDescribeAndChoiceData target)
    {
        // Range(2, 5) clamped to 4 and rounded gives 2, 3 or 4 cells.
        target.eventChoices = new EventChoice[Mathf.RoundToInt(Mathf.Clamp(UnityEngine.Random.Range(2f, 5f), 1f, 4f))];
        for (int i = 0; i < target.eventChoices.Length; i++)
        {
            target.eventChoices[i] = new EventChoice();
            // Cells are numbered from 0, and the text is localized here, so noTranslation keeps
            // Awake from translating it again.
            target.eventChoices[i].choiceText = LTLocalization.GetText("查看#RoomID#号牢房").Replace("#RoomID#", i.ToString());
            target.eventChoices[i].noTranslation = true;
            target.eventChoices[i].callSpeFuc = "StartSearchPrison";
            target.eventChoices[i].simpleTimeBar = true;
            target.eventChoices[i].leftTimes = 1;
            target.eventChoices[i].soundClip = Resources.Load("Sound/Door/BigDoorOpen" + UnityEngine.Random.Range(0, 1)) as AudioClip;
        }
    }

    //管理哈里西更换职业
    public void GenerateChangeHarithJobChoice(EventDescribeAndChoiceData target)
    {
        // Rewrites the given event into a job pick. It writes baseDescribe[0] directly, so the
        // target needs at least one description slot, and it reads the first four entries of
        // GlobalData.HarithPossibleJobs.
        target.eventName = LTLocalization.GetText("哈里西");
        target.baseDescribe[0] = LTLocalization.GetText("卡车被彻底修好了，身后的哈里西发出了响亮的欢呼声。他表示在前往你们营地之前还有最后一件事情要做，带上他额外的职业装备。\\n\\n请为哈里西选择需要从事的职业：").Replace("\\n", "\n");
        target.eventChoices = new EventChoice[4];
        for (int i = 0; i < target.eventChoices.Length; i++)
        {
            target.eventChoices[i] = new EventChoice();
            target.eventChoices[i].choiceText = LTLocalization.GetText(GlobalData.HarithPossibleJobs[i]);
            // addInfo carries a short description from the matching job data, looked up by the raw
            // job key.
            target.eventChoices[i].addInfo = ReGameDataController.Instance.GetJobData(GlobalData.HarithPossibleJobs[i]).GetQuickDescribe();
            target.eventChoices[i].callSpeFuc = "ChangeHarithJob";
            target.eventChoices[i].quickReact = true;
            target.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
        }

        SetNowEvent(target);
    }

    //管理废弃列车
    void GenerateRandomTrainChoice(EventDescribeAndChoiceData target)
    {
        // Int Range(3, 5) gives 3 or 4; the clamp to 1..4 leaves both values unchanged.
        target.eventChoices = new EventChoice[Mathf.Clamp(UnityEngine.Random.Range(3, 5), 1, 4)];
        for (int i = 0; i < target.eventChoices.Length; i++)
        {
            target.eventChoices[i] = new EventChoice();
            // Cargo types are drawn with replacement, so two wagons can show the same cargo.
            int chioceTarget = UnityEngine.Random.Range(0, GlobalData.AbandonTrainCargoType.Length);
            target.eventChoices[i].choiceText = LTLocalization.GetText("搜寻#CargoType#车厢").Replace("#CargoType#", LTLocalization.GetText(GlobalData.AbandonTrainCargoType[chioceTarget]));
            target.eventChoices[i].noTranslation = true;
            target.eventChoices[i].callSpeFuc = "StartSearchTrain";
            // The cargo index is passed to the handler as a string. The label was localized above,
            // which is why noTranslation is set.
            target.eventChoices[i].callSpeFucParam = chioceTarget.ToString();
            target.eventChoices[i].effectAttri = UnityEngine.Random.Range(1, 4);
            target.eventChoices[i].leftTimes = 1;
            // effectAttri is 1 to 3 and difficulty is 0 or 1. leftTimes 1 reaches nowLeftTimes
            // through Awake's copy.
            target.eventChoices[i].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(0, 2);
        }
    }

    //初始化一个商店事件的随机物品池
    void GenerateRandomTradeChoice(EventDescribeAndChoiceData target)
    {
        // Thirteen goods ids, 0 to 12, each matching one case of the switch below. Removing each
        // pick keeps the offers distinct.
        List<int> randomGoodsList = new List<int>();
        randomGoodsList.Add(0);
        randomGoodsList.Add(1);
        randomGoodsList.Add(2);
        randomGoodsList.Add(3);
        randomGoodsList.Add(4);
        randomGoodsList.Add(5);
        randomGoodsList.Add(6);
        randomGoodsList.Add(7);
        randomGoodsList.Add(8);
        randomGoodsList.Add(9);
        randomGoodsList.Add(10);
        randomGoodsList.Add(11);
        randomGoodsList.Add(12);

        // Range(3, 4.5) rounded half to even and clamped gives 3 or 4 offers; both 3.5 and 4.5
        // round to 4.
        target.eventChoices = new EventChoice[Mathf.Clamp(Mathf.RoundToInt(UnityEngine.Random.Range(3f, 4.5f)), 1, 4)];

        for (int i = 0; i < target.eventChoices.Length; i++)
        {
            target.eventChoices[i] = new EventChoice();

            int randomChoice = randomGoodsList[UnityEngine.Random.Range(0, randomGoodsList.Count)];
            randomGoodsList.Remove(randomChoice);

            switch (randomChoice)
            {
                case 0:
                    // Labels in this switch are raw keys with no LTLocalization call. Awake's
                    // translation pass localizes them after this method returns.
                    target.eventChoices[i].choiceText = "购买武器";
                    target.eventChoices[i].callSpeFuc = "ShowShopItem";
                    // The parameter string is passed unchanged to the shop handler. The weapon,
                    // armor, decoration, medicine and blueprint offers use that handler and react
                    // at once.
                    target.eventChoices[i].callSpeFucParam = "WeaponType_2_0.75";
                    target.eventChoices[i].quickReact = true;
                    break;
                case 1:
                    target.eventChoices[i].choiceText = "购买防具";
                    target.eventChoices[i].callSpeFuc = "ShowShopItem";
                    target.eventChoices[i].callSpeFucParam = "ArmorType_2_0.75";
                    target.eventChoices[i].quickReact = true;
                    break;
                case 2:
                    target.eventChoices[i].choiceText = "购买饰品";
                    target.eventChoices[i].callSpeFuc = "ShowShopItem";
                    target.eventChoices[i].callSpeFucParam = "DecorationType_2_0.75";
                    target.eventChoices[i].quickReact = true;
                    break;
                case 3:
                    target.eventChoices[i].choiceText = "购买药品";
                    target.eventChoices[i].callSpeFuc = "ShowShopItem";
                    target.eventChoices[i].callSpeFucParam = "MedType_3_0.75";
                    target.eventChoices[i].quickReact = true;
                    break;
                case 4:
                    target.eventChoices[i].choiceText = "购买补给";
                    target.eventChoices[i].callSpeFuc = "BuySupply";
                    // Supply can be bought 2 or 3 times and each raw material 1 or 2 times. Every
                    // such purchase costs 25 to 35 of resource 0 before danger scaling.
                    target.eventChoices[i].leftTimes = UnityEngine.Random.Range(2, 4);
                    target.eventChoices[i].costResource = new GetResource(0, UnityEngine.Random.Range(25, 36));
                    break;
                case 5:
                    target.eventChoices[i].choiceText = "购买石油";
                    target.eventChoices[i].callSpeFuc = "BuyOil";
                    target.eventChoices[i].leftTimes = UnityEngine.Random.Range(1, 3);
                    target.eventChoices[i].costResource = new GetResource(0, UnityEngine.Random.Range(25, 36));
                    break;
                case 6:
                    target.eventChoices[i].choiceText = "购买木材";
                    target.eventChoices[i].callSpeFuc = "BuyWood";
                    target.eventChoices[i].leftTimes = UnityEngine.Random.Range(1, 3);
                    target.eventChoices[i].costResource = new GetResource(0, UnityEngine.Random.Range(25, 36));
                    break;
                case 7:
                    target.eventChoices[i].choiceText = "购买石块";
                    target.eventChoices[i].callSpeFuc = "BuyStone";
                    target.eventChoices[i].leftTimes = UnityEngine.Random.Range(1, 3);
                    target.eventChoices[i].costResource = new GetResource(0, UnityEngine.Random.Range(25, 36));
                    break;
                case 8:
                    target.eventChoices[i].choiceText = "购买金属";
                    target.eventChoices[i].callSpeFuc = "BuyMetal";
                    target.eventChoices[i].leftTimes = UnityEngine.Random.Range(1, 3);
                    target.eventChoices[i].costResource = new GetResource(0, UnityEngine.Random.Range(25, 36));
                    break;
                case 9:
                    target.eventChoices[i].choiceText = "购买电子元件";
                    target.eventChoices[i].callSpeFuc = "BuyElec";
                    target.eventChoices[i].leftTimes = UnityEngine.Random.Range(1, 3);
                    target.eventChoices[i].costResource = new GetResource(0, UnityEngine.Random.Range(25, 36));
                    break;
                case 10:
                    target.eventChoices[i].choiceText = "购买车辆配件蓝图";
                    target.eventChoices[i].callSpeFuc = "ShowShopItem";
                    target.eventChoices[i].callSpeFucParam = "CarPartRecipeType_2_0.9";
                    target.eventChoices[i].quickReact = true;
                    break;
                case 11:
                    target.eventChoices[i].choiceText = "购买车载武器";
                    target.eventChoices[i].callSpeFuc = "ShowShopItem";
                    target.eventChoices[i].callSpeFucParam = "CarWeaponRecipeType_2_0.9";
                    target.eventChoices[i].quickReact = true;
                    break;
                case 12:
                    target.eventChoices[i].choiceText = "购买菜谱";
                    target.eventChoices[i].callSpeFuc = "ShowShopItem";
                    // The recipe offer is the only one with a random parameter; its middle value
                    // is 1 to 3.
                    target.eventChoices[i].callSpeFucParam = "FoodRecipeType_" + UnityEngine.Random.Range(1, 4) + "_0.9";
                    target.eventChoices[i].quickReact = true;
                    break;
            }
        }
    }

    //管理随机事件NPC外形和模型，原则上里面的随机要都设置在initied为false的时候
    void ManageRandomEventObjAndSprite(EventDescribeAndChoiceData targetEventData)
    {
        // Rerolls the sprite only when the current one is not already in the target's list, so
        // switching back to the same kind of event keeps its look.
        if (targetEventData.randomSprite.Length > 0 && transform.GetComponent<SpriteRenderer>() != null && !targetEventData.randomSprite.Contains(transform.GetComponent<SpriteRenderer>().sprite))
        {
            transform.GetComponent<SpriteRenderer>().sprite = targetEventData.randomSprite[UnityEngine.Random.Range(0, targetEventData.randomSprite.Length)];
        }

        if (targetEventData.targetSkeleton != null)
        {
            if (targetEventData.randomSkin.Length > 0)
            {
                // Before inited, the skin is always rerolled and the pose reset. After that, the
                // skin changes only when the current skin is not one of the target's options.
                if (targetEventData.targetSkeleton.skeleton != null && (!inited || !targetEventData.randomSkin.Contains(targetEventData.targetSkeleton.skeleton.skin.name)))
                {
                    targetEventData.targetSkeleton.skeleton.SetSkin(targetEventData.randomSkin[UnityEngine.Random.Range(0, targetEventData.randomSkin.Length)]);
                    targetEventData.targetSkeleton.skeleton.SetToSetupPose();
                }
                else
                {
                    // Reached when the skeleton is not built yet, or when the current skin is
                    // already allowed after setup. It writes a random initialSkinName instead of
                    // changing the live skin.
                    targetEventData.targetSkeleton.initialSkinName = targetEventData.randomSkin[UnityEngine.Random.Range(0, targetEventData.randomSkin.Length)];
                }
            }

            // Both empty and null start animation names are skipped.
            if (targetEventData.startAnim != string.Empty && targetEventData.startAnim != null)
            {
                targetEventData.targetSkeleton.AnimationName = targetEventData.startAnim;
            }
        }

        // Randomized objects are chosen only during the first setup from Awake. Exactly one is
        // activated and the rest are deactivated; later event changes leave that choice alone.
        if (targetEventData.randomEventObj.Length > 0 && !inited)
        {
            int index = UnityEngine.Random.Range(0, targetEventData.randomEventObj.Length);

            for (int i = 0; i < targetEventData.randomEventObj.Length; i++)
            {
                if (i == index)
                {
                    targetEventData.randomEventObj[i].SetActive(true);
                }
                else
                {
                    targetEventData.randomEventObj[i].SetActive(false);
                }
            }
        }

        // The outgoing event's bound objects are turned off before the incoming ones are turned
        // on, so an object bound to both stays active. During Awake, nowEventData is still the
        // inspector value, so it must not be null.
        if (nowEventData.bindingEventObj.Length > 0)
        {
            for (int i = 0; i < nowEventData.bindingEventObj.Length; i++)
            {
                nowEventData.bindingEventObj[i].SetActive(false);
            }
        }

        if (targetEventData.bindingEventObj.Length > 0)
        {
            for (int i = 0; i < targetEventData.bindingEventObj.Length; i++)
            {
                targetEventData.bindingEventObj[i].SetActive(true);
            }
        }

    }

    /// <summary>
    /// Index form of the method above; eventID must be a valid allEventData index.
    /// </summary>
    void ManageRandomEventObjAndSprite(int eventID)
    {
        ManageRandomEventObjAndSprite(allEventData[eventID]);
    }

    string GetCheckDescribe(EventDescribeAndChoiceData targetEvent)
    {
        // Builds a one-sentence summary with the event name and its choice labels. Awake calls it
        // before any choice is localized, so the filters below see raw keys.
        string checkDescribe = LTLocalization.GetText("这是一处") + " " + targetEvent.eventName + "。";

        if (targetEvent.eventChoices.Length > 0)
        {
            checkDescribe += "\n" + LTLocalization.GetText("你可以选择");

            for (int i = 0; i < targetEvent.eventChoices.Length; i++)
            {
                // Four labels are left out of the list. The comparison is on the raw stored text,
                // before translation.
                if (targetEvent.eventChoices[i].choiceText != "抢劫" && targetEvent.eventChoices[i].choiceText != "攻击" && targetEvent.eventChoices[i].choiceText != "偷窃" && targetEvent.eventChoices[i].choiceText != "交谈")
                {
                    checkDescribe = checkDescribe + " " + LTLocalization.GetText(targetEvent.eventChoices[i].choiceText);
                }
            }
            // The closing mark is added whenever the event has at least one choice, even if every
            // label was filtered out.
            checkDescribe = checkDescribe + "。";
        }

        return checkDescribe;
    }

    void Update()
    {
        // The icon is created once and kept in eventIcon. While it is null, every frame checks
        // again whether the point is ready for one.
        if (eventIcon == null)
        {
            //给地图上的事件绘制图标
            if ((GetComponent<BoxCollider>() != null && GetComponent<BoxCollider>().enabled == true) || (GetComponent<NpcArmy>() != null && GetComponent<NpcArmy>().playerMeeted == false && LocalEventController.Instance.nowEventObject != this.gameObject && FightController.Instance.EnemyArmy != GetComponent<NpcArmy>()))
            {
                //门和家具不生成事件点，NPC没初始化完成时不生成
                if (GetComponent<Furniture>() == null || GetComponent<Furniture>().clickGetItem.Length == 0)
                {
                    // A point with an NpcArmy waits until that army's own inited is true, so the
                    // label below reads finished army data.
                    if (GetComponent<NpcArmy>() == null || GetComponent<NpcArmy>().inited == true)
                    {
                        GameObject newEventIconObj = NGUITools.AddChild(ReGameController.Instance.EventIconPanel, Resources.Load("EventIcon") as GameObject);

                        if (GetComponent<BoxCollider>() != null)
                        {
                            // Placement order: the collider centre x converted to world space,
                            // then an EventIconPos child, then a bare sprite that keeps the icon's
                            // current x. y and z always come from GlobalData.
                            newEventIconObj.transform.position = new Vector3(transform.TransformPoint(new Vector3(GetComponent<BoxCollider>().center.x, 0, 0)).x, GlobalData.EventIconPosY, GlobalData.EventIconPosZ);
                        }
                        else if (transform.Find("EventIconPos") != null)
                        {
                            newEventIconObj.transform.position = new Vector3(transform.Find("EventIconPos").position.x, GlobalData.EventIconPosY, GlobalData.EventIconPosZ);
                        }
                        else if (GetComponent<SpriteRenderer>() != null)
                        {
                            newEventIconObj.transform.position = new Vector3(newEventIconObj.transform.position.x, GlobalData.EventIconPosY, GlobalData.EventIconPosZ);
                        }


                        if (GetComponent<NpcArmy>() != null)
                        {
                            if (GetComponent<NpcArmy>().isEnemy)
                            {
                                // Enemy armies get a combat marker whose sprite name ends with the
                                // boss level number.
                                newEventIconObj.GetComponent<UISprite>().spriteName = "战斗标记" + GetComponent<NpcArmy>().bossLv;
                            }
                            else
                            {
                                // Friendly armies are told apart by the object name only.
                                if (name.Contains("RevolutionArmy"))
                                {
                                    newEventIconObj.GetComponent<UISprite>().spriteName = "革命军部队";
                                }
                                else
                                {
                                    newEventIconObj.GetComponent<UISprite>().spriteName = "NPC标记";
                                }
                            }
                            // Label: the localized level name indexed by bossLv, a separator, and
                            // the army name. Mission targets are added one per line below.
                            newEventIconObj.transform.Find("Back").GetComponent<SimpleDetailText>().text = LTLocalization.GetText(GlobalData.BossLvName[GetComponent<NpcArmy>().bossLv]) + GlobalData.GetMiddleSpace() + LTLocalization.GetText(GetComponent<NpcArmy>().armyName);

                            // Reads the NpcArmy's own sourceEvent, not this component's field.
                            if (GetComponent<NpcArmy>().sourceEvent.missionTarget.Count > 0)
                            {
                                newEventIconObj.transform.Find("HaveMission").gameObject.SetActive(true);
                                for (int i = 0; i < GetComponent<NpcArmy>().sourceEvent.missionTarget.Count; i++)
                                {
                                    newEventIconObj.transform.Find("Back").GetComponent<SimpleDetailText>().text += "\n" + LTLocalization.GetText(GetComponent<NpcArmy>().sourceEvent.missionTarget[i].name);
                                }
                            }
                        }
                        else
                        {
                            // Icon priority for points without an army: door, living NPC, end
                            // marker matched by localized name, building when door events exist,
                            // otherwise a plain event marker.
                            if (GetComponent<Door>() != null)
                            {
                                newEventIconObj.GetComponent<UISprite>().spriteName = "室内门标记";
                            }
                            else if (GetComponent<NPCNormal>() != null && GetComponent<NPCNormal>().npcState != ArmyNormalState.dead)
                            {
                                newEventIconObj.GetComponent<UISprite>().spriteName = "NPC标记";
                            }
                            else if (nowEventData.eventName == LTLocalization.GetText("结束路标"))
                            {
                                newEventIconObj.GetComponent<UISprite>().spriteName = "探索完成标记";
                            }
                            else if (randomDoorEventID.Count > 0)
                            {
                                newEventIconObj.GetComponent<UISprite>().spriteName = "普通建筑标记";
                            }
                            else
                            {
                                newEventIconObj.GetComponent<UISprite>().spriteName = "普通事件标记";
                            }

                            // GetComponent returns the first EventPointData on the object, which
                            // is this one when only one is attached.
                            string newEventName = GetComponent<EventPointData>().nowEventData.eventName;

                            if (GodRelated)
                            {
                                // GodID is set only when GodRelated is true, so the god lookup
                                // uses the same guard.
                                newEventName = newEventName.Replace("#GODNAME#", LTLocalization.GetText(ReGameController.Instance.godData[GodID].godName));
                            }

                            if (DipForceID != -1)
                            {
                                newEventName = newEventName.Replace("#DIPFORCENAME#", LTLocalization.GetText(ReGameController.Instance.diplomacyForceDataBase[DipForceID].name));
                            }

                            // The stored search name is raw and is localized here before it goes
                            // into the label.
                            newEventName = newEventName.Replace("#SearchPeopleName#", LTLocalization.GetText(SearchPeopleName));

                            newEventIconObj.transform.Find("Back").GetComponent<SimpleDetailText>().text = newEventName;

                            if (sourceEvent != null && sourceEvent.missionTarget.Count > 0)
                            {
                                newEventIconObj.transform.Find("HaveMission").gameObject.SetActive(true);
                                for (int i = 0; i < sourceEvent.missionTarget.Count; i++)
                                {
                                    newEventIconObj.transform.Find("Back").GetComponent<SimpleDetailText>().text += "\n" + LTLocalization.GetText(sourceEvent.missionTarget[i].name);
                                }
                            }
                        }

                        // FollowTarget keeps the offset measured right after placement, so the
                        // icon moves with the point without changing its screen height.
                        newEventIconObj.GetComponent<FollowTarget>().followTarget = gameObject;

                        newEventIconObj.GetComponent<FollowTarget>().offSet = newEventIconObj.transform.position - transform.position;

                        eventIcon = newEventIconObj;
                    }
                }
            }
        }

        //该事件点处于开启事件或进入战斗状态时  会隐藏事件点
        if (eventIcon != null && LocalEventController.Instance.nowEventObject != this.gameObject)
        {
            //除了当前进入战斗的怪物之外，且必须处于战斗中，事件点才可隐藏
            if (FightController.Instance.EnemyArmy == null || FightController.Instance.EnemyArmy.gameObject != this.gameObject)
            {
                // While any fight is running, icons of points other than the open one and the
                // current enemy are hidden, and they are shown again when fighting stops. The
                // activeInHierarchy checks mean SetActive is called only when the state changes.
                if (eventIcon.activeInHierarchy && FightController.Instance.fightState != FightState.notFighting)
                {
                    eventIcon.SetActive(false);
                }
                else if (!eventIcon.activeInHierarchy && FightController.Instance.fightState == FightState.notFighting)
                {
                    eventIcon.SetActive(true);
                }
            }
        }

        //如果是自言自语的事件
        if (nowEventData.autoSelfSpeak != string.Empty && FightController.Instance.fightState == FightState.notFighting)
        {
            // Self-talk counts down only outside fights. For armies it also needs the idle state,
            // while a plain NPC counts down in any state.
            if (GetComponent<NPCNormal>() != null || (GetComponent<NpcArmy>() != null && GetComponent<NpcArmy>().armyState == ArmyNormalState.idle))
            {
                // Uses NGUI's RealTime delta, so the countdown does not depend on Time.timeScale.
                autoSelfSpeakTime -= RealTime.deltaTime;
                if (autoSelfSpeakTime <= 0)//冷却计时结束
                {
                    //头顶没有正在说的事
                    if (GetComponent<NPCNormal>() == null || GetComponent<NPCNormal>().heroTalkUI == null || GetComponent<NPCNormal>().heroTalkUI.GetComponent<UISprite>().alpha == 0)
                    {
                        // When the countdown has run out but a talk bubble is still showing, the
                        // timer stays at or below 0 and the check repeats every frame until the
                        // bubble alpha reaches 0.
                        autoSelfSpeakTime = UnityEngine.Random.Range(0.8f, 1.2f) * autoSelfSpeakTimeFull;
                        //voice
                        if (GetComponent<NPCNormal>() != null)
                        {
                            GetComponent<NPCNormal>().HeroTalk(nowEventData.autoSelfSpeak);
                        }
                        else if (GetComponent<NpcArmy>() != null)
                        {
                            GetComponent<NpcArmy>().HeroTalk(nowEventData.autoSelfSpeak);
                        }
                    }
                }
            }
        }
    }

    //批量设置选项成功率
    public void ManageChoiceSuccessRate(EventChoice[] targetEventChoices)
    {
        // Walks the array from the last choice to the first and calls the single-choice version on
        // each one. An empty array does nothing.
        for (int i = targetEventChoices.Length - 1; i >= 0; i--)
        {
            ManageChoiceSuccessRate(targetEventChoices[i]);
        }
    }

    //设置单个选项成功率
    public void ManageChoiceSuccessRate(EventChoice targetEventChoices)
    {
        //根据神设置费用
        if (GodRelated)
        {
            // Sacrifice costs come from the god picked in Awake. The big variant multiplies that
            // cost by two with GetResource's * operator.
            if (targetEventChoices.callSpeFuc == "SacrificeForGod")
            {
                targetEventChoices.costResource = (GetResource)ReGameController.Instance.godData[GodID].sacCostResource.Clone();
            }
            else if (targetEventChoices.callSpeFuc == "SacrificeForGodBig")
            {
                targetEventChoices.costResource = (GetResource)ReGameController.Instance.godData[GodID].sacCostResource.Clone() * 2;
            }
        }

        // Only choices with an effectAttri get rolled numbers. Others keep whatever baseChance and
        // effectRate they already had.
        if (targetEventChoices.effectAttri != 0)
        {
            // int Range excludes its top: hardLevel 2 gives 20 to 29, hardLevel 4 gives 0 to 9,
            // and hardLevel 0 gives 40 to 49.
            targetEventChoices.baseChance = UnityEngine.Random.Range(10 * (4 - (int)targetEventChoices.hardLevel), 10 + 10 * (4 - (int)targetEventChoices.hardLevel));

            // Low danger and low difficulty add chance. Difficulty 0 at dangerLv 1 adds (1 - 0) ×
            // 10 = 10, while difficulty 2 at the same level subtracts 10. From dangerLv 3 upward
            // the term is 0.
            targetEventChoices.baseChance += (1 - ReGameController.Instance.worldData.gameDifficulty) * Mathf.Max(0, 15 - 5 * ReGameController.Instance.worldData.playerPoint.dangerLv);

            int dangerPlus = ReGameController.Instance.worldData.playerPoint.dangerLv + ReGameController.Instance.worldData.gameDifficulty;

            // A float range that shrinks as dangerLv plus difficulty grows. A sum of 4 gives 3 to
            // 3.5, a sum of 8 gives 1 to 1.5, and from 9 upward both ends are held at 1.
            targetEventChoices.effectRate = UnityEngine.Random.Range(Mathf.Max(1, 5 - dangerPlus * 0.5f), Mathf.Max(1, 5.5f - dangerPlus * 0.5f));
        }

        //花费数量也随着失联程度和难度控制
        if (targetEventChoices.costResource != null && targetEventChoices.costResource.num != 0)
        {
            targetEventChoices.realCostResource.sourceID = targetEventChoices.costResource.sourceID;
            // Example: a base of 10 at dangerLv 2 gives 10 × 1.5 = 15. With
            // ManageCostByResistStrength and resistStrength 40 it becomes 15 × 1.6 = 24.
            targetEventChoices.realCostResource.num = Mathf.RoundToInt(targetEventChoices.costResource.num * (1 + 0.25f * ReGameController.Instance.worldData.playerPoint.dangerLv) * (ManageCostByResistStrength ? (2f - 0.01f * ReGameController.Instance.worldData.resistStrength) : 1));
        }
        else
        {
            // With no cost or a zero amount, the real cost is reset to resource 0 with amount 0.
            targetEventChoices.realCostResource.sourceID = 0;
            targetEventChoices.realCostResource.num = 0;
        }
    }

    //重置记者的采访问题
    public void ResetReporterQuestions()
    {
        // Starts a new interview. The count returns to 0 and a description slot is created when
        // missing, because RefreshReporterQuestions writes baseDescribe[0] without checking.
        reportAskTimeCount = 0;
        if (reportQuestionEvent.baseDescribe.Length == 0)
        {
            reportQuestionEvent.baseDescribe = new string[1];
        }
    }

    //刷新记者的采访问题
    public void RefreshReporterQuestions()
    {
        reportQuestionEvent.eventName = LTLocalization.GetText("记者的采访");

        // Counted before the choices are built, so the 11th call is the first whose answers finish
        // the interview.
        reportAskTimeCount++;
        reportQuestionEvent.baseDescribe[0] = "......";
        // Working copies: drawn entries are removed, so the two filler phrases differ and the four
        // answers differ. The filler table needs at least two entries and the answer table at
        // least four.
        List<string> useless = new List<string>(GlobalData.ReporterUselessText.ToArray());
        List<string> canChoice = new List<string>(GlobalData.ReporterAnswerText);

        for (int i = 0; i < 2; i++)
        {
            int uselessText = UnityEngine.Random.Range(0, useless.Count);
            reportQuestionEvent.baseDescribe[0] += LTLocalization.GetText(useless[uselessText]) + "......";
            useless.RemoveAt(uselessText);
        }

        // Each of the three placeholders gets an independent random part from its own table, so
        // the same part can repeat across refreshes.
        reportQuestionEvent.baseDescribe[0] += "\n" + LTLocalization.GetText("那么请问你们针对#QuestionText0#目前的#QuestionText1#是持#QuestionText2#态度吗？").Replace("#QuestionText0#", LTLocalization.GetText(GlobalData.ReporterQuestionText0[UnityEngine.Random.Range(0, GlobalData.ReporterQuestionText0.Length)])).Replace("#QuestionText1#", LTLocalization.GetText(GlobalData.ReporterQuestionText1[UnityEngine.Random.Range(0, GlobalData.ReporterQuestionText1.Length)])).Replace("#QuestionText2#", LTLocalization.GetText(GlobalData.ReporterQuestionText2[UnityEngine.Random.Range(0, GlobalData.ReporterQuestionText2.Length)]));

        reportQuestionEvent.forceStop = true;

        // Four answers, all quick-react with no effectAttri, so their rate pass only resets the
        // real cost.
        reportQuestionEvent.eventChoices = new EventChoice[4];
        for (int i = 0; i < 4; i++)
        {
            reportQuestionEvent.eventChoices[i] = new EventChoice();
            int choiceID = UnityEngine.Random.Range(0, canChoice.Count);
            reportQuestionEvent.eventChoices[i].choiceText = LTLocalization.GetText(canChoice[choiceID]);
            canChoice.RemoveAt(choiceID);

            reportQuestionEvent.eventChoices[i].quickReact = true;
            reportQuestionEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;

            //问了10次之后可以结束事件
            if (reportAskTimeCount <= 10)
            {
                reportQuestionEvent.eventChoices[i].callSpeFuc = "AnswerReporterQuestion";
            }
            else
            {
                reportQuestionEvent.eventChoices[i].callSpeFuc = "FinishAnswerReporterQuestion";
                reportQuestionEvent.eventChoices[i].endEventType = EndEventType.EndEvent;
            }
        }

        ManageChoiceSuccessRate(reportQuestionEvent.eventChoices);
        SetNowEvent(reportQuestionEvent);
    }

    //刷新挖掘坟墓分支
    public void RefreshDigTombEvent(int backJumpID)
    {
        digTombEvent.eventName = LTLocalization.GetText("挖掘坟墓");

        if (digTombEvent.baseDescribe.Length == 0)
        {
            digTombEvent.baseDescribe = new string[1];
        }
        digTombEvent.baseDescribe[0] = LTLocalization.GetText("时间有限，选择其中一个坟墓进行挖掘吧。\\n\\n墓碑上的信息或许可以给我们一些提示，想必墓主不会介意为斯卡利亚革命作出一点“贡献”。");

        // Four distinct gravestone texts are drawn from GlobalData.TombChoice, which must hold at
        // least four.
        digTombEvent.eventChoices = new EventChoice[4];

        List<string> tombChoice = new List<string>(GlobalData.TombChoice);

        for (int i = 0; i < digTombEvent.eventChoices.Length; i++)
        {
            digTombEvent.eventChoices[i] = new EventChoice();

            int randomTomb = UnityEngine.Random.Range(0, tombChoice.Count);

            // The localized text is wrapped in quotation marks.
            digTombEvent.eventChoices[i].choiceText = "\"" + LTLocalization.GetText(tombChoice[randomTomb]) + "\"";
            digTombEvent.eventChoices[i].callSpeFuc = "DigTomb";
            digTombEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(2, 4);
            digTombEvent.eventChoices[i].effectAttri = 4;
            digTombEvent.eventChoices[i].soundClip = Resources.Load("Sound/DigDirt") as AudioClip;

            // Success and failure both return to backJumpID, so every grave leads back to the same
            // event.
            digTombEvent.eventChoices[i].successEventID = backJumpID;
            digTombEvent.eventChoices[i].failEventID = backJumpID;

            tombChoice.RemoveAt(randomTomb);
        }

        ManageChoiceSuccessRate(digTombEvent.eventChoices);
        SetNowEvent(digTombEvent);
    }

    //刷新树洞分支
    public void RefreshDigTreeHoleEvent(int backJumpID)
    {
        // Length / 4 is the number of four-entry groups in the text table. The drawn group index
        // becomes the hidden target, and the success count restarts at 0.
        digTargetID = UnityEngine.Random.Range(0, GlobalData.TreeHoleText.Length / 4);
        digCheckSuccessTime = 0;

        digTreeHoleEvent.eventName = LTLocalization.GetText("漆黑的树洞");

        if (digTreeHoleEvent.baseDescribe.Length == 0)
        {
            digTreeHoleEvent.baseDescribe = new string[1];
        }

        digTreeHoleEvent.baseDescribe[0] = LTLocalization.GetText("树洞中似乎隐隐约约能看见一个物体，但由于光线太暗实在难以辨认。\\n安全起见，我们应该在伸手去掏之前仔细调查一番。");

        digTreeHoleEvent.eventChoices = new EventChoice[4];

        // Fixed layout: observe once (Easy), probe twice (2 or 3), reach in, or give up. Only the
        // last two leave the branch through backJumpID.
        digTreeHoleEvent.eventChoices[0] = new EventChoice();
        digTreeHoleEvent.eventChoices[0].choiceText = LTLocalization.GetText("初步观察");
        digTreeHoleEvent.eventChoices[0].callSpeFuc = "WatchTreeHole";
        digTreeHoleEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Easy;
        digTreeHoleEvent.eventChoices[0].effectAttri = 3;
        digTreeHoleEvent.eventChoices[0].leftTimes = 1;
        digTreeHoleEvent.eventChoices[0].nowLeftTimes = 1;
        digTreeHoleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;

        digTreeHoleEvent.eventChoices[1] = new EventChoice();
        digTreeHoleEvent.eventChoices[1].choiceText = LTLocalization.GetText("发动感官进一步探查");
        digTreeHoleEvent.eventChoices[1].callSpeFuc = "ResearchTreeHole";
        digTreeHoleEvent.eventChoices[1].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(2, 4);
        digTreeHoleEvent.eventChoices[1].effectAttri = 5;
        digTreeHoleEvent.eventChoices[1].leftTimes = 2;
        digTreeHoleEvent.eventChoices[1].nowLeftTimes = 2;
        digTreeHoleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;

        digTreeHoleEvent.eventChoices[2] = new EventChoice();
        digTreeHoleEvent.eventChoices[2].choiceText = LTLocalization.GetText("伸手掏出");
        digTreeHoleEvent.eventChoices[2].callSpeFuc = "SureDigTreeHole";
        digTreeHoleEvent.eventChoices[2].quickReact = true;
        digTreeHoleEvent.eventChoices[2].successEventID = backJumpID;
        digTreeHoleEvent.eventChoices[2].failEventID = backJumpID;
        digTreeHoleEvent.eventChoices[2].soundClip = Resources.Load("Sound/Search") as AudioClip;


        digTreeHoleEvent.eventChoices[3] = new EventChoice();
        digTreeHoleEvent.eventChoices[3].choiceText = LTLocalization.GetText("放弃");
        // Give up has no handler; it only jumps back through its success and fail ids.
        digTreeHoleEvent.eventChoices[3].quickReact = true;
        digTreeHoleEvent.eventChoices[3].successEventID = backJumpID;
        digTreeHoleEvent.eventChoices[3].failEventID = backJumpID;
        digTreeHoleEvent.eventChoices[3].soundClip = Resources.Load("Sound/Fail") as AudioClip;

        ManageChoiceSuccessRate(digTreeHoleEvent.eventChoices);
        SetNowEvent(digTreeHoleEvent);
    }

    //查找特殊地点
    public void RefreshGoSpePointEvent()
    {
        findSpePointEvent.eventName = LTLocalization.GetText("特殊地点");
        findSpePointEvent.baseDescribe = new string[1];
        findSpePointEvent.baseDescribe[0] = LTLocalization.GetText("队员们在地图上找到了几个特殊地点，选择一个前往探索。");

        // Int Range gives 2, 3 or 4 destinations, drawn without replacement from the eight ids
        // listed below.
        findSpePointEvent.eventChoices = new EventChoice[UnityEngine.Random.Range(2, 5)];

        // Each id pairs with a label in the switch and is passed to the handler unchanged as the
        // parameter.
        List<int> eventList = new List<int>(new int[] { 7, 23, 24, 30, 38, 50, 54, 55 });
        for (int i = 0; i < findSpePointEvent.eventChoices.Length; i++)
        {
            findSpePointEvent.eventChoices[i] = new EventChoice();

            int randomChoice = eventList[UnityEngine.Random.Range(0, eventList.Count)];
            eventList.Remove(randomChoice);

            switch (randomChoice)
            {
                case 7:
                    findSpePointEvent.eventChoices[i].choiceText = LTLocalization.GetText("神庙遗迹");
                    break;
                case 23:
                    findSpePointEvent.eventChoices[i].choiceText = LTLocalization.GetText("垃圾场");
                    break;
                case 24:
                    findSpePointEvent.eventChoices[i].choiceText = LTLocalization.GetText("农田");
                    break;
                case 30:
                    findSpePointEvent.eventChoices[i].choiceText = LTLocalization.GetText("猎人小屋");
                    break;
                case 38:
                    findSpePointEvent.eventChoices[i].choiceText = LTLocalization.GetText("加油站");
                    break;
                case 50:
                    findSpePointEvent.eventChoices[i].choiceText = LTLocalization.GetText("公墓");
                    break;
                case 54:
                    findSpePointEvent.eventChoices[i].choiceText = LTLocalization.GetText("瞭望塔");
                    break;
                case 55:
                    findSpePointEvent.eventChoices[i].choiceText = LTLocalization.GetText("水井");
                    break;
            }

            findSpePointEvent.eventChoices[i].callSpeFuc = "GoSpePoint";
            findSpePointEvent.eventChoices[i].callSpeFucParam = randomChoice.ToString();
            findSpePointEvent.eventChoices[i].simpleTimeBar = true;
            findSpePointEvent.eventChoices[i].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;
        }

        ManageChoiceSuccessRate(findSpePointEvent.eventChoices);
        SetNowEvent(findSpePointEvent);
    }

    //刷新垃圾场分支
    public void RefreshDumpEvent()
    {
        // Index 0 stays 0 here, and only events outside allEventData give -1. The value becomes
        // every pile's successEventID.
        int enterPriviousID = allEventData.IndexOf(nowEventData);

        dumpEvent.eventName = LTLocalization.GetText("几堆垃圾");
        dumpEvent.baseDescribe = new string[1];
        dumpEvent.baseDescribe[0] = LTLocalization.GetText("在翻找的过程中，你们发现了几堆令人感兴趣的垃圾。选择其中一种进一步搜索。");

        // 3 or 4 piles, drawn without replacement from nine kinds whose ids 0 to 8 match the
        // switch.
        dumpEvent.eventChoices = new EventChoice[UnityEngine.Random.Range(3, 5)];

        List<int> eventList = new List<int>(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 });
        for (int i = 0; i < dumpEvent.eventChoices.Length; i++)
        {
            dumpEvent.eventChoices[i] = new EventChoice();

            int randomChoice = eventList[UnityEngine.Random.Range(0, eventList.Count)];
            eventList.Remove(randomChoice);

            switch (randomChoice)
            {
                case 0:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("破损保险箱");
                    break;
                case 1:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("腐烂食材");
                    break;
                case 2:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("扭曲油桶");
                    break;
                case 3:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("医疗废品");
                    break;
                case 4:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("肮脏的首饰盒");
                    break;
                case 5:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("建筑垃圾");
                    break;
                case 6:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("废旧家具");
                    break;
                case 7:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("破铜烂铁");
                    break;
                case 8:
                    dumpEvent.eventChoices[i].choiceText = LTLocalization.GetText("生锈电器");
                    break;
            }

            dumpEvent.eventChoices[i].successEventID = enterPriviousID;
            dumpEvent.eventChoices[i].callSpeFuc = "FinishSearchDump";
            dumpEvent.eventChoices[i].callSpeFucParam = randomChoice.ToString();
            dumpEvent.eventChoices[i].simpleTimeBar = true;
            dumpEvent.eventChoices[i].soundClip = Resources.Load("Sound/Search") as AudioClip;
        }

        ManageChoiceSuccessRate(dumpEvent.eventChoices);
        SetNowEvent(dumpEvent);
    }

    //刷新寻找对象分支
    public void ResetSearchForPeopleEvent(int jumpID)
    {
        // Stores where the later search-people choices jump. A name is rolled only when Awake did
        // not already roll one, and it is drawn from the ordinary list.
        FinishSearchPeapleJumpEventID = jumpID;
        if (!autoResetSearchForPeopleName)
        {
            AutoResetSearchForPeople(false);
        }
    }

    //重新随机生成
    public void AutoResetSearchForPeople(bool isVIP)
    {
        //遇到特殊人物的概率 （适用于任何寻人事件，包括随机奇遇和固定奇遇）
        if (ReGameController.Instance.worldData.spePeopleSaved.Count < GlobalData.SpeSearchPeopleName.Length)
        {
            // Special people are offered only while some are still unsaved. The chance is 10% for
            // an isVIP draw and 5% otherwise, and the pick skips names already in spePeopleSaved.
            if (UnityEngine.Random.value <= (isVIP ? 0.1f : 0.05f))
            {
                List<int> leftID = new List<int>();
                for (int i = 0; i < GlobalData.SpeSearchPeopleName.Length; i++)
                {
                    if (!ReGameController.Instance.worldData.spePeopleSaved.Contains(GlobalData.SpeSearchPeopleName[i]))
                    {
                        leftID.Add(i);
                    }
                }
                SearchPeopleName = GlobalData.SpeSearchPeopleName[leftID[UnityEngine.Random.Range(0, leftID.Count)]];
            }
            else
            {
                // Otherwise isVIP chooses between the good and the ordinary name tables.
                SearchPeopleName = isVIP ? GlobalData.GoodSearchPeopleName[UnityEngine.Random.Range(0, GlobalData.GoodSearchPeopleName.Length)] : GlobalData.SearchPeopleName[UnityEngine.Random.Range(0, GlobalData.SearchPeopleName.Length)];
            }
        }
        else
        {
            SearchPeopleName = isVIP ? GlobalData.GoodSearchPeopleName[UnityEngine.Random.Range(0, GlobalData.GoodSearchPeopleName.Length)] : GlobalData.SearchPeopleName[UnityEngine.Random.Range(0, GlobalData.SearchPeopleName.Length)];
        }

        // Names containing the #DIPFORCENAME# placeholder also get a random force index, which
        // Update uses when it shows the name.
        if (SearchPeopleName.Contains("#DIPFORCENAME#"))
        {
            DipForceID = UnityEngine.Random.Range(0, ReGameController.Instance.diplomacyForceDataBase.Count);
        }
    }

    public void RefreshSearchForPeopleEvent(string peopleState)
    {
        int dangerLv = ReGameController.Instance.worldData.playerPoint.dangerLv;

        // The title is the localized name followed by the state in parentheses. peopleState is
        // compared as a raw key below, so callers pass the untranslated state.
        searchPeopleEvent.eventName = LTLocalization.GetText(SearchPeopleName) + " (" + LTLocalization.GetText(peopleState) + ")";
        if (searchPeopleEvent.baseDescribe.Length == 0)
        {
            searchPeopleEvent.baseDescribe = new string[1];
        }

        // Three states are handled. A state outside them, or a name with no case in the third
        // state, leaves the previous description and choices in place.
        switch (peopleState)
        {
            case "尸体":
                searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("面对一具#PeopleName#的尸体，我们已经做不了什么了。").Replace("#PeopleName#", LTLocalization.GetText(SearchPeopleName));
                searchPeopleEvent.eventChoices = new EventChoice[1];

                searchPeopleEvent.eventChoices[0] = new EventChoice();
                searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("搜索");
                searchPeopleEvent.eventChoices[0].callSpeFuc = "SearchForItem";
                searchPeopleEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.VeryEasy;
                searchPeopleEvent.eventChoices[0].effectAttri = 3;
                // With a jump id of -2, the single search choice ends the event instead of
                // jumping.
                searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/Search") as AudioClip;
                searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                break;
            case "重伤":
                searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("一位重伤的#PeopleName#正痛苦地呻吟着，看样子伤势不轻。我们可以试着救治他，但对于过重的伤势，或许帮他解脱也是一种人道的选择。").Replace("#PeopleName#", LTLocalization.GetText(SearchPeopleName));
                searchPeopleEvent.eventChoices = new EventChoice[3];

                searchPeopleEvent.eventChoices[0] = new EventChoice();
                searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("急救");
                searchPeopleEvent.eventChoices[0].callSpeFuc = "SaveHeavyHurt";
                // First aid is 1 to 4 hard and costs 10 to 19 of resource 1 plus dangerLv before
                // scaling.
                searchPeopleEvent.eventChoices[0].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 5);
                searchPeopleEvent.eventChoices[0].effectAttri = 3;
                searchPeopleEvent.eventChoices[0].costResource = new GetResource(1, UnityEngine.Random.Range(10, 20) + ReGameController.Instance.worldData.playerPoint.dangerLv);
                searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/Search") as AudioClip;

                searchPeopleEvent.eventChoices[1] = new EventChoice();
                searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("帮他解脱");
                searchPeopleEvent.eventChoices[1].callSpeFuc = "KillHeavyHurt";
                searchPeopleEvent.eventChoices[1].quickReact = true;
                searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip;

                searchPeopleEvent.eventChoices[2] = new EventChoice();
                searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("让他自生自灭");
                searchPeopleEvent.eventChoices[2].quickReact = true;
                searchPeopleEvent.eventChoices[2].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                // Only the leave choice carries the jump id. First aid and mercy have none set
                // here.
                searchPeopleEvent.eventChoices[2].successEventID = FinishSearchPeapleJumpEventID;
                searchPeopleEvent.eventChoices[2].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                break;
            case "轻伤":
                // Saving a special person records the raw name, so AutoResetSearchForPeople will
                // not offer that person again.
                if (GlobalData.SpeSearchPeopleName.Contains(SearchPeopleName))
                {
                    ReGameController.Instance.worldData.spePeopleSaved.Add(SearchPeopleName);
                }

                switch (SearchPeopleName)
                {
                    case "革命军战士":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名革命军战士。他表达了返回革命军总部的打算，并愿意把手中的武器留给我们。不过也可以尝试说服他留在我们小队。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("尝试招募");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AskJoinNpc";
                        searchPeopleEvent.eventChoices[0].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 3);
                        searchPeopleEvent.eventChoices[0].effectAttri = 3;
                        searchPeopleEvent.eventChoices[0].leftTimes = 1;
                        searchPeopleEvent.eventChoices[0].nowLeftTimes = 1;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        // Recruitment that ends the event uses SuccessEndEvent, while the other
                        // ending choices in this method use EndEvent.
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.SuccessEndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("收下武器并让他离开");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SearchForWeapon";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "政府军战士":
                        // A coin flip decides whether this soldier cooperates. When he does not,
                        // recruiting and taking the weapon call the hostile handler and jump to
                        // event 0, and investigating calls the other variant.
                        bool good = UnityEngine.Random.Range(0, 2) == 0 ? true : false;
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名政府军战士。一番感谢过后，他希望能交出武器回老家种田，不过我们的职责是俘虏他并移交给革命军总部。另外，说服他加入我们小队可能会有些困难。");
                        searchPeopleEvent.eventChoices = new EventChoice[4];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("尝试招募");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = good ? "AskJoinNpc" : "TouchBadSolider";
                        searchPeopleEvent.eventChoices[0].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(3, 5);
                        searchPeopleEvent.eventChoices[0].effectAttri = 3;
                        searchPeopleEvent.eventChoices[0].leftTimes = 1;
                        searchPeopleEvent.eventChoices[0].nowLeftTimes = 1;
                        searchPeopleEvent.eventChoices[0].successEventID = good ? FinishSearchPeapleJumpEventID : 0;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.SuccessEndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("收下武器让他离开");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = good ? "SearchForWeapon" : "TouchBadSolider";
                        searchPeopleEvent.eventChoices[1].successEventID = good ? FinishSearchPeapleJumpEventID : 0;
                        searchPeopleEvent.eventChoices[1].failEventID = good ? FinishSearchPeapleJumpEventID : 0;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[2] = new EventChoice();
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("俘虏交送革命军");
                        searchPeopleEvent.eventChoices[2].callSpeFuc = "TurnSoliderOver";
                        searchPeopleEvent.eventChoices[2].quickReact = true;
                        searchPeopleEvent.eventChoices[2].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[2].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[3] = new EventChoice();
                        searchPeopleEvent.eventChoices[3].choiceText = LTLocalization.GetText("调查");
                        // Investigate has no jump id or end type, so the branch stays open after
                        // its single use.
                        searchPeopleEvent.eventChoices[3].callSpeFuc = good ? "ResearchGoodSolider" : "ResearchBadSolider";
                        searchPeopleEvent.eventChoices[3].hardLevel = EventChoiceHardLevel.Easy;
                        searchPeopleEvent.eventChoices[3].effectAttri = 3;
                        searchPeopleEvent.eventChoices[3].leftTimes = 1;
                        searchPeopleEvent.eventChoices[3].nowLeftTimes = 1;
                        searchPeopleEvent.eventChoices[3].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;

                        break;
                    case "平民":
                    case "难民":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名#SearchPeopleName#。一番感谢过后，他愿意付给我们一袋钱作为报酬，虽然不多，但已经是他大部分身家了。").Replace("#SearchPeopleName#", LTLocalization.GetText(SearchPeopleName));
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("接受报酬");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AcceptReward";
                        // Refugees pass a reward factor of 0.5, half the factor of 1 passed for
                        // ordinary civilians.
                        searchPeopleEvent.eventChoices[0].callSpeFucParam = SearchPeopleName == "难民" ? "0.5" : "1";
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("谢绝报酬");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "RefuseReward";
                        searchPeopleEvent.eventChoices[1].quickReact = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "农民":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名#SearchPeopleName#。一番感谢过后，他愿意给我们几袋粮食作为报酬，虽然不多，但已经是他全家大半个月的口粮了。").Replace("#SearchPeopleName#", LTLocalization.GetText(SearchPeopleName));
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("接受报酬");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AcceptRewardSupply";
                        searchPeopleEvent.eventChoices[0].callSpeFucParam = "0.75";
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("谢绝报酬");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "RefuseReward";
                        searchPeopleEvent.eventChoices[1].quickReact = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "商人":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名商人。一番感谢过后，他愿意付给我们足量报酬。如果我们能护送他离开的话，他愿意支付更加可观的钱财作为佣金。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("接受报酬");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AcceptReward";
                        searchPeopleEvent.eventChoices[0].callSpeFucParam = "1.5";
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("护送他离开");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "GuardNPC";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "革命军官":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名革命军官。一番感谢过后，他希望我们能进一步护送他离开这片危险区域。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("爱莫能助");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "RefuseGuardOfficer";
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("护送他离开");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "GuardOfficer";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "政府军官":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名政府军官。一番求饶过后，他愿意支付大笔资金来换取自由，但把他交送革命军则可以提振我们的革命士气。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("谁会和钱过不去呢？");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "RobOfficer";
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("俘虏交送革命军");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "TurnOfficerOver";
                        searchPeopleEvent.eventChoices[1].quickReact = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "雇佣兵":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名雇佣兵。一番感谢过后，他提出可以以非常低廉的佣金价格加入我们。当然也可以试着说服他无偿加入，或是以他手上的武器作为报酬。");
                        searchPeopleEvent.eventChoices = new EventChoice[3];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("尝试招募");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AskJoinNpc";
                        searchPeopleEvent.eventChoices[0].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(2, 4);
                        searchPeopleEvent.eventChoices[0].effectAttri = 3;
                        searchPeopleEvent.eventChoices[0].leftTimes = 1;
                        searchPeopleEvent.eventChoices[0].nowLeftTimes = 1;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.SuccessEndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("收下武器并让他离开");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SearchForWeapon";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[2] = new EventChoice();
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("以低廉价格雇佣");
                        searchPeopleEvent.eventChoices[2].callSpeFuc = "AskJoinNpc";
                        // The cheap hire costs 25 of resource 0 before ManageChoiceSuccessRate
                        // applies the danger factor.
                        searchPeopleEvent.eventChoices[2].costResource = new GetResource(0, 25);
                        searchPeopleEvent.eventChoices[2].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[2].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "旅行医生":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名旅行医生。一番感谢过后，他愿意给我们提供一次免费的治疗：恢复全部生命或是治愈部分伤势。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("治疗全队生命");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "DoctorCureHp";
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("治疗全队伤势");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "DoctorCureWound";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "强盗":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名#SearchPeopleName#。一番感谢过后，他愿意把近几天的“收入”转赠给我们。").Replace("#SearchPeopleName#", LTLocalization.GetText(SearchPeopleName));
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("接受报酬");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AcceptReward";
                        // The reward factor is (1 to 14) / 10, that is 0.1 to 1.4, passed as a
                        // string to the handler.
                        searchPeopleEvent.eventChoices[0].callSpeFucParam = (UnityEngine.Random.Range(1, 15) / 10f).ToString();
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("缴了他的枪，让他滚蛋！");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SearchForWeapon";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "强盗头目":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名#SearchPeopleName#。一番感谢过后，他愿意把近几天的“收入”转赠给我们。").Replace("#SearchPeopleName#", LTLocalization.GetText(SearchPeopleName));
                        searchPeopleEvent.eventChoices = new EventChoice[3];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("接受报酬");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AcceptReward";
                        // The leader's reward factor is (12 to 19) / 10, that is 1.2 to 1.9.
                        searchPeopleEvent.eventChoices[0].callSpeFucParam = (UnityEngine.Random.Range(12, 20) / 10f).ToString();
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("缴了他的装备，让他滚蛋！");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SearchForEquipGood";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[2] = new EventChoice();
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("让他的弟兄们帮点忙");
                        searchPeopleEvent.eventChoices[2].callSpeFuc = "RobberHeadHelp";
                        searchPeopleEvent.eventChoices[2].quickReact = true;
                        searchPeopleEvent.eventChoices[2].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[2].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "政府军逃兵":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名政府军逃兵。他厌倦了战争，希望交出武器回老家种田，因此想要说服他加入我们会非常困难。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("说服他加入我们");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AskJoinNpc";
                        searchPeopleEvent.eventChoices[0].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(3, 5);
                        searchPeopleEvent.eventChoices[0].effectAttri = 3;
                        searchPeopleEvent.eventChoices[0].leftTimes = 1;
                        searchPeopleEvent.eventChoices[0].nowLeftTimes = 1;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.SuccessEndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("收下武器并让他离开");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SearchForWeapon";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "革命军逃兵":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名革命军逃兵。他厌倦了战争想回老家种田，因此在一场战斗中趁乱逃了出来。\\n如果任由他离开，可能会助长革命军内部的逃亡情绪，我们必须对此谨慎处理。").Replace("\\n", "\n");
                        searchPeopleEvent.eventChoices = new EventChoice[3];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("说服他加入我们");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AskJoinNpc";
                        searchPeopleEvent.eventChoices[0].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(3, 5);
                        searchPeopleEvent.eventChoices[0].effectAttri = 3;
                        searchPeopleEvent.eventChoices[0].leftTimes = 1;
                        searchPeopleEvent.eventChoices[0].nowLeftTimes = 1;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.SuccessEndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("让他离开");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "FreeEscapeSolider";
                        searchPeopleEvent.eventChoices[1].simpleTimeBar = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[2] = new EventChoice();
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("就地枪决");
                        searchPeopleEvent.eventChoices[2].callSpeFuc = "KillEscapeSolider";
                        searchPeopleEvent.eventChoices[2].simpleTimeBar = true;
                        searchPeopleEvent.eventChoices[2].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].soundClip = Resources.Load("Sound/GunReady") as AudioClip;
                        searchPeopleEvent.eventChoices[2].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;

                    case "奴隶":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名奴隶。他表示只要有顿饱饭吃，就愿意加入我们。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("来者不拒");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "AskJoinNpc";
                        // Taking the slave costs 20 of resource 1 before scaling.
                        searchPeopleEvent.eventChoices[0].costResource = new GetResource(1, 20);
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("恢复他的自由");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "FreeSlave";
                        searchPeopleEvent.eventChoices[1].quickReact = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "奴隶贩子":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名奴隶贩子。他表示我们可以在他的奴隶列表里免费选择一名作为报酬。");
                        // 3 or 4 job offers, drawn without replacement from jobs not marked hide;
                        // that list must hold at least as many entries.
                        searchPeopleEvent.eventChoices = new EventChoice[UnityEngine.Random.Range(3, 5)];
                        List<string> randomJobs = new List<string>();

                        for (int i = 0; i < ReGameDataController.Instance.jobDataBase.Count; i++)
                        {
                            if (!ReGameDataController.Instance.jobDataBase[i].hide)
                            {
                                randomJobs.Add(ReGameDataController.Instance.jobDataBase[i].name);
                            }
                        }

                        for (int i = 0; i < searchPeopleEvent.eventChoices.Length; i++)
                        {
                            string targetJob = randomJobs[UnityEngine.Random.Range(0, randomJobs.Count)];
                            randomJobs.Remove(targetJob);

                            searchPeopleEvent.eventChoices[i] = new EventChoice();
                            searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText(targetJob);
                            searchPeopleEvent.eventChoices[i].callSpeFuc = "GetHeroWithJob";
                            // The raw job name is the handler parameter, while the label shows its
                            // localized form.
                            searchPeopleEvent.eventChoices[i].callSpeFucParam = targetJob;
                            searchPeopleEvent.eventChoices[i].quickReact = true;
                            searchPeopleEvent.eventChoices[i].successEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].failEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                            searchPeopleEvent.eventChoices[i].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        }
                        break;
                    case "旅行商人":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名旅行商人。他表示我们可以在他的商品列表里免费选择一件作为报酬。");

                        List<int> randomGoodsList = new List<int>(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 });

                        // Rounding 2 to 5.5 gives 2 to 6, and the clamp caps it at 4, so 2, 3 or 4
                        // goods are offered, drawn without replacement from ten.
                        searchPeopleEvent.eventChoices = new EventChoice[Mathf.Clamp(Mathf.RoundToInt(UnityEngine.Random.Range(2f, 5.5f)), 1, 4)];
                        for (int i = 0; i < searchPeopleEvent.eventChoices.Length; i++)
                        {
                            searchPeopleEvent.eventChoices[i] = new EventChoice();

                            int randomChoice = randomGoodsList[UnityEngine.Random.Range(0, randomGoodsList.Count)];
                            randomGoodsList.Remove(randomChoice);

                            switch (randomChoice)
                            {
                                case 0:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("武器");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "SearchForWeapon";
                                    break;
                                case 1:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("防具");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "SearchForArmor";
                                    break;
                                case 2:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("饰品");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "SearchForDecoration";
                                    break;
                                case 3:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("药品");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "SearchForMed";
                                    break;
                                case 4:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("补给");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "BuySupply";
                                    break;
                                case 5:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("石油");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "BuyOil";
                                    break;
                                case 6:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("木材");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "BuyWood";
                                    break;
                                case 7:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("石块");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "BuyStone";
                                    break;
                                case 8:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("金属");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "BuyMetal";
                                    break;
                                case 9:
                                    searchPeopleEvent.eventChoices[i].choiceText = LTLocalization.GetText("电子元件");
                                    searchPeopleEvent.eventChoices[i].callSpeFuc = "BuyElec";
                                    break;
                            }

                            // Goods 3 and above react at once. Weapons, armor and decorations (ids
                            // 0 to 2) do not.
                            if (randomChoice > 2)
                            {
                                searchPeopleEvent.eventChoices[i].quickReact = true;
                            }

                            searchPeopleEvent.eventChoices[i].successEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].failEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                            searchPeopleEvent.eventChoices[i].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        }
                        break;
                    case "农场主":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名农场主，他对此感激不尽，并愿意给出今年粮食收成的一大部分作为谢礼。我们也可以选择从他每天的粮食收入中获取少量提成，来持续援助我们的革命事业。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("获取一次性收益");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "SavePeopleGetSupplyShort";
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("获取长期收益");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SavePeopleGetSupplyLong";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "银行家":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名银行家，他对此感激不尽，并愿意给出今年资金收入的一大部分作为谢礼。我们也可以选择从他每天的资金收入中获取少量提成，来持续援助我们的革命事业。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("获取一次性收益");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "SavePeopleGetMoneyShort";
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("获取长期收益");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SavePeopleGetMoneyLong";
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "机械专家":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名机械专家，他对此感激不尽，并愿意赠送我们一张车辆蓝图作为谢礼。");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("我们需要车载武器");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "GetRandomCarWeapon";
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("我们需要车辆配件蓝图");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "GetRandomCarPart";
                        searchPeopleEvent.eventChoices[1].quickReact = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "#DIPFORCENAME#特工":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名#DIPFORCENAME#特工，他表示了感谢，并希望我们进一步把他护送出这一区域。\\n这会导致该区域的危险度增加，但也能为我们争取更多的#DIPFORCENAME#外交好感度。").Replace("\\n", "\n");

                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("爱莫能助");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "SaveForcePeopleNotProtect";
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("为他保驾护航");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SaveForcePeopleProtect";
                        searchPeopleEvent.eventChoices[1].quickReact = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "死刑逃犯":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名死刑逃犯。他曾犯下过多项骇人听闻的重罪，又趁乱打死了几名狱警，最终成功越狱并逃亡至此。\\n作为一名亡命之徒，他拥有强悍的战斗力，但邀请他加入会对其他革命军战士的士气产生不利影响。").Replace("\\n", "\n");
                        searchPeopleEvent.eventChoices = new EventChoice[3];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("移交革命军监狱");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "SavePeopleCriminalTurnOver";
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("这样的“人才”不应该被埋没");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SavePeopleCriminalJoinUs";
                        searchPeopleEvent.eventChoices[1].quickReact = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[2] = new EventChoice();
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("就地枪决");
                        searchPeopleEvent.eventChoices[2].callSpeFuc = "SavePeopleCriminalKillHim";
                        searchPeopleEvent.eventChoices[2].quickReact = true;
                        searchPeopleEvent.eventChoices[2].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[2].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[2].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "当地部落民":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名当地部落民。一番感谢过后，他表示愿意竭尽所能为我们提供帮助————部落民是这个国家最懂得知恩图报的群体，他不断用方言向队员们强调着这一点。");
                        searchPeopleEvent.eventChoices = new EventChoice[3];
                        for (int i = 0; i < 3; i++)
                        {
                            searchPeopleEvent.eventChoices[i] = new EventChoice();
                            // All three choices share one handler and setup; only the labels
                            // written after the loop differ.
                            searchPeopleEvent.eventChoices[i].callSpeFuc = "SaveLocalTriber";
                            searchPeopleEvent.eventChoices[i].quickReact = true;
                            searchPeopleEvent.eventChoices[i].successEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].failEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                            searchPeopleEvent.eventChoices[i].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        }
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("你们或许有多余的药草储备");
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("询问本地资源点的信息");
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("获得部落巫医的祝福");
                        break;
                    case "传教士":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名传教士。一番感谢过后，他表示愿意用“圣水”帮我们向某位神祗祈祷。\\n根据他的描述，尽管你可以选择神祗的种类，但最终效果还是得由你们的虔诚度决定。").Replace("\\n", "\n");
                        searchPeopleEvent.eventChoices = new EventChoice[4];

                        // Three distinct god indices are drawn, so godData must hold at least
                        // three entries.
                        List<int> randomGodList = new List<int>();
                        for (int i = 0; i < ReGameController.Instance.godData.Count; i++)
                        {
                            randomGodList.Add(i);
                        }

                        int targetGod = 0;

                        for (int i = 0; i < 4; i++)
                        {
                            searchPeopleEvent.eventChoices[i] = new EventChoice();

                            if (i < 3)
                            {
                                targetGod = randomGodList[UnityEngine.Random.Range(0, randomGodList.Count)];
                                // The god name is stored raw, without LTLocalization, and the
                                // index goes to the handler as the parameter.
                                searchPeopleEvent.eventChoices[i].choiceText = ReGameController.Instance.godData[targetGod].godName;
                                searchPeopleEvent.eventChoices[i].callSpeFucParam = targetGod.ToString();
                                randomGodList.Remove(targetGod);
                            }

                            searchPeopleEvent.eventChoices[i].callSpeFuc = "SavePreacher";
                            searchPeopleEvent.eventChoices[i].quickReact = true;
                            searchPeopleEvent.eventChoices[i].successEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].failEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                            searchPeopleEvent.eventChoices[i].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        }

                        // The fourth choice uses the same handler with no god parameter set.
                        searchPeopleEvent.eventChoices[3].choiceText = LTLocalization.GetText("这圣水能喝吗？给我多来几瓶");
                        break;
                    case "石油公司董事":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名石油公司董事，他拍了拍昂贵的西装，尴尬地咳嗽两声，然后向我们表示了感谢。\\n“我们公司一般不会和任何一方合作，但这次我可以破例与你们达成一些...交易，前提是你们忘掉在刚刚那个鬼地方见过我这件事。”他眼神游移地说。").Replace("\\n", "\n");
                        searchPeopleEvent.eventChoices = new EventChoice[2];

                        searchPeopleEvent.eventChoices[0] = new EventChoice();
                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("获取一次性收益");
                        searchPeopleEvent.eventChoices[0].callSpeFuc = "SavePeopleGetOilShort";
                        searchPeopleEvent.eventChoices[0].quickReact = true;
                        searchPeopleEvent.eventChoices[0].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[0].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;

                        searchPeopleEvent.eventChoices[1] = new EventChoice();
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("获取长期收益");
                        searchPeopleEvent.eventChoices[1].callSpeFuc = "SavePeopleGetOilLong";
                        searchPeopleEvent.eventChoices[1].quickReact = true;
                        searchPeopleEvent.eventChoices[1].successEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].failEventID = FinishSearchPeapleJumpEventID;
                        searchPeopleEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                        searchPeopleEvent.eventChoices[1].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        break;
                    case "雏菊公司业务员":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名雏菊公司业务员。他扶了扶脸上的防毒面具，谨慎地扫视了我们一阵，然后缓缓掏出一份商品目录，做了个请便的手势。\\n看来今天有“免费的午餐”吃了。").Replace("\\n", "\n");
                        searchPeopleEvent.eventChoices = new EventChoice[4];

                        for (int i = 0; i < 4; i++)
                        {
                            searchPeopleEvent.eventChoices[i] = new EventChoice();

                            // Four offers share one handler. The labels written after the loop are
                            // the only difference between them.
                            searchPeopleEvent.eventChoices[i].callSpeFuc = "SaveSpeWeaponDealer";
                            searchPeopleEvent.eventChoices[i].quickReact = true;
                            searchPeopleEvent.eventChoices[i].successEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].failEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                            searchPeopleEvent.eventChoices[i].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        }

                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("获取“神秘战术卡包”");
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("获取“超级药品组合”");
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("获取“无敌载具蓝图包”");
                        searchPeopleEvent.eventChoices[3].choiceText = LTLocalization.GetText("获取“特惠材料大礼盒”");
                        break;
                    case "军火商人":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名军火商人。他不断抱怨着这几天倒霉的经历和被雏菊抢走生意后的微薄收入。但鉴于救命之恩，他依旧愿意展示出他最好的库存任由我们选择。");
                        searchPeopleEvent.eventChoices = new EventChoice[4];

                        for (int i = 0; i < 4; i++)
                        {
                            searchPeopleEvent.eventChoices[i] = new EventChoice();

                            // Same pattern: one shared handler for four choices, told apart only
                            // by the labels below.
                            searchPeopleEvent.eventChoices[i].callSpeFuc = "SaveSpeWeaponSeller";
                            searchPeopleEvent.eventChoices[i].quickReact = true;
                            searchPeopleEvent.eventChoices[i].successEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].failEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                            searchPeopleEvent.eventChoices[i].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        }

                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("请给我最好的武器");
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("请给我最好的护甲");
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("请给我最好的饰品");
                        searchPeopleEvent.eventChoices[3].choiceText = LTLocalization.GetText("我们只缺钱");
                        break;
                    case "当地部落酋长":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名当地部落酋长。他那强壮黝黑的身躯上布满了血迹和伤口，但他依旧如同铁塔般屹立，全身散发着野性和凶猛的气息。他表示愿意在能力范围内为我们提供任何帮助。");
                        searchPeopleEvent.eventChoices = new EventChoice[4];

                        for (int i = 0; i < 4; i++)
                        {
                            searchPeopleEvent.eventChoices[i] = new EventChoice();

                            // One shared handler again, with four labels assigned after the loop.
                            searchPeopleEvent.eventChoices[i].callSpeFuc = "SaveTribeHead";
                            searchPeopleEvent.eventChoices[i].quickReact = true;
                            searchPeopleEvent.eventChoices[i].successEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].failEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                            searchPeopleEvent.eventChoices[i].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        }

                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("我们缺乏补给");
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("让我看看你们最强的战士");
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("尝尝巫医的特调饮品");
                        searchPeopleEvent.eventChoices[3].choiceText = LTLocalization.GetText("我们需要本地的详细情报");
                        break;
                    case "教团审判长":
                        searchPeopleEvent.baseDescribe[0] = LTLocalization.GetText("我们救了一名教团审判长。尽管他的长袍沾满了污垢和血迹，但那张苍白的脸上依旧印刻着神圣和庄严。他表示愿意在能力范围内为我们提供任何帮助。");
                        searchPeopleEvent.eventChoices = new EventChoice[4];

                        for (int i = 0; i < 4; i++)
                        {
                            searchPeopleEvent.eventChoices[i] = new EventChoice();

                            // One shared handler for all four, with the labels set after the loop.
                            searchPeopleEvent.eventChoices[i].callSpeFuc = "SavePreacherHead";
                            searchPeopleEvent.eventChoices[i].quickReact = true;
                            searchPeopleEvent.eventChoices[i].successEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].failEventID = FinishSearchPeapleJumpEventID;
                            searchPeopleEvent.eventChoices[i].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                            searchPeopleEvent.eventChoices[i].endEventType = FinishSearchPeapleJumpEventID == -2 ? EndEventType.EndEvent : EndEventType.None;
                        }

                        searchPeopleEvent.eventChoices[0].choiceText = LTLocalization.GetText("我们缺乏资金");
                        searchPeopleEvent.eventChoices[1].choiceText = LTLocalization.GetText("让我看看你们最强的战士");
                        searchPeopleEvent.eventChoices[2].choiceText = LTLocalization.GetText("获取真神的祝福");
                        searchPeopleEvent.eventChoices[3].choiceText = LTLocalization.GetText("我只是真神的仆人而已");
                        break;
                }

                break;
        }

        // Rates are set after whichever state or name case ran, and then the branch becomes live.
        ManageChoiceSuccessRate(searchPeopleEvent.eventChoices);
        SetNowEvent(searchPeopleEvent);
    }

    //刷新考古挖掘分支
    public void RefreshDigAncientTombEvent()
    {
        // First entry to the tomb: 5 to 7 rooms, starting at room 1. This method reads
        // nowRoomCount but never advances it.
        if (totalRoomCount == 0)
        {
            totalRoomCount = UnityEngine.Random.Range(5, 8);
            nowRoomCount = 1;
        }

        // With totalRoomCount 6, room 6 is the main chamber and rooms 1 to 5 get random types.
        if (nowRoomCount == totalRoomCount)
        {
            roomTypeID = -1;//主墓室房间
            digAncientTombEvent.eventName = LTLocalization.GetText("主墓室");

            if (digAncientTombEvent.baseDescribe.Length == 0)
            {
                digAncientTombEvent.baseDescribe = new string[1];
            }

            digAncientTombEvent.baseDescribe[0] = LTLocalization.GetText("终于踏入了终点的主墓室，在大堆琳琅满目的陪葬品前，所有队员都松了一口气。可惜由于时间和负重有限，我们只能从中挑选两件带走。");
            digAncientTombEvent.eventChoices = new EventChoice[4];

            for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
            {
                digAncientTombEvent.eventChoices[i] = new EventChoice();

                // Each treasure name is made of three random parts. Its value string is prefix
                // value × (material value + name value); for example, 2 × (3 + 4) = 14.
                int randomBefore = UnityEngine.Random.Range(0, ReGameController.Instance.TreasureNameBefore.Count);
                int randomMat = UnityEngine.Random.Range(0, ReGameController.Instance.TreasureMaterial.Count);
                int randomName = UnityEngine.Random.Range(0, ReGameController.Instance.TreasureName.Count);

                digAncientTombEvent.eventChoices[i].choiceText = "《" + LTLocalization.GetText(ReGameController.Instance.TreasureNameBefore[randomBefore].name) + LTLocalization.GetText(ReGameController.Instance.TreasureMaterial[randomMat].name) + LTLocalization.GetText(ReGameController.Instance.TreasureName[randomName].name) + "》";
                digAncientTombEvent.eventChoices[i].callSpeFucParam = (ReGameController.Instance.TreasureNameBefore[randomBefore].value * (ReGameController.Instance.TreasureMaterial[randomMat].value + ReGameController.Instance.TreasureName[randomName].value)).ToString();
                digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                digAncientTombEvent.eventChoices[i].simpleTimeBar = true;
                digAncientTombEvent.eventChoices[i].soundClip = Resources.Load("Sound/Search") as AudioClip;
            }
        }
        else
        {
            // A random room type. Nothing is removed from a pool, so types can repeat across
            // rooms.
            roomTypeID = UnityEngine.Random.Range(0, GlobalData.AncientTombType.Length);

            digAncientTombEvent.eventName = LTLocalization.GetText(GlobalData.AncientTombType[roomTypeID]);
            if (digAncientTombEvent.baseDescribe.Length == 0)
            {
                digAncientTombEvent.baseDescribe = new string[1];
            }

            // The room counter, for example 3/6, is shown in bold before the type's description.
            digAncientTombEvent.baseDescribe[0] = "[b](" + LTLocalization.GetText("当前房间") + " " + nowRoomCount + "/" + totalRoomCount + ")[/b]\n" + LTLocalization.GetText(GlobalData.AncientTombDescribe[roomTypeID]);

            switch (roomTypeID)
            {
                case 0:
                    // A plain passage with a single timed continue choice and no check.
                    digAncientTombEvent.eventChoices = new EventChoice[1];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }
                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("继续前进");
                    digAncientTombEvent.eventChoices[0].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;
                    break;
                case 1:
                    digAncientTombEvent.eventChoices = new EventChoice[3];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("强行通过");
                    digAncientTombEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[0].effectAttri = 4;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("躲开压板");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[1].effectAttri = 2;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("破解陷阱");
                    digAncientTombEvent.eventChoices[2].effectAttri = 3;
                    digAncientTombEvent.eventChoices[2].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/LockPick") as AudioClip;
                    break;
                case 2:
                    digAncientTombEvent.eventChoices = new EventChoice[3];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("小心通过");
                    digAncientTombEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[0].effectAttri = 5;
                    // nowLeftTimes is set here by hand because these choices do not pass through
                    // Awake's copy loop.
                    digAncientTombEvent.eventChoices[0].nowLeftTimes = 2;
                    digAncientTombEvent.eventChoices[0].leftTimes = 2;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("强行越过");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.VeryHard;
                    digAncientTombEvent.eventChoices[1].effectAttri = 2;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[1].leftTimes = 1;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/JumpWindow") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("加固桥梁");
                    digAncientTombEvent.eventChoices[2].effectAttri = 3;
                    digAncientTombEvent.eventChoices[2].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[2].leftTimes = 1;
                    // Reinforcing costs 2 of resource 11 before scaling and can be used once.
                    digAncientTombEvent.eventChoices[2].costResource = new GetResource(11, 2);
                    digAncientTombEvent.eventChoices[2].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/MachineLittle") as AudioClip;
                    break;
                case 3:
                    // This room plays its sound as soon as it is built, not when a choice is
                    // picked.
                    NGUITools.PlaySound(Resources.Load("Sound/RatAttack") as AudioClip);

                    digAncientTombEvent.eventChoices = new EventChoice[4];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("强行闯出去");
                    digAncientTombEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[0].effectAttri = 1;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("开枪射击它们的首领");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.VeryHard;
                    digAncientTombEvent.eventChoices[1].effectAttri = 2;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[1].leftTimes = 1;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("点燃火焰驱赶");
                    digAncientTombEvent.eventChoices[2].effectAttri = 3;
                    digAncientTombEvent.eventChoices[2].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[2].leftTimes = 1;
                    digAncientTombEvent.eventChoices[2].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/FlameThrower") as AudioClip;

                    digAncientTombEvent.eventChoices[3].choiceText = LTLocalization.GetText("先试着冷静下来");
                    digAncientTombEvent.eventChoices[3].effectAttri = 5;
                    digAncientTombEvent.eventChoices[3].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[3].leftTimes = 1;
                    digAncientTombEvent.eventChoices[3].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[3].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    break;
                case 4:
                    digAncientTombEvent.eventChoices = new EventChoice[2];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("继续前进");
                    digAncientTombEvent.eventChoices[0].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("搜寻物资");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.Easy;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 2;
                    digAncientTombEvent.eventChoices[1].leftTimes = 2;
                    digAncientTombEvent.eventChoices[1].effectAttri = 3;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/Search") as AudioClip;
                    break;
                case 5:
                    digAncientTombEvent.eventChoices = new EventChoice[3];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    // In half of these rooms, haveSpeTrap is set on the shared tomb event.
                    if (UnityEngine.Random.value <= 0.5f)
                    {
                        digAncientTombEvent.haveSpeTrap = true;
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("打开");
                    digAncientTombEvent.eventChoices[0].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/Search") as AudioClip;


                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("调查");
                    digAncientTombEvent.eventChoices[1].effectAttri = 3;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[1].leftTimes = 1;
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("继续前进");
                    digAncientTombEvent.eventChoices[2].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;
                    break;
                case 6:
                    digAncientTombEvent.eventChoices = new EventChoice[4];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("大量拿取");
                    digAncientTombEvent.eventChoices[0].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/Search") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("中量拿取");
                    digAncientTombEvent.eventChoices[1].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/Search") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("少量拿取");
                    digAncientTombEvent.eventChoices[2].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/Search") as AudioClip;

                    digAncientTombEvent.eventChoices[3].choiceText = LTLocalization.GetText("拿取无毒的部分");
                    digAncientTombEvent.eventChoices[3].effectAttri = 3;
                    digAncientTombEvent.eventChoices[3].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[3].soundClip = Resources.Load("Sound/Search") as AudioClip;
                    break;
                case 7:
                    digAncientTombEvent.eventChoices = new EventChoice[4];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("强行闯过");
                    digAncientTombEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[0].effectAttri = 4;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("快速通过");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.VeryHard;
                    digAncientTombEvent.eventChoices[1].effectAttri = 2;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[1].leftTimes = 1;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("小心通过");
                    digAncientTombEvent.eventChoices[2].effectAttri = 5;
                    digAncientTombEvent.eventChoices[2].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[2].leftTimes = 1;
                    digAncientTombEvent.eventChoices[2].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[3].choiceText = LTLocalization.GetText("搜索遗物");
                    digAncientTombEvent.eventChoices[3].effectAttri = 3;
                    digAncientTombEvent.eventChoices[3].nowLeftTimes = 2;
                    digAncientTombEvent.eventChoices[3].leftTimes = 2;
                    digAncientTombEvent.eventChoices[3].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[3].soundClip = Resources.Load("Sound/Search") as AudioClip;
                    break;
                case 8:
                    digAncientTombEvent.eventChoices = new EventChoice[3];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();

                        int randomBefore = UnityEngine.Random.Range(0, ReGameController.Instance.TreasureNameBefore.Count);
                        // Count - 4 keeps the last four materials and names out of this room's
                        // treasures, so both tables need more than four entries.
                        int randomMat = UnityEngine.Random.Range(0, ReGameController.Instance.TreasureMaterial.Count - 4);
                        int randomName = UnityEngine.Random.Range(0, ReGameController.Instance.TreasureName.Count - 4);

                        digAncientTombEvent.eventChoices[i].choiceText = "《" + LTLocalization.GetText(ReGameController.Instance.TreasureNameBefore[randomBefore].name) + LTLocalization.GetText(ReGameController.Instance.TreasureMaterial[randomMat].name) + LTLocalization.GetText(ReGameController.Instance.TreasureName[randomName].name) + "》";
                        digAncientTombEvent.eventChoices[i].callSpeFucParam = (ReGameController.Instance.TreasureNameBefore[randomBefore].value * (ReGameController.Instance.TreasureMaterial[randomMat].value + ReGameController.Instance.TreasureName[randomName].value)).ToString();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                        digAncientTombEvent.eventChoices[i].simpleTimeBar = true;
                        digAncientTombEvent.eventChoices[i].soundClip = Resources.Load("Sound/Search") as AudioClip;
                    }
                    break;
                case 9:
                    // goodCoffinID is drawn before the three coffin choices, which occupy indices
                    // 0 to 2.
                    goodCoffinID = UnityEngine.Random.Range(0, 3);

                    digAncientTombEvent.eventChoices = new EventChoice[4];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("打开第一座棺材");
                    digAncientTombEvent.eventChoices[0].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/OpenStoneDoor") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("打开第二座棺材");
                    digAncientTombEvent.eventChoices[1].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/OpenStoneDoor") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("打开第三座棺材");
                    digAncientTombEvent.eventChoices[2].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/OpenStoneDoor") as AudioClip;

                    digAncientTombEvent.eventChoices[3].choiceText = LTLocalization.GetText("仔细探查");
                    digAncientTombEvent.eventChoices[3].effectAttri = 3;
                    digAncientTombEvent.eventChoices[3].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[3].leftTimes = 1;
                    digAncientTombEvent.eventChoices[3].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[3].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    break;

                case 10:
                    digAncientTombEvent.eventChoices = new EventChoice[4];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }
                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("强行通过");
                    digAncientTombEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[0].effectAttri = 4;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("射击鳄鱼");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.VeryHard;
                    digAncientTombEvent.eventChoices[1].effectAttri = 2;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[1].leftTimes = 1;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/GunReady") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("投掷诱饵");
                    digAncientTombEvent.eventChoices[2].effectAttri = 3;
                    digAncientTombEvent.eventChoices[2].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[2].leftTimes = 1;
                    // The bait costs 5 of resource 1 before scaling and can be used once.
                    digAncientTombEvent.eventChoices[2].costResource = new GetResource(1, 5);
                    digAncientTombEvent.eventChoices[2].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/JumpWindow") as AudioClip;

                    digAncientTombEvent.eventChoices[3].choiceText = LTLocalization.GetText("收集淡水");
                    digAncientTombEvent.eventChoices[3].effectAttri = 5;
                    digAncientTombEvent.eventChoices[3].nowLeftTimes = 2;
                    digAncientTombEvent.eventChoices[3].leftTimes = 2;
                    digAncientTombEvent.eventChoices[3].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[3].soundClip = Resources.Load("Sound/LoadWater") as AudioClip;
                    break;

                case 11:
                    digAncientTombEvent.eventChoices = new EventChoice[3];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("暴力破坏");
                    digAncientTombEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[0].effectAttri = 1;
                    digAncientTombEvent.eventChoices[0].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[0].leftTimes = 1;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/TearDown") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("破解机关");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[1].effectAttri = 3;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[1].leftTimes = 1;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/LockPick") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("慢慢把门凿开");
                    digAncientTombEvent.eventChoices[2].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[2].effectAttri = 4;
                    // Chiselling costs 30 of resource 1 before scaling and has no use limit.
                    digAncientTombEvent.eventChoices[2].costResource = new GetResource(1, 30);
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/MachineLittle") as AudioClip;
                    break;
                case 12:
                    // Both lists are cleared so that a repeated password room starts fresh.
                    hideRoadPassword.Clear();
                    hideRoadPasswordEntered.Clear();

                    List<int> randomPIndex = new List<int>();
                    randomPIndex.Add(0);
                    randomPIndex.Add(1);
                    randomPIndex.Add(2);
                    randomPIndex.Add(3);

                    // Drawing and removing until the pool is empty gives a random permutation of 0
                    // to 3, for example 2, 0, 3, 1.
                    while (randomPIndex.Count > 0)
                    {
                        int randomIndex = UnityEngine.Random.Range(0, randomPIndex.Count);
                        hideRoadPassword.Add(randomPIndex[randomIndex]);
                        randomPIndex.RemoveAt(randomIndex);
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        // Writes the button names into #Target0# to #Target3# in permutation
                        // order. The description was rebuilt at the top of this branch, so the
                        // placeholders are present each time.
                        digAncientTombEvent.baseDescribe[0] = digAncientTombEvent.baseDescribe[0].Replace("#Target" + i + "#", LTLocalization.GetText(GlobalData.AncientTombHidenRoadName[hideRoadPassword[i]]));
                    }

                    digAncientTombEvent.eventChoices = new EventChoice[4];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        // Button i always carries name i; only the order given in the description
                        // is random.
                        digAncientTombEvent.eventChoices[i].choiceText = LTLocalization.GetText("按下") + LTLocalization.GetText(GlobalData.AncientTombHidenRoadName[i]);
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                        digAncientTombEvent.eventChoices[i].quickReact = true;
                        digAncientTombEvent.eventChoices[i].soundClip = Resources.Load("Sound/Rock") as AudioClip;
                    }
                    break;
                case 13:
                    digAncientTombEvent.eventChoices = new EventChoice[2];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("继续前进");
                    digAncientTombEvent.eventChoices[0].simpleTimeBar = true;
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("收集石油");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 2;
                    digAncientTombEvent.eventChoices[1].leftTimes = 2;
                    digAncientTombEvent.eventChoices[1].effectAttri = 2;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/LoadWater") as AudioClip;
                    break;
                case 14:
                    digAncientTombEvent.eventChoices = new EventChoice[3];
                    for (int i = 0; i < digAncientTombEvent.eventChoices.Length; i++)
                    {
                        digAncientTombEvent.eventChoices[i] = new EventChoice();
                        digAncientTombEvent.eventChoices[i].callSpeFuc = "AncientTombInteract";
                    }

                    digAncientTombEvent.eventChoices[0].choiceText = LTLocalization.GetText("清理废墟");
                    digAncientTombEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Normal;
                    digAncientTombEvent.eventChoices[0].effectAttri = 4;
                    // Clearing costs 30 of resource 1 before scaling.
                    digAncientTombEvent.eventChoices[0].costResource = new GetResource(1, 30);
                    digAncientTombEvent.eventChoices[0].soundClip = Resources.Load("Sound/TearDown") as AudioClip;

                    digAncientTombEvent.eventChoices[1].choiceText = LTLocalization.GetText("蛮力破坏");
                    digAncientTombEvent.eventChoices[1].hardLevel = EventChoiceHardLevel.Hard;
                    digAncientTombEvent.eventChoices[1].effectAttri = 1;
                    digAncientTombEvent.eventChoices[1].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[1].leftTimes = 1;
                    digAncientTombEvent.eventChoices[1].soundClip = Resources.Load("Sound/TearDown") as AudioClip;

                    digAncientTombEvent.eventChoices[2].choiceText = LTLocalization.GetText("查看薄弱位置");
                    digAncientTombEvent.eventChoices[2].effectAttri = 3;
                    digAncientTombEvent.eventChoices[2].nowLeftTimes = 1;
                    digAncientTombEvent.eventChoices[2].leftTimes = 1;
                    digAncientTombEvent.eventChoices[2].hardLevel = EventChoiceHardLevel.Easy;
                    digAncientTombEvent.eventChoices[2].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;
                    break;
            }
        }

        // The main chamber and every room type both get their rates here before the event goes
        // live.
        ManageChoiceSuccessRate(digAncientTombEvent.eventChoices);
        SetNowEvent(digAncientTombEvent);
    }

    //刷新挖宝分支
    public void RefreshDigAncientEvent()
    {
        // 0 means no depth yet. Once drawn, the depth of 1 to 15 stays for later refreshes.
        if (treasureDeep == 0)
        {
            treasureDeep = UnityEngine.Random.Range(1, 16);
        }

        digAncientEvent.eventName = LTLocalization.GetText("考古挖掘");

        if (digAncientEvent.baseDescribe.Length == 0)
        {
            digAncientEvent.baseDescribe = new string[1];
        }

        // Shows nowDeep and digTime as stored, with a fixed limit of 6 written into the text.
        digAncientEvent.baseDescribe[0] = LTLocalization.GetText("探测目标文物的深度，并以此深度为目标进行挖掘吧！不过时间有限，我们只能挖掘6次。") + "\n\n[b]" + LTLocalization.GetText("当前挖掘深度") + " " + nowDeep + LTLocalization.GetText("米") + "\n" + LTLocalization.GetText("当前挖掘次数") + " " + digTime + "/6[-]";

        digAncientEvent.eventChoices = new EventChoice[4];
        for (int i = 0; i < 4; i++)
        {
            digAncientEvent.eventChoices[i] = new EventChoice();
        }

        digAncientEvent.eventChoices[0].choiceText = LTLocalization.GetText("探测深度");
        digAncientEvent.eventChoices[0].callSpeFuc = "TestDeep";
        // All four choices draw their difficulty from 1 to 3 independently.
        digAncientEvent.eventChoices[0].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 4);
        digAncientEvent.eventChoices[0].effectAttri = 3;
        digAncientEvent.eventChoices[0].leftTimes = 1;
        digAncientEvent.eventChoices[0].nowLeftTimes = 1;
        digAncientEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;

        digAncientEvent.eventChoices[1].choiceText = LTLocalization.GetText("轻度挖掘");
        digAncientEvent.eventChoices[1].callSpeFuc = "DigEasy";
        digAncientEvent.eventChoices[1].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 4);
        digAncientEvent.eventChoices[1].effectAttri = 2;
        // Light, medium and heavy digs cost 6, 9 and 12 of resource 1 before danger scaling.
        digAncientEvent.eventChoices[1].costResource = new GetResource(1, 6);
        digAncientEvent.eventChoices[1].soundClip = Resources.Load("Sound/DigDirt") as AudioClip;

        digAncientEvent.eventChoices[2].choiceText = LTLocalization.GetText("中度挖掘");
        digAncientEvent.eventChoices[2].callSpeFuc = "DigMiddle";
        digAncientEvent.eventChoices[2].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 4);
        digAncientEvent.eventChoices[2].effectAttri = 4;
        digAncientEvent.eventChoices[2].costResource = new GetResource(1, 9);
        digAncientEvent.eventChoices[2].soundClip = Resources.Load("Sound/DigDirt") as AudioClip;

        digAncientEvent.eventChoices[3].choiceText = LTLocalization.GetText("重度挖掘");
        digAncientEvent.eventChoices[3].callSpeFuc = "DigHard";
        digAncientEvent.eventChoices[3].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(1, 4);
        digAncientEvent.eventChoices[3].effectAttri = 1;
        digAncientEvent.eventChoices[3].costResource = new GetResource(1, 12);
        digAncientEvent.eventChoices[3].soundClip = Resources.Load("Sound/DigDirt") as AudioClip;

        ManageChoiceSuccessRate(digAncientEvent.eventChoices);
        SetNowEvent(digAncientEvent);
    }

    //刷新糖豆分支
    public void RefreshSugarBeanEvent(bool speBean)
    {
        // Default and unlisted events both map to -1 for the return jump.
        int enterPriviousID = allEventData.IndexOf(nowEventData);
        if (enterPriviousID == 0)
        {
            enterPriviousID = -1;
        }

        sugarBeanEvent.eventName = LTLocalization.GetText(speBean ? "隐藏版特殊糖豆" : "怪味糖豆");
        if (sugarBeanEvent.baseDescribe.Length == 0)
        {
            sugarBeanEvent.baseDescribe = new string[1];
        }
        sugarBeanEvent.baseDescribe[0] = LTLocalization.GetText("该选个什么颜色的呢？最好别是什么太奇怪的口味。");

        string[,] textTemplate = speBean ? GlobalData.SpeSugarBeanText : GlobalData.SugarBeanText;

        List<int> beanList = new List<int>();
        // For a string[,], Length counts every cell, so dividing by 3 gives the row count. Four
        // distinct rows are drawn, so a table needs at least four.
        for (int i = 0; i < textTemplate.Length / 3; i++)
        {
            beanList.Add(i);
        }

        sugarBeanEvent.eventChoices = new EventChoice[4];
        for (int i = 0; i < 4; i++)
        {
            int randomLeft = beanList[UnityEngine.Random.Range(0, beanList.Count)];
            beanList.Remove(randomLeft);

            sugarBeanEvent.eventChoices[i] = new EventChoice();
            // When a stored preference keyed by the bean's raw name reads "true", the third column
            // is appended in parentheses; otherwise only the localized name shows.
            sugarBeanEvent.eventChoices[i].choiceText = LTLocalization.GetText(textTemplate[randomLeft, 0]) + (ReGameDataController.playerPrefData.playerPrefData.GetString(textTemplate[randomLeft, 0]) == "true" ? "(" + textTemplate[randomLeft, 2] + ")" : string.Empty);
            sugarBeanEvent.eventChoices[i].callSpeFuc = speBean ? "TakeSpeSugarBean" : "TakeSugarBean";
            // The row index is passed to the handler as the parameter.
            sugarBeanEvent.eventChoices[i].callSpeFucParam = randomLeft.ToString();
            sugarBeanEvent.eventChoices[i].quickReact = true;
            sugarBeanEvent.eventChoices[i].successEventID = enterPriviousID;
            sugarBeanEvent.eventChoices[i].soundClip = Resources.Load("Sound/eat") as AudioClip;
        }

        ManageChoiceSuccessRate(sugarBeanEvent.eventChoices);
        SetNowEvent(sugarBeanEvent);
    }

    //刷新猎人小屋
    public void RefreshHunterEvent()
    {
        // Kept in a field rather than a local, because FindHunterAnimal reuses it for the hunt's
        // exits.
        FinishHunerEventJumpEventID = allEventData.IndexOf(nowEventData);
        if (FinishHunerEventJumpEventID == 0)
        {
            FinishHunerEventJumpEventID = -1;
        }

        hunterEvent.eventName = LTLocalization.GetText("追踪猎物");
        if (hunterEvent.baseDescribe.Length == 0)
        {
            hunterEvent.baseDescribe = new string[1];
        }
        hunterEvent.baseDescribe[0] = LTLocalization.GetText("这儿有诸多活动痕迹表明，我们很可能可以追踪到一头富含热量和蛋白质的猎物，不过摆在面前有三条路可供选择。");

        hunterEvent.eventChoices = new EventChoice[4];
        for (int i = 0; i < 4; i++)
        {
            hunterEvent.eventChoices[i] = new EventChoice();
        }

        hunterEvent.eventChoices[0].choiceText = LTLocalization.GetText("探寻最佳路线");
        hunterEvent.eventChoices[0].callSpeFuc = "AddHunterRate";
        hunterEvent.eventChoices[0].effectAttri = 3;
        hunterEvent.eventChoices[0].hardLevel = EventChoiceHardLevel.Easy;
        // Scouting costs 10 of resource 1 and can be used once.
        hunterEvent.eventChoices[0].costResource = new GetResource(1, 10);
        hunterEvent.eventChoices[0].leftTimes = 1;
        hunterEvent.eventChoices[0].nowLeftTimes = 1;
        hunterEvent.eventChoices[0].soundClip = Resources.Load("Sound/NPC/0Meet0") as AudioClip;

        hunterEvent.eventChoices[1].choiceText = LTLocalization.GetText("崎岖的山路");
        hunterEvent.eventChoices[1].callSpeFuc = "GoHunterRoad";
        hunterEvent.eventChoices[1].effectAttri = 1;
        hunterEvent.eventChoices[1].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(2, 4);

        hunterEvent.eventChoices[2].choiceText = LTLocalization.GetText("泥泞的小径");
        hunterEvent.eventChoices[2].callSpeFuc = "GoHunterRoad";
        hunterEvent.eventChoices[2].effectAttri = 2;
        hunterEvent.eventChoices[2].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(2, 4);

        hunterEvent.eventChoices[3].choiceText = LTLocalization.GetText("遥远的道路");
        hunterEvent.eventChoices[3].callSpeFuc = "GoHunterRoad";
        hunterEvent.eventChoices[3].effectAttri = 4;
        hunterEvent.eventChoices[3].hardLevel = (EventChoiceHardLevel)UnityEngine.Random.Range(2, 4);

        for (int i = 1; i < 4; i++)//1-3 三个分支的额外属性
        {
            // Only a failed route leaves the branch; success has no jump id here.
            hunterEvent.eventChoices[i].failEventID = FinishHunerEventJumpEventID;
            hunterEvent.eventChoices[i].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;
        }

        ManageChoiceSuccessRate(hunterEvent.eventChoices);
        SetNowEvent(hunterEvent);
    }

    //抓到猎物
    public void FindHunterAnimal()
    {
        // Picks an animal from the prefab data and, with a one-in-three chance, marks it as hurt.
        HunterAnimalID = UnityEngine.Random.Range(0, RePrefabController.Instance.HunterAnimalData.Count);
        bool hurt = UnityEngine.Random.Range(0, 3) == 0;

        hunterEvent.eventName = LTLocalization.GetText("找到猎物！");
        if (hunterEvent.baseDescribe.Length == 0)
        {
            hunterEvent.baseDescribe = new string[1];
        }
        hunterEvent.baseDescribe[0] = LTLocalization.GetText("我们成功的追踪到了猎物！一头") + (hurt ? LTLocalization.GetText("受伤的") : string.Empty) + LTLocalization.GetText(RePrefabController.Instance.HunterAnimalData[HunterAnimalID].animalName) + "\n" + LTLocalization.GetText(RePrefabController.Instance.HunterAnimalData[HunterAnimalID].animalDescribe) + (hurt ? "\n" + LTLocalization.GetText("不过它的伤势会为我们的捕猎行动降低一些风险。") : string.Empty);

        hunterEvent.eventChoices = new EventChoice[4];
        for (int i = 0; i < 4; i++)
        {
            hunterEvent.eventChoices[i] = new EventChoice();

            hunterEvent.eventChoices[i].callSpeFuc = "FightHunterAnimal";
            // Each approach takes its difficulty from the animal's hardLv by position, so hardLv
            // needs at least four entries. A hurt animal lowers each difficulty by one, floored at
            // 0.
            hunterEvent.eventChoices[i].hardLevel = RePrefabController.Instance.HunterAnimalData[HunterAnimalID].hardLv[i];
            if (hurt)
            {
                hunterEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)Mathf.Max(0, (int)hunterEvent.eventChoices[i].hardLevel - 1);
            }
            hunterEvent.eventChoices[i].successEventID = FinishHunerEventJumpEventID;
            hunterEvent.eventChoices[i].failEventID = FinishHunerEventJumpEventID;
        }

        hunterEvent.eventChoices[0].choiceText = LTLocalization.GetText("接近肉搏");
        hunterEvent.eventChoices[0].effectAttri = 1;
        hunterEvent.eventChoices[0].soundClip = Resources.Load("Sound/Player/PlayerDie4") as AudioClip;

        hunterEvent.eventChoices[1].choiceText = LTLocalization.GetText("远程狙击");
        hunterEvent.eventChoices[1].effectAttri = 2;
        hunterEvent.eventChoices[1].soundClip = Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip;

        hunterEvent.eventChoices[2].choiceText = LTLocalization.GetText("诱饵迷晕");
        hunterEvent.eventChoices[2].effectAttri = 3;
        // The bait costs the animal's own baitSupplyCost of resource 1.
        hunterEvent.eventChoices[2].costResource = new GetResource(1, RePrefabController.Instance.HunterAnimalData[HunterAnimalID].baitSupplyCost);
        hunterEvent.eventChoices[2].soundClip = Resources.Load("Sound/JumpWindow") as AudioClip;

        hunterEvent.eventChoices[3].choiceText = LTLocalization.GetText("耐力追逐");
        hunterEvent.eventChoices[3].effectAttri = 4;
        hunterEvent.eventChoices[3].soundClip = Resources.Load("Sound/FootStepContinue") as AudioClip;

        ManageChoiceSuccessRate(hunterEvent.eventChoices);
        SetNowEvent(hunterEvent);
    }

    //刷新吧台分支
    public void RefreshDrinkWineEvent()
    {
        int enterPriviousID = allEventData.IndexOf(nowEventData);
        if (enterPriviousID == 0)
        {
            enterPriviousID = -1;
        }

        drinkWineEvent.eventName = LTLocalization.GetText("想喝点什么？");
        if (drinkWineEvent.baseDescribe.Length == 0)
        {
            drinkWineEvent.baseDescribe = new string[1];
        }
        drinkWineEvent.baseDescribe[0] = LTLocalization.GetText("这里出售四种酒类。越烈性的酒越容易喝醉，但对于老饕来说，也往往能带来越强的增益。");

        drinkWineEvent.eventChoices = new EventChoice[4];
        for (int i = 0; i < 4; i++)
        {
            drinkWineEvent.eventChoices[i] = new EventChoice();
        }

        for (int i = 0; i < 4; i++)
        {
            drinkWineEvent.eventChoices[i].choiceText = LTLocalization.GetText(GlobalData.WineName[i]);
            drinkWineEvent.eventChoices[i].callSpeFuc = "DrinkWine";
            drinkWineEvent.eventChoices[i].effectAttri = 4;
            // Wine i has difficulty 1 + i and costs 5 × (1 + i) of resource 0, halved when
            // haveBarHalfDiscount is set; for example, the third wine's 15 becomes 7.5 before it
            // is passed to GetResource.
            drinkWineEvent.eventChoices[i].hardLevel = (EventChoiceHardLevel)(1 + i);
            drinkWineEvent.eventChoices[i].costResource = new GetResource(0, 5 * (1 + i) * (ReGameController.Instance.worldData.haveBarHalfDiscount ? 0.5f : 1));
            // Success and failure both return to the event that was live before, or to -1.
            drinkWineEvent.eventChoices[i].successEventID = enterPriviousID;
            drinkWineEvent.eventChoices[i].failEventID = enterPriviousID;
            drinkWineEvent.eventChoices[i].soundClip = Resources.Load("Sound/Drink") as AudioClip;
        }

        ManageChoiceSuccessRate(drinkWineEvent.eventChoices);
        SetNowEvent(drinkWineEvent);
    }
}
