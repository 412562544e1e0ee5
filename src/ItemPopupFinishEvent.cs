using UnityEngine;

/// <summary>
/// Raised when an item's popup interaction is over.
/// </summary>
public class ItemPopupFinishEvent : GameEvent
{
}
