/*
 * Event that resumes matching timers; the parameterless form leaves both ids empty and resumes
 * every timer.
 */
using UnityEngine;

public class MissionTimerResumeEvent : GameEvent
{
    public string ObjId = string.Empty;
	public string MissionId = string.Empty;

    public MissionTimerResumeEvent()
    {

    }

    public MissionTimerResumeEvent(string missionId, string objId)
    {
        this.MissionId = missionId;
        this.ObjId = objId;
    }
}
