using UnityEngine;

/// <summary>
/// Starts the panic screen effect.
/// </summary>
public class StartPanicEffectEvent : GameEvent
{
}
