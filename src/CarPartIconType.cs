/*
 * Car part icon uses, numbered 0 to 3 in declaration order.
 */
using System;

[Flags]
public enum CarPartIconType
{
    recipe = 0,
    equiped,
    show,
    shop,
}
