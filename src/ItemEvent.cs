using UnityEngine;

/// <summary>
/// Raised when an item is switched on or off; StoryProgression follows it by Name.
/// </summary>
public class ItemEvent : GameEvent
{
    public string Name;
    public bool IsOn;
    public GameObject ItemObject;

    public ItemEvent(string name, bool isOn, GameObject itemObject)
    {
        Name = name;
        IsOn = isOn;
        ItemObject = itemObject;
    }
}
