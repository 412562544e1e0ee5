/*
 * Event reporting that a mission objective failed, with the user tasks given as causes; the
 * constructor stores the passed list itself, replacing the default empty one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveFailEvent : GameEvent
{
    public string MissionId;
    public string ObjectiveId;
    public List<UserTaskModel> FailureCauses = new List<UserTaskModel>();

    public ObjectiveFailEvent(string missionId, string objectiveId, List<UserTaskModel> failureCauses)
    { 
        MissionId = missionId;
        ObjectiveId = objectiveId;
        this.FailureCauses = failureCauses;
    }
}
