/*
 * Plays one dialogue entry per activation instead of the whole list. index moves forward after
 * each activation and stays on the last entry, so three entries show 0, 1, 2 and then 2 again.
 * Each entry holds for its Duration plus 4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintDialogue : StoryDialogue
{
	private int index = 0;

	protected override IEnumerator StartDialogue(Dialogue[] dialogues, float delay)
	{
		yield return new WaitForSeconds(delay);
		float waitDuration = 0;
		if (index < dialogues.Length)
		{
			EventManager.Instance.TriggerEvent(new PopupTextEvent(dialogues[index].Text));
			waitDuration = dialogues[index].Duration + 4f;
			yield return new WaitForSeconds(waitDuration);
		}
		if(index < dialogues.Length - 1)
		{
			index += 1;
		}
		if (OnFinish != null)
		{
			OnFinish();
		}
		if(!OnlyOnce)this.gameObject.SetActive(false);
	}
}
