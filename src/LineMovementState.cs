/// <summary>
/// Whether a mover is driving along its line.
/// </summary>
public enum LineMovementState
{
    Moving
}
