/*
 * Event that pauses matching timers; the parameterless form leaves both ids empty and pauses every
 * timer.
 */
using UnityEngine;

public class MissionTimerPauseEvent : GameEvent
{
    public string ObjId = string.Empty;
	public string MissionId = string.Empty;

    public MissionTimerPauseEvent(){
        
    }

    public MissionTimerPauseEvent(string missionId, string objId)
    {
        this.MissionId = missionId;
        this.ObjId = objId;
    }
}
