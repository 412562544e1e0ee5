using UnityEngine;

/// <summary>
/// Asks ItemPopup to show the picture of ObjectName when ShowImage is set.
/// </summary>
public class PlayerInteractEvent : GameEvent
{
    public string ObjectName;
    public bool ShowImage;
    public Item MyItem;

    public PlayerInteractEvent(string objectName, bool showImage, Item myItem)
    {
        ObjectName = objectName;
        ShowImage = showImage;
        MyItem = myItem;
    }
}
