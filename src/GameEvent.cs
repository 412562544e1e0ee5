using UnityEngine;

/// <summary>
/// Base of every event sent through EventManager.
/// </summary>
public class GameEvent
{
}
