/*
 * Routes clicks on the phone item through a mission check. Once the business-card objective of
 * stage one is done, a click raises the car and radio objectives, opens the handphone dialogue and
 * locks the phone; before that, a click only shows the fallback dialogue. After the locking click,
 * Update keeps the item non-interactable on every frame.
 */
using UnityEngine;

[RequireComponent(typeof(Item))]
public class CellphoneActions : MonoBehaviour
{
    Item item;
    HandphoneDialog handphoneDialogue;

    bool ended;

    

    public StoryDialogue DialoguePhone6;

    // Start is called before the first frame update
    void Start()
    {
        item = GetComponent<Item>();
        item.OnClick += OnClick;

        handphoneDialogue = FindObjectOfType<HandphoneDialog>();        
    }

    // Update is called once per frame
    void Update()
    {
        if (!ended)
            return;
        
        item.Interactable = false;
    }

    void OnClick(Transform transform)
    {
        if (UserMissionManager.Instance.CheckObjective(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_GET_BUSINESS_CARD))
        {
            EventManager.Instance.TriggerEvent(new ObjectiveEvent(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_START_CAR, true));
            EventManager.Instance.TriggerEvent(new ObjectiveEvent(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_BREAK_RADIO, true));
            EventManager.Instance.TriggerEvent(new HandphoneDialogEvent(true));

            handphoneDialogue.StartDialogue();

            // Latched for good; Update then clears Interactable on every later frame.
            ended = true;
        }
        else
        {
            DialoguePhone6.gameObject.SetActive(true);
            EventManager.Instance.TriggerEvent(new HandphoneDialogEvent(false));
        }
    }
    
}
