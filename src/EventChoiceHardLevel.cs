using System;

/// <summary>
/// Five difficulty levels, from VeryEasy at 0 to VeryHard at 4.
/// </summary>
[Flags]
public enum EventChoiceHardLevel
{
    VeryEasy=0,
    Easy,
    Normal,
    Hard,
    VeryHard,
}
