/*
 * Med icon uses, numbered 0 to 4 in declaration order.
 */
using System;

[Flags]
public enum MedIconType
{
    use = 0,
    recipe,
    show,
    shop,
    recipeResource,
}
