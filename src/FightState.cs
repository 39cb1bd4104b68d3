using System;

/// <summary>
/// Fight phases in order: notFighting 0, fightPrepare 1, fightStarted 2.
/// </summary>
[Flags]
public enum FightState
{
    notFighting = 0,
    fightPrepare,
    fightStarted,
}
