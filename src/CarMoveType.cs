/// <summary>
/// Five car moves, keep as 0, then closing and distancing speeds.
/// </summary>
public enum CarMoveType
{
    keep = 0,
    halfSpeedClose,
    fullSpeedClose,
    halfSpeedFar,
    fullSpeedFar,
}
