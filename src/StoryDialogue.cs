/*
 * Plays a list of popup lines through PopupTextEvent each time its GameObject is enabled, then
 * calls OnFinish. Enabling one instance raises StoryStartEvent, which makes every subscribed
 * instance stop its running sequence, so only the newest one keeps talking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryDialogue : MonoBehaviour
{
	[System.Serializable]
	public class Dialogue
	{
		public string Text;
		public string Audio;
		public float Duration = 1f;
	}

	public Dialogue[] Dialogues;
	public float DelayStartDuration;
	public bool OnlyOnce = false;
	protected IEnumerator IEStartDialogue;
	public delegate void _OnFinish();
	public _OnFinish OnFinish;
	// Use this for initialization
	void Start()
	{
		EventManager.Instance.AddListener<StoryStartEvent>(OnStoryStartEvent);
	}

	private void OnDestroy()
	{
		if (EventManager.Instance)
		{
			EventManager.Instance.RemoveListener<StoryStartEvent>(OnStoryStartEvent);
		}
	}

	void OnEnable()
	{
		// Raised before IEStartDialogue is reassigned, so listeners stop the old sequence rather
		// than the new one.
		EventManager.Instance.TriggerEvent(new StoryStartEvent());
		IEStartDialogue = StartDialogue(Dialogues, DelayStartDuration);
		StartCoroutine(IEStartDialogue);
	}

	protected virtual IEnumerator StartDialogue(Dialogue[] dialogues, float delay)
	{
		yield return new WaitForSeconds(delay);
		int i = 0;
		float waitDuration = 0;
		while (i < dialogues.Length)
		{
			EventManager.Instance.TriggerEvent(new PopupTextEvent(dialogues[i].Text));
			// Each line holds for its Duration plus 4 seconds; for example, a delay of 0.5 with
			// durations 1 and 2 takes 0.5 + 5 + 6 = 11.5 seconds.
			waitDuration = dialogues[i].Duration + 4f;
			yield return new WaitForSeconds(waitDuration);
			i += 1;
		}
		if (OnFinish != null)
		{
			OnFinish();
		}
		// Stays active when OnlyOnce is set; otherwise it is disabled here, and the next enable
		// replays from the start.
		if(!OnlyOnce)this.gameObject.SetActive(false);
	}

	public void OnStoryStartEvent(StoryStartEvent eve)
	{
		this.StopCoroutine(IEStartDialogue);
	}
}
