/*
 * Two sun states: normal is 0, covered is 1.
 */
using System;

[Flags]
public enum SunState
{
    normal = 0,
    covered,
}
