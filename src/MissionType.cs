/*
 * Mission kinds, numbered 0 to 7 with reach first.
 */
using System;

[Flags]
public enum MissionType
{
    reach,
    explore,
    fight,
    finditem,
    fightBoss,
    defuseBomb,
    rescueHostage,
    clearBuilding,
}
