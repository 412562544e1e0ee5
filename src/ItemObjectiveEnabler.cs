using UnityEngine;

/// <summary>
/// A click reports the objective. AutomaticNotified sends an extra true event first.
/// </summary>
[RequireComponent(typeof(Item))]
public class ItemObjectiveEnabler : MonoBehaviour
{
    public PB.MISSIONS Mission;
    public PB.OBJECTIVES Objective;

    public bool OnlyNotify;
    public bool AutomaticNotified;

    Item item;
    // Start is called before the first frame update
    void Start()
    {
        item = GetComponent<Item>();
        item.OnClick += OnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick(Transform transform)
    {
        if (AutomaticNotified)
            EventManager.Instance.TriggerEvent(new ObjectiveEvent(Mission, Objective, true));

        EventManager.Instance.TriggerEvent(new ObjectiveEvent(Mission, Objective, OnlyNotify));
    }
}
