using UnityEngine;

/// <summary>
/// Stops the panic screen effect.
/// </summary>
public class StopPanicEffectEvent : GameEvent
{
}
