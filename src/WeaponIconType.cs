/*
 * Weapon icon uses, numbered 0 to 5 in declaration order.
 */
using System;

[Flags]
public enum WeaponIconType
{
    equip = 0,
    unequip,
    show,
    shop,
    icon,
    enhance,
}
