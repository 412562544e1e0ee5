using UnityEngine;

/// <summary>
/// Moves the camera one seat position in MoveDirection (-1 or 1).
/// </summary>
public class MovePositionEvent : GameEvent
{
    public int MoveDirection;

    public MovePositionEvent(int moveDirection)
    {
        MoveDirection = moveDirection;
    }
}
