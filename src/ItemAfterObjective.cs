/*
 * Gates an item's interactability on a mission objective. At start it enables the item only if the
 * objective is already done, and later it enables the item when a matching ObjectiveSuccessEvent
 * arrives.
 */
using UnityEngine;

[RequireComponent(typeof(Item))]
public class ItemAfterObjective : MonoBehaviour
{
    [Header("Use objective")]
    public bool InteractAfterObjectiveDone;
    public PB.MISSIONS Mission;
    public PB.OBJECTIVES Objective;
    private string strMission;
    private string strObjective;

    Item item;

    // Start is called before the first frame update
    void Start()
    {
        item = GetComponent<Item>();
        // The success event carries its ids as strings, so the enum names are cached for
        // comparison.
        strMission = System.Enum.GetName(typeof(PB.MISSIONS), Mission);
        strObjective = System.Enum.GetName(typeof(PB.OBJECTIVES), Objective);

        EventManager.Instance.AddListener<ObjectiveSuccessEvent>(OnObjectiveSuccessEvent);

        if (InteractAfterObjectiveDone)
        {
            if (UserMissionManager.Instance.CheckObjective(Mission, Objective))
            {
                item.Interactable = true;
                Debug.Log(gameObject.name + " enabled");
            }
            else
            {
                item.Interactable = false;
            }
        }
    }

    void OnDestroy()
    {
        // Guards against the event manager being gone during scene teardown.
        if (EventManager.Instance)
            EventManager.Instance.RemoveListener<ObjectiveSuccessEvent>(OnObjectiveSuccessEvent);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnObjectiveSuccessEvent(ObjectiveSuccessEvent e)
    {
        // This enables the item even when InteractAfterObjectiveDone is false.
        if (e.MissionId == strMission && e.ObjectiveId == strObjective)
        {
            item.Interactable = true;
        }
    }
}
