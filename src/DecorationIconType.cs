using System;

/// <summary>
/// Decoration icon uses, numbered 0 to 5 in declaration order.
/// </summary>
[Flags]
public enum DecorationIconType
{
    equip = 0,
    unequip,
    show,
    shop,
    recipe,
    icon,
}
