/*
 * Plays a phone conversation. After DelayDuration, each line is shown through a CanvasText pop-up,
 * with its sound if one is named, and a left click cuts the current line short. When all lines are
 * done, events start and end the call-mechanic objective, start the get-note objective and report
 * the dialog closed.
 */
using UnityEngine;
using System.Collections;

public class HandphoneDialog : MonoBehaviour {
	public string[] Dialogues;
	public string[] Sound;
	public float[] Durations;
	public float DelayDuration;
	public CanvasText DialogueText;
	public int currentIndex;
	public bool startDialog;
	public bool skipDialog;

	public void StartDialogue() {
		currentIndex = 0;
		StartCoroutine(StartHandphoneDialogue(Dialogues, Durations));
		startDialog = true;
	}

	/// <summary>
	/// Dialogues, Sound and Durations are read by the same index, so Sound and Durations each need
	/// at least as many entries as Dialogues.
	/// </summary>
	IEnumerator StartHandphoneDialogue(string[] dialogue, float[] duration) {
		yield return new WaitForSeconds(DelayDuration);

		float waitDuration = 0;
		while (currentIndex < dialogue.Length) {
			DialogueText.ActiveDuration = duration[currentIndex];
			DialogueText.StartPopUp(dialogue[currentIndex]);
			if (Sound[currentIndex] != string.Empty) {
				SoundManager.PlaySoundEffect(Sound[currentIndex]);
			}
			
			currentIndex++;
			waitDuration = DialogueText.EnterDuration + DialogueText.ActiveDuration + DialogueText.ExitDuration;
			while (waitDuration > 0) {
				waitDuration -= Time.deltaTime;
				if (Input.GetMouseButtonDown(0)) {
					// currentIndex has already been advanced, so the line being shown is
					// currentIndex - 1.
					if(currentIndex - 1 >= 0 && Sound[currentIndex - 1] != string.Empty){
						SoundManager.StopSoundEffect(Sound[currentIndex - 1]);
					}
					waitDuration = 0;
					DialogueText.StopTween();
				}
				yield return null;
			}
		}

		EventManager.Instance.TriggerEvent(new ObjectiveEvent(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_CALL_MECHANIC, true));
		EventManager.Instance.TriggerEvent(new ObjectiveEvent(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_CALL_MECHANIC, false));
		EventManager.Instance.TriggerEvent(new ObjectiveEvent(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_GET_NOTE, true));
		EventManager.Instance.TriggerEvent(new HandphoneDialogEvent(false));
		startDialog = false;
	}

	void Skip() {
		StopAllCoroutines();
		StartCoroutine(StartHandphoneDialogue(Dialogues, Durations));
	}
}
