/*
 * Three car fight outcomes: Win is 0, Lose 1, Escape 2.
 */
using System;

[Flags]
public enum CarFightResult
{
    Win = 0,
    Lose,
    Escape,
}
