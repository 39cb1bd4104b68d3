using System;

/// <summary>
/// Fight advantages, none as 0, the rest numbered 1 to 6.
/// </summary>
[Flags]
public enum FightAdvantage
{
    none = 0,
    explode,
    sneakAttack,
    stunExplode,
    Stun,
    Acid,
    Poison,
}
