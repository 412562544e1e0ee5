/*
 * Runs one countdown per component for a mission objective or failure, controlled through events:
 * a start event arms it with times, and stop, pause and resume events change Ticking. Each frame
 * it first spends DelayTime, then decreases CurrentTime, and when that reaches zero it stops and
 * raises an ObjectiveEvent or FailureEvent according to the type set by the last start event.
 */
using UnityEngine;

public class MissionTimer : MonoBehaviour {

    public enum TimerType { OBJECTIVE, FAILURE}

    public string MissionId;
    public string ObjectiveId;
    public string FailureId;

    public TimerType MissionTimerType;

    public float CurrentTime;
    public bool Ticking;
    public float DelayTime;

	// Use this for initialization
	void Start () {
        EventManager.Instance.AddListener<MissionTimerStartEvent>(OnMissionTimerStart);
        EventManager.Instance.AddListener<MissionTimerStopEvent>(OnMissionTimerStop);
        EventManager.Instance.AddListener<MissionTimerPauseEvent>(OnMissionTimerPause);
        EventManager.Instance.AddListener<MissionTimerResumeEvent>(OnMissionTimerResume);
    }
	
	// Update is called once per frame
	void Update () {
        if (Ticking)
        {
            // While a delay remains, CurrentTime is left as is; e.g. a 3 s countdown with a 1 s
            // delay fires about 4 s after starting.
            if(DelayTime <= 0) {
                CurrentTime -= Time.deltaTime;
            } else {
                DelayTime -= Time.deltaTime;
            }

            // Checked during the delay too, so a start event with a countdown of zero or less
            // fires on the next ticking frame.
            if (CurrentTime <= 0)
            {
                Ticking = false;

                if (MissionTimerType == TimerType.OBJECTIVE)
                {
                    Debug.Log("Timer objective");
                    EventManager.Instance.TriggerEvent(new ObjectiveEvent(MissionId, ObjectiveId));
                }
                else
                {
                    Debug.Log("Timer failure");
                    EventManager.Instance.TriggerEvent(new FailureEvent(MissionId, FailureId));
                }
            }
        }
	}

    private void OnMissionTimerStart(MissionTimerStartEvent e) {
        Debug.Log("obj:" + ObjectiveId + " ,failure:" + FailureId + ", mission: " + MissionId);
        Debug.Log("eobj:" + e.ObjId + " ,efailure:" + e.ObjId + ", emission: " + e.MissionId);
        if (e.MissionId == this.MissionId)
        {
            // Either configured id may match, but the timer type comes from the event, not from
            // which id matched.
            if (e.ObjId == this.ObjectiveId || e.ObjId == this.FailureId) {
                this.MissionTimerType = e.TimerType;
                this.CurrentTime = e.CountDownTime;
                this.DelayTime = e.DelayTime;

                Ticking = true;
            }
        }
    }

    private void OnMissionTimerStop(MissionTimerStopEvent e)
    {
        // An event with both ids empty, as the parameterless constructor leaves them, applies to
        // every timer.
        if((e.MissionId == string.Empty && e.ObjId == string.Empty) ||
            (e.MissionId == this.MissionId && 
             (e.ObjId == this.ObjectiveId || e.ObjId == this.FailureId)))
        {
                Ticking = false;
            CurrentTime = 0;
            DelayTime = 0;
        }
    }

    private void OnMissionTimerPause(MissionTimerPauseEvent e)
    {
        if ((e.MissionId == string.Empty && e.ObjId == string.Empty) ||
            (e.MissionId == this.MissionId &&
             (e.ObjId == this.ObjectiveId || e.ObjId == this.FailureId)))
        {
                Ticking = false;
        }
    }

    private void OnMissionTimerResume(MissionTimerResumeEvent e)
    {
        if ((e.MissionId == string.Empty && e.ObjId == string.Empty) ||
            (e.MissionId == this.MissionId &&
             (e.ObjId == this.ObjectiveId || e.ObjId == this.FailureId)))
        {
            Ticking = true;
        }
    }
}
