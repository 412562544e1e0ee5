using UnityEngine;

/// <summary>
/// Tells ZoomInOut to zoom the camera in.
/// </summary>
public class ZoomInEvent : GameEvent
{
}
