using System;

/// <summary>
/// Bullet paths run from direct, 0, to longCurve, 4, in order.
/// </summary>
[Flags]
public enum BulletMoveType
{
    direct = 0,
    veryShortCurve = 1,
    shortCurve = 2,
    middleCurve = 3,
    longCurve = 4,
}
