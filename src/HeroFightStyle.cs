/*
 * Hero fight styles, Normal as 0, the rest numbered 1 to 5.
 */
using System;

[Flags]
public enum HeroFightStyle
{
    Normal = 0,
    Dam,
    Acc,
    Speed,
    Crit,
    Def
}
