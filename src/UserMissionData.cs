/*
 * In-memory store of the player's mission statuses and task progress, with add, lookup and delete
 * by mission and task id. Adds do not check for duplicates, and every lookup returns the first
 * match or null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UserMissionData : MonoBehaviour
{
	public List<UserMissionModel> UserMissions = new List<UserMissionModel>();
	public List<UserTaskModel> UserTasks =  new List<UserTaskModel>();

	public UserMissionModel GetUserMissionByMissionId(string MissionId){
		return UserMissions.Where(x => x.MissionId == MissionId).FirstOrDefault();
		
	}

	public UserMissionModel AddMission(UserMissionModel userMissionModel){
		UserMissions.Add(userMissionModel);
		return userMissionModel;
	}

	public UserTaskModel GetUserTaskByMissionId(string MissionId){
		return UserTasks.Where(x => x.MissionId == MissionId).FirstOrDefault();
		
	}

	public UserTaskModel GetUserTaskByMissionIdAndTaskId(string MissionId, string TaskId){
		return UserTasks.Where(x => x.MissionId == MissionId).Where(x=> x.TaskId == TaskId).FirstOrDefault();
		
	}

	public UserTaskModel AddTask(UserTaskModel userTaskModel){
		UserTasks.Add(userTaskModel);
		return userTaskModel;		
	}

	public void DeleteTaskByMissionIdAndTaskId(string missionId, string taskId){

		UserTaskModel userTask = GetUserTaskByMissionIdAndTaskId(missionId, taskId);
		
		// Only the first match is removed; with no match, Remove receives null and the list
		// normally stays unchanged.
		UserTasks.Remove(userTask);
	}

	public void DeleteTaskByMissionId(string missionId){

		// Copied to an array first because removing from UserTasks while enumerating the Where
		// query would throw.
		UserTaskModel[] userTask = UserTasks.Where(x=> x.MissionId == missionId).ToArray();

		foreach(UserTaskModel model in userTask){
			UserTasks.Remove(model);
		}
		
		
	}

	public void DeleteMissionbyMissionId(string missionId){

		UserMissionModel userMission = GetUserMissionByMissionId(missionId);

		UserMissions.Remove(userMission);
	}

}
