using UnityEngine;

/// <summary>
/// Asks every listening PopUpText or CanvasText to show Text.
/// </summary>
public class PopupTextEvent : GameEvent
{
    public string Text;

    public PopupTextEvent(string text)
    {
        Text = text;
    }
}
