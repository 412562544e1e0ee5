/*
 * Mirrors the item's on state by showing or hiding its sprite and raises FinishInteractItem on
 * each change; with no click handler, it changes only when other code calls SetOn or ImmediateOn.
 */
using UnityEngine;

public class ItemIndicator : Item
{
    SpriteRenderer spriteRenderer;

    new void Start()
    {
        base.Start();
        spriteRenderer = GetComponent<SpriteRenderer>();      
       
        OnTurnedOff += ItemOnTurnedOff;
        OnTurnedOn += ItemOnTurnedOn;

        // Applies the serialized state at once so the sprite matches from the start.
        ImmediateOn(IsOn);
    }

    // Update is called once per frame
    new void Update()
    {
        base.Update();
    }

    void ItemOnClick(Transform transform)
    {
        
    }

    void ItemOnTurnedOff()
    {
        Debug.Log("Indicator turned off");
        spriteRenderer.enabled = false;

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void ItemOnTurnedOn()
    {
        Debug.Log("Indicator turned on");
        spriteRenderer.enabled = true;

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }
}
