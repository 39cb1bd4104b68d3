using System;

[Flags]
public enum ShopType
{
    /// <summary>
    /// The first three values match ListType's WeaponType, ArmorType and DecorationType (0 to 2).
    /// </summary>
    WeaponType = 0,
    ArmorType,
    DecorationType,
    MedType,
    HeroType,
    CarPartRecipeType,
    CarWeaponRecipeType,
    FoodRecipeType,
}
