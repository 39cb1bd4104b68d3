/*
 * Position generation modes: normal 0, balance 1, noOverLay 2.
 */
using System;

[Flags]
public enum GeneratePosType
{
    normal = 0,
    balance,
    noOverLay,
}
