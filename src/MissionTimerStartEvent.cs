/*
 * Event that starts a MissionTimer whose mission and objective or failure id match, setting its
 * timer kind, countdown seconds and a delay spent before the countdown begins.
 */
using UnityEngine;

public class MissionTimerStartEvent : GameEvent
{
    public string ObjId = string.Empty;
	public string MissionId = string.Empty;
    public MissionTimer.TimerType TimerType;
    public float CountDownTime;
    public float DelayTime;

    public MissionTimerStartEvent(MissionTimer.TimerType timerType, string missionId, string objId, float countdownTime, float delayTime)
    {
        this.TimerType = timerType;
        this.MissionId = missionId;
        this.ObjId = objId;
        this.CountDownTime = countdownTime;
        this.DelayTime = delayTime;
    }
}
