using UnityEngine;

/// <summary>
/// Raised when a ghost leaves the player's view.
/// </summary>
public class UnseeGhostEvent : GameEvent
{
}
