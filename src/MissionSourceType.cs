/*
 * Mission sources numbered from 0: main, branch, diplomacy.
 */
using System;

[Flags]
public enum MissionSourceType
{
    main,
    branch,
    diplomacy
}
