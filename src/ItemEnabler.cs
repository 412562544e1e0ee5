/*
 * Shows and hides sets of GameObjects when its item is clicked, turned on, fails to turn on, or is
 * reported finished through a FinishInteractItem event, with ActiveOn choosing exactly one of
 * these triggers. With Repeat set, the shown objects are hidden again a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Item))]
public class ItemEnabler : MonoBehaviour
{
    public enum ActiveOnEnum { ON_CLICK, ON_FINISH_INTERACT_EVENT, ON_TURNED_ON, ON_FAILED_TURNED_ON }

    public ActiveOnEnum ActiveOn;
    Item item;
    public bool Repeat;

    public List<GameObject> OnObjects = new List<GameObject>();
    public List<GameObject> OffObjects = new List<GameObject>();

    void Start()
    {
        item = GetComponent<Item>();

        if(ActiveOn == ActiveOnEnum.ON_CLICK)
            item.OnClick += OnClick;
        else if(ActiveOn == ActiveOnEnum.ON_TURNED_ON)
            item.OnTurnedOn += OnTurnedOn;
        else if (ActiveOn == ActiveOnEnum.ON_FAILED_TURNED_ON)
            item.OnFailTurnedOn += OnFailTurnedOn;
        else
            EventManager.Instance.AddListener<FinishInteractItem>(OnFinishInteractEvent);
    }

    void OnDestroy()
    {
        if (EventManager.Instance)
            EventManager.Instance.RemoveListener<FinishInteractItem>(OnFinishInteractEvent);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick(Transform transform)
    {
        SetActive();
    }

    void OnTurnedOn()
    {
        SetActive();
    }

    void OnFailTurnedOn()
    {
        SetActive();
    }

    void OnFinishInteractEvent(FinishInteractItem e)
    {
        // The event is broadcast for every item, so only events naming this item count.
        if (e.MyItem == item)
            SetActive();
    }

    public void SetActive()
    {
        foreach (GameObject go in OnObjects)
        {
            go.SetActive(true);
        }

        foreach (GameObject go in OffObjects)
        {
            go.SetActive(false);
        }

        // Repeat only re-hides OnObjects after one second; OffObjects stay hidden.
        if (Repeat)
            StartCoroutine(waitRepeat(1));
    }

    IEnumerator waitRepeat(float second)
    {
        yield return new WaitForSeconds(second);
        foreach (GameObject go in OnObjects)
        {
            go.SetActive(false);
        }
    }
}
