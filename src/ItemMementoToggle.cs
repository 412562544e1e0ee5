/*
 * Toggleable item that can be limited to a single turn-on and gated on a mission objective. A
 * click either requests a state change through SetOn or, when the objective gate fails, raises
 * FinishInteractItem, the OnFailTurnedOn delegate and an optional failure sound. Turning on shows
 * OnObjects and hides OffObjects, and turning off does the reverse. Both report through ItemEvent
 * and FinishInteractItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemMementoToggle : Item
{
    public bool OnlyOnce;

    [Header("Use objective")]
    public bool InteractAfterObjectiveDone;
    public PB.MISSIONS Mission;
    public PB.OBJECTIVES Objective;
    private string strMissionId;
    private string strObjectiveId;

    public bool DisappearAfterClick;

    [Header("Sounds")]
    public string AudioWhenFailed;

    public List<GameObject> OnObjects = new List<GameObject>();
    public List<GameObject> OffObjects = new List<GameObject>();

    // Start is called before the first frame update
    new void Start()
    {
        base.Start();

        strMissionId = System.Enum.GetName(typeof(PB.MISSIONS), Mission);
        strObjectiveId = System.Enum.GetName(typeof(PB.OBJECTIVES), Objective);

        OnClick += ItemOnClick;
        OnTurnedOn += ItemOnTurnedOn;
        OnTurnedOff += ItemOnTurnedOff;

        // Applies the serialized state synchronously, so the object lists and events reflect it
        // before the first click.
        ImmediateOn(IsOn);
    }

    // Update is called once per frame
    new void Update()
    {
        base.Update();
    }

    void ItemOnClick(Transform transform)
    {
        // With OnlyOnce, clicks after the item is on do nothing here, though the popup finish
        // event and the optional hiding below still run.
        if (OnlyOnce)
        {
            if (!IsOn)
            {
                if (InteractAfterObjectiveDone)
                {
                    if (UserMissionManager.Instance.CheckObjective(strMissionId, strObjectiveId))
                        SetOn(true);
                    else
                        FailInteractEvent();
                }
                else
                {
                    SetOn(true);
                }
            }
        }
        else
        {
            if (InteractAfterObjectiveDone)
            {
                if (UserMissionManager.Instance.CheckObjective(strMissionId, strObjectiveId))
                    SetOn(!IsOn);
                else
                    FailInteractEvent();
            }
            else
            {
                // The target comes from IsOn at click time. Since IsOn changes only after the
                // delay, a second click during the fill computes the same target and is dropped.
                SetOn(!IsOn);
            }
        }

        EventManager.Instance.TriggerEvent(new ItemPopupFinishEvent());

        if (DisappearAfterClick)
            StartCoroutine(SetActive(false, .5f));
    }

    void ItemOnTurnedOn()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));
        EventManager.Instance.TriggerEvent(new PlayerInteractEvent(gameObject.name, false, this));
        
        foreach (GameObject go in OnObjects)
        {
            go.SetActive(true);
        }

        foreach (GameObject go in OffObjects)
        {
            go.SetActive(false);
        }

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void ItemOnTurnedOff()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, false, gameObject));

        foreach (GameObject go in OnObjects)
        {
            go.SetActive(false);
        }

        foreach (GameObject go in OffObjects)
        {
            go.SetActive(true);
        }

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void FailInteractEvent()
    {
        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));

        // Sibling components such as ItemEnabler with ON_FAILED_TURNED_ON hook this delegate.
        if (OnFailTurnedOn != null)
            OnFailTurnedOn();

        if (AudioWhenFailed != string.Empty)
            AudioManager.Instance.Play(AudioWhenFailed);
    }

    IEnumerator SetActive(bool active, float wait)
    {
        yield return new WaitForSeconds(wait);
        gameObject.SetActive(active);
    }
}
