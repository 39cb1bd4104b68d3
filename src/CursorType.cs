/*
 * Seven cursor kinds, numbered 0 to 6, with normal as 0.
 */
using System;

[Flags]
public enum CursorType
{
    normal = 0,
    sell,
    throwaway,
    chooseCarFightTarget,
    chooseEnemyTarget,
    chooseSelfTarget,
    drag
}
