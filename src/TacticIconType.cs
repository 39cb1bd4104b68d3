/*
 * Tactic icon uses: equip 0, unequip 1, use 2, show 3.
 */
using System;

[Flags]
public enum TacticIconType
{
    equip = 0,
    unequip,
    use,
    show,
}
