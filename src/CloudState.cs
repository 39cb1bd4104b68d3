/*
 * Three cloud states: normal is 0, more 1, covered 2.
 */
using System;

[Flags]
public enum CloudState
{
    normal = 0,
    more,
    covered
}
