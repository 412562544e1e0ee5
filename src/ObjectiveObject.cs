/*
 * Switches a set of GameObjects to the Active state once a given objective is reached, both at
 * start and when the matching event arrives later. WhenObtained chooses the source: an
 * ObjectiveSuccessEvent with UserMissionManager.CheckObjective, or a plain ObjectiveEvent with
 * CheckNaiveObjective. Ids are the names of the PB enum values, so they match events built the
 * same way. OnObjectiveSuccess lets other code react after the targets are switched.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectiveObject : MonoBehaviour
{
    public delegate void _OnObjectiveSuccess();
    public PB.MISSIONS Mission;
    public PB.OBJECTIVES Objective;
    public List<GameObject> TargetObjects = new List<GameObject>();
    public bool WhenObtained = true;
    private string MissionId;
    private string ObjectiveId;
    /// <summary>
    /// The state applied to every target: true shows them, false hides them.
    /// </summary>
    public bool Active;
    private bool openedByObjective;
    public _OnObjectiveSuccess OnObjectiveSuccess;

    // Use this for initialization
    void Start()
    {
        MissionId = System.Enum.GetName(typeof(PB.MISSIONS), this.Mission);
        ObjectiveId = System.Enum.GetName(typeof(PB.OBJECTIVES), this.Objective);

        if (WhenObtained)
        {
            EventManager.Instance.AddListener<ObjectiveSuccessEvent>(OnObjectiveSuccessEvent);
            openedByObjective = UserMissionManager.Instance.CheckObjective(this.MissionId, this.ObjectiveId);
            // When the check is false, targets keep their scene state until the event arrives.
            if (openedByObjective)
            {
                foreach (GameObject t in this.TargetObjects)
                {
                    t.SetActive(Active);
                }
            }
        } else {
            EventManager.Instance.AddListener<ObjectiveEvent>(OnObjectiveEvent);
            openedByObjective = UserMissionManager.Instance.CheckNaiveObjective(this.MissionId, this.ObjectiveId);
            if (openedByObjective)
            {
                foreach (GameObject t in this.TargetObjects)
                {
                    t.SetActive(Active);
                }
            }
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
		// Both listeners are removed although Start added only one; nothing is removed when the
		// manager instance is null.
		if(EventManager.Instance != null){
			EventManager.Instance.RemoveListener<ObjectiveSuccessEvent>(OnObjectiveSuccessEvent);
			EventManager.Instance.RemoveListener<ObjectiveEvent>(OnObjectiveEvent);
		}
    }

    private void OnObjectiveSuccessEvent(ObjectiveSuccessEvent e) {
        if(e.MissionId == this.MissionId && e.ObjectiveId == this.ObjectiveId){
            foreach (GameObject t in this.TargetObjects)
            {
                t.SetActive(Active);
            }

            if (OnObjectiveSuccess != null)
                OnObjectiveSuccess.Invoke();
        }
    }

    private void OnObjectiveEvent(ObjectiveEvent e)
    {
        if (e.MissionId == this.MissionId && e.ObjectiveId == this.ObjectiveId)
        {
            foreach (GameObject t in this.TargetObjects)
            {
                t.SetActive(Active);
            }

            if (OnObjectiveSuccess != null)
                OnObjectiveSuccess.Invoke();
        }
    }
}
