/*
 * Light switch item: each click toggles the on state through the delayed SetOn. The turned-on and
 * turned-off handlers move and rotate the toggle, swap its sprite, show or hide the lamp objects
 * and raise the matching events. Turning on also sends a GhostRepelEvent for each configured ghost
 * location.
 */
using UnityEngine;
using DG.Tweening;

public class ItemLamp : Item
{
    public GameObject Toggle;
    public Vector3 ToggleOnPosition;
    public Vector3 RotationOnPosition;
    public Vector3 ToggleOffPosition;
    public Vector3 RotationOffPosition;
    public Sprite SpriteToggleOn;
    public Sprite SpriteToggleOff;
    SpriteRenderer spriteRenderer;
    public GameObject[] Lamps;
    public GhostLocation[] ghostLocations;
    // Start is called before the first frame update
    new void Start()
    {
        base.Start();
        spriteRenderer = GetComponent<SpriteRenderer>();

        OnClick += ItemOnClick;
        OnTurnedOn += ItemOnTurnedOn;
        OnTurnedOff += ItemOnTurnedOff;

        // The starting state goes through the delayed path too. The handlers, including the ghost
        // repel events when on, run about 0.1 s plus DelayTime after start, and clicks in that
        // window are dropped.
        SetOn(IsOn);
    }

    // Update is called once per frame
    new void Update()
    {
        base.Update();
    }

    void ItemOnClick(Transform transform)
    {
        if (!IsOn)
            SetOn(true);
        else
            SetOn(false);
    }

    void ItemOnTurnedOn()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));
        
        foreach(var ghostLocation in ghostLocations)
        {
            EventManager.Instance.TriggerEvent(new GhostRepelEvent(ghostLocation));
        }

        Toggle.transform.localPosition = ToggleOnPosition;
        Toggle.transform.localEulerAngles = RotationOnPosition;
        SetLamp(true);
        spriteRenderer.sprite = SpriteToggleOn;

        // The popup finish event is raised only on turn-on; turning off sends just the item and
        // finish events.
        EventManager.Instance.TriggerEvent(new ItemPopupFinishEvent());
        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void ItemOnTurnedOff()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, false, gameObject));

        Toggle.transform.localPosition = ToggleOffPosition;
        Toggle.transform.localEulerAngles = RotationOffPosition;
        SetLamp(false);
        spriteRenderer.sprite = SpriteToggleOff;

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }


    void SetLamp(bool isOn)
    {
        foreach (GameObject go in Lamps)
        {
            if (go != null)
                go.SetActive(isOn);
        }
    }
}
