/*
 * Event announcing that a mission objective, by ids, succeeded.
 */
using UnityEngine;

public class ObjectiveSuccessEvent : GameEvent
{
    public string MissionId;
    public string ObjectiveId;

    public ObjectiveSuccessEvent(string missionId, string objectiveId)
    {
        MissionId = missionId;
        ObjectiveId = objectiveId;
    }
}
