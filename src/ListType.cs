/*
 * Holds two enums: LocalSpeAddDataType lists location rate and bonus kinds numbered 0 to 16, and
 * ListType lists three list kinds plus None.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public enum LocalSpeAddDataType
{
    humanRate=0,
    enemyRate,
    outdoorItemRate,
    indoorItemRate,
    indoorEventRate,
    moneyRate,
    supplyRate,
    oilRate,
    materialRate,
    medRate,
    goodWeatherRate,
    medGrassNum,
    environmentChangeMoraleRate,
    finishSearchRewardRate,
    normalEventRate,
    resourceRate,
    localMoveSpeedRate,
}
[Flags]
public enum ListType
{
    /// <summary>
    /// None is -1, so the default value 0 is WeaponType.
    /// </summary>
    None=-1,
    WeaponType = 0,
    ArmorType,
    DecorationType,
}
