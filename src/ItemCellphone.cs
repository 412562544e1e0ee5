using UnityEngine;

/// <summary>
/// Clicking starts the timed turn-on. Nothing is bound to turning off.
/// </summary>
public class ItemCellphone : Item
{
    // Start is called before the first frame update
    new void Start()
    {
        base.Start();
        OnClick += ItemOnClick;
        OnTurnedOn += ItemOnTurnedOn;
    }

    // Update is called once per frame
    new void Update()
    {
        base.Update();
    }

    void ItemOnClick(Transform transform)
    {
        SetOn(true);
    }

    void ItemOnTurnedOn()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));
        // Sends true for the interaction flag, where ItemMementoToggle sends false.
        EventManager.Instance.TriggerEvent(new PlayerInteractEvent(gameObject.name, true, this));
    }
}
