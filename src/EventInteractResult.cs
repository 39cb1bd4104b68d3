using System;

/// <summary>
/// Outcomes rank from BigSuccess at 0 to BigFail at 3.
/// </summary>
[Flags]
public enum EventInteractResult
{
    BigSuccess = 0,
    Success,
    Fail,
    BigFail
}
