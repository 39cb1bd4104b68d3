/*
 * Hero icon uses, numbered 0 to 7 in declaration order.
 */
using System;

[Flags]
public enum HeroIconType
{
    normal = 0,
    show,
    shop,

    cure,
    practice,

    simpleMission,
    carHero,
    carHeroEquiped,
}
