using System;

/// <summary>
/// Food icon uses: recipe is 0, show 1, shop 2.
/// </summary>
[Flags]
public enum FoodIconType
{
    recipe = 0,
    show,
    shop,
}
