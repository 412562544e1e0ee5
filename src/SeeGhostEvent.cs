using UnityEngine;

/// <summary>
/// Raised when a ghost comes into the player's view.
/// </summary>
public class SeeGhostEvent : GameEvent
{
}
