using UnityEngine;

/// <summary>
/// Switches off every story item except the one named Exception.
/// </summary>
public class ItemResetEvent : GameEvent
{
    public string Exception;

    public ItemResetEvent(string exception)
    {
        Exception = exception;
    }
}
