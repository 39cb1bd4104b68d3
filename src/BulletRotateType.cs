/*
 * Bullet rotation choices: none is 0, faceTarget 1, autoRotate 2.
 */
using System;

[Flags]
public enum BulletRotateType
{
    none = 0,
    faceTarget = 1,
    autoRotate = 2,
}
