using UnityEngine;

/// <summary>
/// Sends away the ghost standing at Location.
/// </summary>
public class GhostRepelEvent : GameEvent
{
    public GhostLocation Location;

    public GhostRepelEvent(GhostLocation location)
    {
        Location = location;
    }
}
