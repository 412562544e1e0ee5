/*
 * Sound item with two modes chosen by canOnOff. When true, clicks toggle the state, and the
 * turn-on and turn-off handlers fade the sound in or out. When false, each click plays the sound
 * once and briefly flashes the on sprite. The sound name is the GameObject's name or AudioName,
 * and turning on also sends ghost repel events.
 */
using System.Collections;
using UnityEngine;

public class ItemSound : Item
{
    SpriteRenderer ItemIcon;
    public Sprite ItemOn;
    public Sprite ItemOff;
    public bool canOnOff;
    private bool isSwapping;

    public GhostLocation[] ghostLocations;

    [Header("Sound")]
    public bool UsingGameObjectName = true;
    public string AudioName = string.Empty;
    // Start is called before the first frame update
    new void Start()
    {
        base.Start();
        ItemIcon = GetComponent<SpriteRenderer>();

        OnClick += ItemOnClick;
        OnTurnedOn += ItemOnTurnedOn;
        OnTurnedOff += ItemOnTurnedOff;

        // The starting state runs through the delayed handlers, so an item that starts on repels
        // ghosts and, with canOnOff, starts its sound.
        SetOn(IsOn);
    }

    // Update is called once per frame
    new void Update()
    {
        base.Update();
    }

    void ItemOnClick(Transform transform)
    { 
        if (!canOnOff)
        {
            string audioName = UsingGameObjectName ? gameObject.name : AudioName;

            if (audioName != string.Empty)            
                AudioManager.Instance.Play(audioName);
        }

        if (canOnOff)
        {
            if (!IsOn)
                SetOn(true);
            else
                SetOn(false);
        }
        else
        {
            // In one-shot mode IsOn never changes, and the ItemEvent reports true on every click.
            Swapping();

            EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));
        }
    }

    void ItemOnTurnedOn()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, true, gameObject));
        ItemIcon.sprite = ItemOn;

        foreach (var ghostLocation in ghostLocations)
        {
            EventManager.Instance.TriggerEvent(new GhostRepelEvent(ghostLocation));
        }

        if (canOnOff)
        {
            string audioName = UsingGameObjectName ? gameObject.name : AudioName;

            AudioManager.Instance.Play(audioName);
            AudioManager.Instance.FadeIn(audioName, 1);
        }

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void ItemOnTurnedOff()
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(gameObject.name, false, gameObject));
        ItemIcon.sprite = ItemOff;

        if (canOnOff)
        {
            string audioName = UsingGameObjectName ? gameObject.name : AudioName;

            AudioManager.Instance.FadeOut(audioName, 1);
        }

        EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
    }

    void Swapping()
    {
        StartCoroutine(IESwapping());
    }

    IEnumerator IESwapping()
    {
        // Because of this one-frame wait, two clicks in the same frame both reach the isSwapping
        // check, and only the first flashes.
        yield return null;
        
        if (!isSwapping)
        {
            isSwapping = true;

            ItemIcon.sprite = ItemOn;
            yield return new WaitForSeconds(.3f);
            ItemIcon.sprite = ItemOff;

            isSwapping = false;         
            // FinishInteractItem is raised only after a flash completes; a click ignored during a
            // flash sends none.
            EventManager.Instance.TriggerEvent(new FinishInteractItem(this));
        }      
    }
}
