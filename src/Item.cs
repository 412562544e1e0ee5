/*
 * Base component for clickable scene items: Click forwards to the OnClick delegate while
 * Interactable, and subclasses or sibling components hook the delegates to react. State changes go
 * through SetOn or ImmediateOn. SetOn waits briefly, fills FillAmount over DelayTime, and only
 * then sets IsOn and fires OnTurnedOn or OnTurnedOff; ImmediateOn does the same at once. An
 * ItemResetEvent switches off the item whose object name it carries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
[System.Serializable]
public class Item : MonoBehaviour
{
    public float DelayTime;
    /// <summary>
    /// Serialized starting state; at runtime IsOn changes only through SetOn or ImmediateOn.
    /// </summary>
    [SerializeField][Tooltip("Runtime pakai SetOn()")][Header("Hanya bisa diset sebelum game mulai [?]")] private bool _IsOn;
    public bool IsOn
    {
        get { return _IsOn; }
        private set { _IsOn = value; }
    }

    //Delegate OnClick
    public delegate void _OnHover(Transform transform);
    public delegate void _OnClick(Transform transform);
    public delegate void _OnTurnedOn();
    public delegate void _OnTurnedOff();
    public delegate void _OnFailTurnedOn();
    public delegate void _OnFailTunedOff();

    //OnClick
    public _OnHover OnHover;
    public _OnClick OnClick;
    public _OnTurnedOn OnTurnedOn;
    public _OnTurnedOff OnTurnedOff;
    public _OnFailTurnedOn OnFailTurnedOn;
    public _OnFailTunedOff OnFailTurnedOff;

    public float FillAmount;

    private bool turningOn;
    /// <summary>
    /// Setting this true cancels a running turn-on; SetOn clears it before each new request.
    /// </summary>
    public bool Interrupted;

    public bool IsElectricity;

    [Header("Interaction")]
    public LineTester.LineType InteractionType;
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public int count;
    public int skipFirst;
    public int skipLast;

    [Space(1)]
    public bool Interactable = true;

    // Start is called before the first frame update
    protected void Start()
    {
        turningOn = false;
        EventManager.Instance.AddListener<ItemResetEvent>(OnItemReset);
    }

    // Update is called once per frame
    protected void Update()
    {

    }

    public void Click()
    {
        if (Interactable)
        {
            if (OnClick != null)
                OnClick(this.transform);
        }
    }

    public void SetOn(bool isOn)
    {
        Interrupted = false;
        StartCoroutine(IESetOn(isOn));
    }

    public void ImmediateOn(bool isOn)
    {
        IsOn = isOn;

        if (IsOn)
        {
            if (OnTurnedOn != null)
                OnTurnedOn();
        }
        else
        {
            if (OnTurnedOff != null)
                OnTurnedOff();
        }
    }
    
    IEnumerator IESetOn(bool isOn)
    {
        yield return new WaitForSeconds(.1f);

        // A request arriving while another is still filling is dropped after its 0.1 s wait, not
        // queued.
        if (!turningOn)
        {
            turningOn = true;

            FillAmount = 0;

            float currentTime = 0;
            while (currentTime < DelayTime)
            {
                yield return null;
                currentTime += Time.deltaTime;
                // With DelayTime 2, FillAmount is about 0.5 one second in; if DelayTime is zero or
                // less the loop is skipped and the state applies right after the wait.
                FillAmount = currentTime / DelayTime;
                
                if (Interrupted)
                {
                    FillAmount = 0;
                    turningOn = false;
                    break;
                }
            }

            if (!Interrupted)
            {
                IsOn = isOn;

                if (IsOn)
                {
                    if (OnTurnedOn != null)
                        OnTurnedOn();
                }
                else
                {
                    if (OnTurnedOff != null)
                        OnTurnedOff();
                }

                turningOn = false;
            }

        }
    }

    public void OnItemReset(ItemResetEvent e)
    {
        // Inactive objects cannot start coroutines, so hidden items ignore the reset.
        if (gameObject.activeInHierarchy)
            StartCoroutine(IEReset(e));
    }

    IEnumerator IEReset(ItemResetEvent e)
    {
        yield return new WaitForSeconds(.01f);

        // Only the item whose GameObject name equals Exception is switched off, with no fill
        // delay.
        if (e.Exception == gameObject.name)
            ImmediateOn(false);
    }
}
