/*
 * Plot triggers numbered from 0: Meet, Finish, Defeat, Enter.
 */
using System;

[Flags]
public enum PlotTriggerType
{
    Meet,
    Finish,
    Defeat,
    Enter,
}
