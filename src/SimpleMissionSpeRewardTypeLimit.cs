/*
 * Special reward kinds, none as 0, others numbered 1 to 9.
 */
using System;

[Flags]
public enum SimpleMissionSpeRewardTypeLimit
{
    none = 0,
    moneyPerDay,
    supplyPerDay,
    oilPerDay,
    dipFavor,
    teamMate,
    resistStrength,
    carBluePrint,
    cookRecipe,
    recoverBuff,
}
