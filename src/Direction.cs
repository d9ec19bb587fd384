/// <summary>
/// Four directions: up, down, left and right, in that order.
/// </summary>
public enum Direction
{
    up,
    down,
    left,
    right
}
