/*
 * Event that stops matching timers and zeroes their time and delay; empty ids stop every timer.
 */
using UnityEngine;

public class MissionTimerStopEvent : GameEvent
{
    public string ObjId = string.Empty;
	public string MissionId = string.Empty;

    public MissionTimerStopEvent()
    {

    }

    public MissionTimerStopEvent(string missionId, string objId)
    {
        this.MissionId = missionId;
        this.ObjId = objId;
    }
}
