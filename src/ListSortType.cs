using System;

[Flags]
public enum ListSortType
{
    /// <summary>
    /// Sort keys numbered 0 to 4; GetTime is the default, 0.
    /// </summary>
    GetTime=0,
    Dps,
    Lv,
    RareLv,
    Value
}
