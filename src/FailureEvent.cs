/*
 * Event naming a mission failure by ids; MissionTimer raises it when a failure countdown ends.
 */
using UnityEngine;

public class FailureEvent : GameEvent
{
    public string MissionId;
    public string FailureId;

    public FailureEvent(string missionId, string failureId)
    {
        MissionId = missionId;
        FailureId = failureId;
    }
}
