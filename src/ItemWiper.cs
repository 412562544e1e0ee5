/*
 * Wiper switch item: clicks toggle the state through the delayed SetOn. The handlers move and
 * rotate the toggle, swap its sprite, start or stop the wiper object, and raise ItemEvent and
 * FinishInteractItem.
 */
using UnityEngine;
using DG.Tweening;

public class ItemWiper : Item
{
    public GameObject Toggle;
    public Vector3 ToggleOnPosition;
    public Vector3 RotationOnPosition;
    public Vector3 ToggleOffPosition;
    public Vector3 RotationOffPosition;
    string currentAnimationName;
    public Sprite SpriteToggleOn;
    public Sprite SpriteToggleOff;
    SpriteRenderer spriteRenderer;
    public WiperScript WiperObject;

    void Awake()
    {
    }

    // Start is called before the first frame update
    new void Start()
    {
        base.Start();
        spriteRenderer = GetComponent<SpriteRenderer>();

        OnClick += ItemOnClick;
        OnTurnedOn += ItemOnTurnedOn;
        OnTurnedOff += ItemOnTurnedOff;

        // The starting state goes through the delayed path, so the wiper is started or stopped
        // about 0.1 s plus DelayTime after start.
        SetOn(IsOn);
    }

    // Update is called once per frame
    new void Update()
    {
        base.Update();
    }

    void ItemOnClick(Transform transform)
    {
        // The parameter is the transform Item.Click passes, which is this item's own.
        Debug.Log(transform.name + " , clicked");

        if (!IsOn)
            SetOn(true);
        else
            SetOn(false);
    }

    void ItemOnTurnedOn()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));

        Toggle.transform.localPosition = ToggleOnPosition;
        Toggle.transform.localEulerAngles = RotationOnPosition;
        spriteRenderer.sprite = SpriteToggleOn;

        // WiperObject must be assigned; both handlers call it without a null check.
        WiperObject.Play();

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void ItemOnTurnedOff()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, false, gameObject));

        Toggle.transform.localPosition = ToggleOffPosition;
        Toggle.transform.localEulerAngles = RotationOffPosition;
        spriteRenderer.sprite = SpriteToggleOff;

        WiperObject.Stop();

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }
}
