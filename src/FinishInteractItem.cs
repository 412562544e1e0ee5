using UnityEngine;

/// <summary>
/// Raised when the player is done with an item; Crosshair and ItemEnabler listen.
/// </summary>
public class FinishInteractItem : GameEvent
{
    public Item MyItem;

    public FinishInteractItem(Item myItem)
    {
        MyItem = myItem;
    }
}
