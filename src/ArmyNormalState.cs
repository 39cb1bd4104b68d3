/*
 * Dead, talking and fighting are negative; idle is 0; the remaining states are positive.
 */
using System;

[Flags]
public enum ArmyNormalState
{
    dead = -3,
    talking = -2,
    fighting = -1,
    idle = 0,
    run = 1,
    walk = 2,
    work = 3,
    shoot = 4,
    hit = 5
}
