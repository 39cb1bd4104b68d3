/*
 * AllAuto is 3, combining the AutoAttack and AutoMove bits in one value.
 */
using System;

[Flags]
public enum CarFightAutoStyle
{
    AllHand = 0,
    AutoAttack = 1,
    AutoMove = 2,
    AllAuto = AutoAttack | AutoMove,
}
