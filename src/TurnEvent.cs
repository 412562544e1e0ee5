using UnityEngine;

/// <summary>
/// Drag toward a side (-1 or 1) that builds up a turn; 0 when the drag stops.
/// </summary>
public class TurnEvent : GameEvent
{
    public int Direction;

    public TurnEvent(int direction)
    {
        Direction = direction;
    }
}
