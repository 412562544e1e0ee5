/*
 * Plays a scripted sequence of text lines (opening, true ending or bad ending) through a
 * PopUpText, one line at a time, each with its own color, hold time and optional sound. Each Start
 * method runs StoryRoutine with one set of parallel arrays, and every array must be at least as
 * long as its text array. After the last line, each ending adds closing sounds and waits. A
 * StoryCompletedEvent carrying the story name is then raised.
 */
using System.Collections;
using UnityEngine;

public class StoryController : MonoBehaviour
{
	#region Opening & Ending
	public string[] Opening;
	public float[] OpeningDuration;
	public string[] OpeningAudio;
	public Color[] OpeningColor;

	public string[] TrueEnding;
	public float[] TrueEndingDuration;
	public string[] TrueEndingAudio;
	public Color[] TrueEndingColor;

	public string[] BadEnding;
	public float[] BadEndingDuration;
	public string[] BadEndingAudio;
	public Color[] BadEndingColor;
	#endregion

	public PopUpText _StoryDialogue;

	void Start()
	{

	}

	public void StartOpening()
	{
		StartCoroutine(StoryRoutine("Opening", Opening, OpeningDuration, OpeningAudio, OpeningColor));
	}

	public void StartTrueEnding()
	{
		StartCoroutine(StoryRoutine("TrueEnding", TrueEnding, TrueEndingDuration, TrueEndingAudio, TrueEndingColor));
	}

	public void StartBadEnding()
	{
		StartCoroutine(StoryRoutine("BadEnding", BadEnding, BadEndingDuration, BadEndingAudio, BadEndingColor));
	}

	private IEnumerator StoryRoutine(string name, string[] story, float[] duration, string[] audio, Color[] color)
	{

		int i = 0;
		float waitDuration = 0;
		while (i < story.Length)
		{
			_StoryDialogue._TextUI.color = color[i];
			_StoryDialogue.ActiveDuration = duration[i];
			_StoryDialogue.StartPopUp(story[i]);
			// An empty string means no sound for this line; entries must not be null.
			if (!audio[i].Equals(string.Empty))
			{
				SoundManager.PlaySoundEffectOneShot(audio[i]);
			}
			PlayStoryEffects(name, i);
			i++;

			// For example, EnterDuration 0.5, duration[i] 3 and ExitDuration 0.5 give 4 seconds
			// before the next line.
			waitDuration = _StoryDialogue.EnterDuration + _StoryDialogue.ActiveDuration + _StoryDialogue.ExitDuration;
			while (waitDuration > 0)
			{
				waitDuration -= Time.deltaTime;
				// A left click ends the wait and hides the current line at once, which skips to
				// the next line.
				if (Input.GetMouseButtonDown(0))
				{
					waitDuration = 0;
					_StoryDialogue.StopTween();
				}
				yield return null;
			}

		}
		if (name.Contains("Ending"))
		{
			if (name.Equals("TrueEnding"))
			{
				SoundManager.PlaySoundEffectOneShot("car_crash");
				yield return new WaitForSeconds(15);
			}
			else if (name.Equals("BadEnding"))
			{
				SoundManager.PlaySoundEffectOneShot("jumpscare_1");
				yield return new WaitForSeconds(3);
				SoundManager.PlaySoundEffectOneShot("car_crash");
				yield return new WaitForSeconds(15f);
			}
		}

		EventManager.Instance.TriggerEvent(new StoryCompletedEvent(name));
	}

	private void PlayStoryEffects(string name, int index)
	{
		if (name.Equals("Opening"))
		{
			// The index is zero-based and refers to the line just shown, because it is passed
			// before i is incremented.
			if (index == 4 || index == 5)
			{
				SoundManager.PlaySoundEffectOneShot("effect_starter");
			}
		}
	}
}
