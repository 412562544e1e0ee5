/*
 * Starts the ambience and runs the opening of stage one as a timed coroutine. It starts the
 * start-playing objective and reveals two story dialogues ten seconds apart. It then marks that
 * objective as succeeded and starts the find-map objective.
 */
using System;
using UnityEngine;
using System.Collections;

public class GameSceneController : MonoBehaviour {

	public StoryDialogue Story1;
	public StoryDialogue Story2;

	// Use this for initialization
	void Start () {
		AudioManager.Instance.Play("Ambience");
		StartCoroutine(WaitObjective());
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator WaitObjective() {
		EventManager.Instance.TriggerEvent(new ObjectiveEvent(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_START_PLAYING, true));
		yield return new WaitForSeconds(10);
		Story1.gameObject.SetActive(true);
		yield return new WaitForSeconds(10);
		Story2.gameObject.SetActive(true);

		// ObjectiveSuccessEvent takes the mission and objective as name strings, so the enum
		// values are converted with Enum.GetName.
		String strMission = Enum.GetName(typeof(PB.MISSIONS), PB.MISSIONS.STAGE1);
		String strObjective = Enum.GetName(typeof(PB.OBJECTIVES), PB.OBJECTIVES.STAGE1_START_PLAYING);
		EventManager.Instance.TriggerEvent(new ObjectiveSuccessEvent(strMission, strObjective));

		EventManager.Instance.TriggerEvent(new ObjectiveEvent(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_FIND_MAP, true)); // start mission to find a map
	}
}
