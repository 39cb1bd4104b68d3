/*
 * Serializable plain-data classes holding public fields and no behaviour. Each has a public
 * parameterless constructor, explicit in SpeOilWellEvent and implicit in the rest, which
 * XmlSerializer needs to create instances.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class PlotTrigger
{
    public PlotTriggerType plotTriggerType;
    public string callFuc;
    public string callFucParam;
}

[System.Serializable]
public class SpeOilWellEvent
{
    public bool isEnabled;
    public int maxStrength;
    public int leftTime;
    public int targetDepth;
    public int nowDepth;
    /// <summary>
    /// An explicit empty constructor, equivalent to the implicit one that the other classes here
    /// get.
    /// </summary>
    public SpeOilWellEvent()
    {
    }
}
[System.Serializable]
public class SpeNegotiateEvent
{
    public bool isEnabled;
    public int moneyNum;
    public int nowRound;
    public int totalRound;
    public int selfPatient;
    public int enemyPatient;
}
[System.Serializable]
public class WristData
{
    public int round;
    public int winPercent;
    public int strHardID;
    public int conHardID;
    public int playerStamina;
    public int enemyStamina;
}
[System.Serializable]
public class ShootPracticeData
{
    public int shootRingCount;
    public int shootTimeCount;
    public int shootTimeTotal;
}
[System.Serializable]
public class BadFridgeData
{
    public int EatTimeCount;
    public int EatNumCount;
}
