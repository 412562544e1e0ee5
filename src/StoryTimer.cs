/*
 * Shows a hint dialogue every WaitTime seconds while a given objective is still pending. A
 * notify-only ObjectiveEvent for that mission and objective restarts the timer, provided the
 * objective is not done yet. A matching ObjectiveSuccessEvent stops the timer and hides the
 * dialogue. Each tick enables the StoryDialogue's GameObject, which starts its lines, and
 * subscribes to OnFinish so the dialogue hides itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PB;

public class StoryTimer : MonoBehaviour
{
	public MISSIONS Mission;
	public OBJECTIVES Objective;
	public float WaitTime;
	public StoryDialogue _StoryDialogue;
	private IEnumerator IEStartTimer;
	private string _StrMission;
	private string _StrObjective;
	private bool _Success = false;
	public bool isTicking = false;
	// Use this for initialization
	void Start()
	{
		EventManager.Instance.AddListener<ObjectiveEvent>(OnObjectiveEvent);
		EventManager.Instance.AddListener<ObjectiveSuccessEvent>(OnObjectiveSuccessEvent);
		// Event IDs arrive as strings, so the enum names are cached once here for comparison.
		_StrMission = System.Enum.GetName(typeof(PB.MISSIONS), Mission);
		_StrObjective = System.Enum.GetName(typeof(PB.OBJECTIVES), Objective);
	}

	void Update()
	{
	}

	private IEnumerator StartTimer()
	{
		while (!_Success)
		{
			// The interval counts from the previous activation, not from the end of the dialogue.
			yield return new WaitForSeconds(WaitTime);
			_StoryDialogue.gameObject.SetActive(true);
			_StoryDialogue.OnFinish += OnStoryDialogueFinish;
			isTicking = true;
		}
		yield return null;
	}

	private void OnObjectiveEvent(ObjectiveEvent eve)
	{
		if (eve.MissionId == _StrMission
			&& eve.ObjectiveId == _StrObjective
			&& eve.OnlyNotify
			&& !UserMissionManager.Instance.CheckObjective(Mission, Objective))
		{
			StopCoroutine(IEStartTimer);
			IEStartTimer = StartTimer();
			StartCoroutine(IEStartTimer);
		}
	}

	private void OnObjectiveSuccessEvent(ObjectiveSuccessEvent eve)
	{
		if (eve.MissionId == _StrMission
			&& eve.ObjectiveId == _StrObjective)
		{
			StopCoroutine(IEStartTimer);
			isTicking = false;
			_StoryDialogue.gameObject.SetActive(false);
		}
	}

	private void OnStoryDialogueFinish()
	{
		_StoryDialogue.OnFinish -= OnStoryDialogueFinish;
		_StoryDialogue.gameObject.SetActive(false);
	}
}
