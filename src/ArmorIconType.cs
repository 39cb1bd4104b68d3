/*
 * Picks an armor icon's usage, numbered 0 to 6 in declaration order.
 */
using System;

[Flags]
public enum ArmorIconType
{
    equip = 0,
    recipe,
    unequip,
    show,
    shop,
    icon,
    enhance, //强化时候的
}
