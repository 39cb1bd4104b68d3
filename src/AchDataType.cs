/*
 * Names three serializable value kinds, float, int and bool, numbered 0 to 2.
 */
using System;

[Serializable]
public enum AchDataType
{
    _float = 0,
    _int,
    _bool
}
