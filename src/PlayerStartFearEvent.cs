using UnityEngine;

/// <summary>
/// Tells Fear that the player starts being afraid.
/// </summary>
public class PlayerStartFearEvent : GameEvent
{
}
