/*
 * Event announcing that a mission, by id, ended in success or failure.
 */
using UnityEngine;

public class MissionEvent : GameEvent{
	public string MissionId;
	public MissionModel.MissionStatus MissionStatus;

	public MissionEvent(string missionId, MissionModel.MissionStatus missionStatus){
		this.MissionId = missionId;
		this.MissionStatus = missionStatus;
	}
}
