using UnityEngine;

/// <summary>
/// Tells ZoomInOut to zoom the camera out.
/// </summary>
public class ZoomOutEvent : GameEvent
{
}
