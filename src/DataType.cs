/*
 * Names 23 stat kinds numbered from 1, so default(DataType), which is 0, matches no named member;
 * every number from 1 to 23 has exactly one stat.
 */
using System;

[Flags]
public enum DataType
{
    Dam = 1,
    Def = 2,
    Acc = 3,
    Speed = 4,
    AntiDef = 5,
    CritRate = 6,
    CritDam = 7,
    Evade = 8,
    AntiCrit = 9,
    BlockRate = 10,
    WoundResist = 11,
    MorRecover = 12,
    MedRate = 13,
    ExpRate = 14,
    TrophieRate = 15,
    SupplyRate = 16,
    SupplyCost = 17,
    MaxHp = 18,
    Str = 19,
    Agl = 20,
    Inte = 21,
    Con = 22,
    Wil = 23
}
