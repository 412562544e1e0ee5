/*
 * Once a given objective is announced and still pending, repeatedly shows a hint dialogue while
 * any story item in StoryProgression is active. This continues until that objective succeeds.
 * Ticking stops a second announcement from starting another check loop.
 */
using PB;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryTurnOffEverything : MonoBehaviour
{
	[Header("Start on this objective")]
	public MISSIONS Mission;
	public OBJECTIVES Objective;
	public StoryProgression _StoryProgression;
	public float WaitTime;
	public StoryDialogue _StoryDialogue;
	private IEnumerator IECheckProgression;
	private string strMission;
	private string strObjective;
	public bool Ticking = false;
	// Use this for initialization
	void Start()
	{
		strMission = System.Enum.GetName(typeof(PB.MISSIONS), Mission);
		strObjective = System.Enum.GetName(typeof(PB.OBJECTIVES), Objective);
		EventManager.Instance.AddListener<ObjectiveEvent>(OnObjectiveEvent);
		EventManager.Instance.AddListener<ObjectiveSuccessEvent>(OnObjectiveSuccessEvent);
	}

	private IEnumerator CheckProgression()
	{
		// Waits 2 seconds before the first check, then one frame plus WaitTime between checks;
		// WaitTime 10 gives checks at about 12, 22 and 32 seconds.
		yield return new WaitForSeconds(2f);
		while (true)
		{
			yield return null;
			yield return new WaitForSeconds(WaitTime);
			{
				if (_StoryProgression.ActiveNum > 0)
				{
					_StoryDialogue.gameObject.SetActive(true);
					_StoryDialogue.OnFinish += OnStoryDialogueFinish;
				}
			}
		}
	}

	void Update()
	{
	}

	private void OnStoryDialogueFinish()
	{
		_StoryDialogue.OnFinish -= OnStoryDialogueFinish;
		_StoryDialogue.gameObject.SetActive(false);
	}

	private void OnObjectiveEvent(ObjectiveEvent eve)
	{
		if (strMission == eve.MissionId
			&& strObjective == eve.ObjectiveId
			&& !UserMissionManager.Instance.CheckObjective(Mission, Objective)
			&& !Ticking)
		{
			IECheckProgression = this.CheckProgression();
			StartCoroutine(IECheckProgression);
			Ticking = true;
		}
	}

	private void OnObjectiveSuccessEvent(ObjectiveSuccessEvent eve)
	{
		if (eve.MissionId == strMission
			&& eve.ObjectiveId == strObjective)
		{
			// Clearing Ticking lets a later announcement start the loop again.
			Ticking = false;
			StopCoroutine(IECheckProgression);
			_StoryDialogue.gameObject.SetActive(false);
		}
	}
}
