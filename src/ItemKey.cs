/*
 * A click starts turning the key on and raises FinishInteractItem right away. When the delayed
 * turn-on completes, an ItemEvent and a second FinishInteractItem follow, so one click yields two
 * finish events.
 */
using UnityEngine;

public class ItemKey : Item
{
    // Start is called before the first frame update
    new void Start()
    {
        base.Start();

        OnClick += ItemOnClick;
        OnTurnedOn += ItemOnTurnedOn;
        OnTurnedOff += ItemOnTurnedOff;
    }

    // Update is called once per frame
    new void Update()
    {
        base.Update();
    }

    void ItemOnClick(Transform transform)
    {
        // IsOn only changes after the 0.1 s wait and DelayTime.
        SetOn(true);
        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void ItemOnTurnedOn()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));
        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void ItemOnTurnedOff()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));
        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }
}
