/*
 * AllAuto is 3, both skill bits; Capture, 5, also sets Defence's bit.
 */
using System;

[Flags]
public enum AutoStyle
{
    AllHand = 0,
    AutoLittleSkill = 1,
    AutoBigSkill = 2,
    AllAuto = AutoLittleSkill | AutoBigSkill,
    Defence = 4,
    Capture = 5
}
