using UnityEngine;

/// <summary>
/// Tells Fear that the player stops being afraid.
/// </summary>
public class PlayerStopFearEvent : GameEvent
{
}
