/*
 * Collectible item: a click turns it on, and the completed turn-on reports the item, the player
 * interaction and the configured objective, then raises FinishInteractItem. It can also hide
 * itself half a second after the click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemMemento : Item
{

    [Header("Objective")]
    public PB.MISSIONS MissionId;
    public PB.OBJECTIVES ObjectiveId;
    public bool AutomaticGetObjective;
    public bool DisappearAfterClick;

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

        if (DisappearAfterClick)
            StartCoroutine(SetActive(false, .5f));
    }

    IEnumerator SetActive(bool active, float wait)
    {
        yield return new WaitForSeconds(wait);
        gameObject.SetActive(active);
    }

    void ItemOnTurnedOn()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));
        EventManager.Instance.TriggerEvent(new PlayerInteractEvent(gameObject.name, true, this));

        string missionId = System.Enum.GetName(typeof(PB.MISSIONS), MissionId);
        string objectiveId = System.Enum.GetName(typeof(PB.OBJECTIVES), ObjectiveId);

        // The ObjectiveEvent with true is added only when AutomaticGetObjective is set; the one
        // with false is always sent.
        if (AutomaticGetObjective)
            EventManager.Instance.TriggerEvent(new ObjectiveEvent(missionId, objectiveId, true));

        EventManager.Instance.TriggerEvent(new ObjectiveEvent(missionId, objectiveId, false));
        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }
}
