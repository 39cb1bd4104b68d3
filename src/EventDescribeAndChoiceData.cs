/*
 * Serializable data holders for an event's description and the choices offered in it, plus single
 * dialogue lines. They have public fields only. The one piece of logic is EventChoice's
 * constructor, which creates both resource objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class EventChoice
{

    public string choiceText;
    public string callSpeFuc;
    public string callSpeFucParam;

    public int leftTimes;
    public int nowLeftTimes;

    public AudioClip soundClip;

    public bool quickReact;
    public bool simpleTimeBar;
    public EventChoiceHardLevel hardLevel;

    public int effectAttri;

    public GetResource costResource;
    public GetResource realCostResource;
    public string addInfo;

    public int baseChance;
    public float effectRate;

    public string[] choosePlayerSpeak;

    public string successAnimName;
    public int successEventID;
    public string failAnimName;
    public int failEventID;

    public EndEventType endEventType;

    public bool hide;
    public bool noTranslation;

    /// <summary>
    /// A new choice starts with non-null cost objects, so code reading costResource or
    /// realCostResource does not meet null on a fresh instance.
    /// </summary>
    public EventChoice()
    {
        costResource = new GetResource();
        realCostResource = new GetResource();
    }
}

[System.Serializable]
public class EventDescribeAndChoiceData
{
    public string eventName;
    public int minDangerLv;
    public bool haveSpeTrap;
    public bool generateRandomTradeChoice;
    public bool generateAbandonTrainChoice;
    public bool generateRandomPrisonerChoice;
    public bool generateRandomRuinRoomChoice;
    public float collapseRate;
    public float collapseDamageRate;
    public int collapseJumpID;
    public string meetSound;
    public string meetFuc;
    public string endFuc;
    public string meetPlayerSpeak;
    public string meetSelfSpeak;
    public string autoSelfSpeak;
    public List<string> randomAutoSelfSpeak;
    public List<string> randomTalkText;
    public Sprite[] randomSprite;
    public Spine.Unity.SkeletonAnimation targetSkeleton;
    public string[] randomSkin;
    public string startAnim;
    public bool startAnimLoop;
    public GameObject[] randomEventObj;
    public GameObject[] bindingEventObj;
    /// <summary>
    /// The -1 initializer sets this field apart from the 0 that other int fields start with.
    /// </summary>
    public int setBossLv = -1;
    public float randomNpcWoundMulti;
    /// <summary>
    /// Starts at -1 rather than the int default of 0.
    /// </summary>
    public int setEnemyLoseJumpEventID = -1;
    public bool forceStop;
    public string[] baseDescribe;
    public EventChoice[] eventChoices;
}
/// <summary>
/// One dialogue line, a flag telling whether the player says it, and a function name stored as a
/// string.
/// </summary>
[System.Serializable]
public class NPCTalkText
{
    public string talkText;
    public bool isPlayer;
    public string callFuc;
}
