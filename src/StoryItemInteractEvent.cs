/*
 * GameEvent carrying an item name and whether that item is being activated.
 */
using UnityEngine;

public class StoryItemInteractEvent : GameEvent
{
    public string Item;
    public bool Activate;
    public StoryItemInteractEvent(string item, bool activate)
    {
        this.Item = item;
        this.Activate = activate;
    }
}
