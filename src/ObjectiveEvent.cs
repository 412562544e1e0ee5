/*
 * Event naming a mission objective by string ids, raised by timers and trigger areas; OnlyNotify
 * stays false unless a constructor sets it.
 */
using UnityEngine;

public class ObjectiveEvent : GameEvent{
	public string MissionId;
	public string ObjectiveId;
    public bool OnlyNotify;

	public ObjectiveEvent(string missionId, string objectiveId){
		MissionId = missionId;
		ObjectiveId = objectiveId;
	}

    public ObjectiveEvent(string missionId, string objectiveId, bool onlyNotify)
    {
        MissionId = missionId;
        ObjectiveId = objectiveId;
        OnlyNotify = onlyNotify;
    }

    /// <summary>
    /// Converts PB enum values to their names, the same way ObjectiveObject and ObjectiveTrigger
    /// build their ids.
    /// </summary>
    public ObjectiveEvent(PB.MISSIONS missionId, PB.OBJECTIVES objectiveId, bool onlyNotify)
    {
        MissionId = System.Enum.GetName(typeof(PB.MISSIONS), missionId);
        ObjectiveId = System.Enum.GetName(typeof(PB.OBJECTIVES), objectiveId);
        OnlyNotify = onlyNotify;
    }
}
