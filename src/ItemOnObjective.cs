/*
 * Item whose sprite shows on or off and that switches to EndOnState when a given mission objective
 * succeeds. Unlike the other item subclasses it calls no base Start, so it has no ItemResetEvent
 * listener, and it hooks no click handler.
 */
using UnityEngine;

public class ItemOnObjective : Item
{
    SpriteRenderer ItemIcon;
    public Sprite ItemOn;
    public Sprite ItemOff;
    public PB.MISSIONS Mission;
    public PB.OBJECTIVES Objective;
    private string strMission;
    private string strObjective;
    public bool EndOnState;

    // Start is called before the first frame update
    new void Start()
    {
        ItemIcon = GetComponent<SpriteRenderer>();

        OnTurnedOn += ItemOnTurnedOn;
        OnTurnedOff += ItemOnTurnedOff;

        strMission = System.Enum.GetName(typeof(PB.MISSIONS), Mission);
        strObjective = System.Enum.GetName(typeof(PB.OBJECTIVES), Objective);

        EventManager.Instance.AddListener<ObjectiveSuccessEvent>(OnObjectiveSuccessEvent);
        // Sets the starting sprite after the usual delay.
        SetOn(IsOn);
    }

    void ItemOnTurnedOn()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));

        ItemIcon.sprite = ItemOn;
    }

    void ItemOnTurnedOff()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, false, gameObject));

        ItemIcon.sprite = ItemOff;
    }

    // Update is called once per frame
    new void Update()
    {

    }

    private void OnObjectiveSuccessEvent(ObjectiveSuccessEvent e)
    {
        // A match raises an ItemEvent now and another when the delayed SetOn completes.
        if (e.ObjectiveId == strObjective && e.MissionId == strMission)
        {
            EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, EndOnState, gameObject));
            SetOn(EndOnState);
        }

        // Raised for every objective success event, matching or not.
        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }
}
