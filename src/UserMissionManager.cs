using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns objective and failure events into the player's progress, kept in the UserMissionData and
/// read against the MissionData on the same object, and raises ObjectiveSuccessEvent,
/// ObjectiveFailEvent and MissionEvent.
/// </summary>
[RequireComponent(typeof(MissionData))]
[RequireComponent(typeof(UserMissionData))]
public class UserMissionManager : MonoBehaviour
{
    private static UserMissionManager _Instance;
    private MissionData _MissionData;
    private UserMissionData _UserMissionData;

    public static UserMissionManager Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType<UserMissionManager>();
            return _Instance;
        }
    }

    void Awake()
    {
        _MissionData = GetComponent<MissionData>();
        _UserMissionData = GetComponent<UserMissionData>();
        // Added in Awake, since GameSceneController raises the first objective in its Start.
        EventManager.Instance.AddListener<ObjectiveEvent>(OnObjectiveEvent);
        EventManager.Instance.AddListener<ObjectiveSuccessEvent>(OnObjectiveSuccessEvent);
        EventManager.Instance.AddListener<FailureEvent>(OnFailureEvent);
    }

    /// <summary>
    /// True when the objective is obtained.
    /// </summary>
    public bool CheckObjective(string missionId, string objectiveId)
    {
        UserTaskModel task = _UserMissionData.GetUserTaskByMissionIdAndTaskId(missionId, objectiveId);
        return task != null && task.Obtained;
    }

    public bool CheckObjective(PB.MISSIONS missionId, PB.OBJECTIVES objectiveId)
    {
        return CheckObjective(System.Enum.GetName(typeof(PB.MISSIONS), missionId), System.Enum.GetName(typeof(PB.OBJECTIVES), objectiveId));
    }

    /// <summary>
    /// True when the objective is started or obtained.
    /// </summary>
    public bool CheckNaiveObjective(string missionId, string objectiveId)
    {
        return _UserMissionData.GetUserTaskByMissionIdAndTaskId(missionId, objectiveId) != null;
    }

    /// <summary>
    /// OnlyNotify starts the objective; otherwise one step is counted on a started, not obtained
    /// objective. The step that would reach ProgressTarget is not counted while a requirement is
    /// not obtained: ObjectiveFailEvent lists those requirements instead.
    /// </summary>
    private void OnObjectiveEvent(ObjectiveEvent e)
    {
        ObjectiveModel objective = _MissionData.GetObjectiveModel(e.MissionId, e.ObjectiveId);
        if (objective == null)
            return;

        UserTaskModel task = _UserMissionData.GetUserTaskByMissionIdAndTaskId(e.MissionId, e.ObjectiveId);
        if (e.OnlyNotify)
        {
            if (task == null)
                AddTask(e.MissionId, e.ObjectiveId);
            return;
        }

        if (task == null || task.Obtained)
            return;

        if (task.CurrentProgress + 1 >= objective.ProgressTarget)
        {
            List<UserTaskModel> failureCauses = GetMissingRequirements(objective);
            if (failureCauses.Count > 0)
            {
                EventManager.Instance.TriggerEvent(new ObjectiveFailEvent(e.MissionId, e.ObjectiveId, failureCauses));
                return;
            }
        }

        task.CurrentProgress++;
        if (task.CurrentProgress >= objective.ProgressTarget)
        {
            // Obtained before the event goes out, so the listener below ignores it.
            task.Obtained = true;
            EventManager.Instance.TriggerEvent(new ObjectiveSuccessEvent(e.MissionId, e.ObjectiveId));
            CheckMissionSuccess(e.MissionId);
        }
    }

    /// <summary>
    /// A success raised by others (GameSceneController) marks the objective obtained.
    /// </summary>
    private void OnObjectiveSuccessEvent(ObjectiveSuccessEvent e)
    {
        UserTaskModel task = _UserMissionData.GetUserTaskByMissionIdAndTaskId(e.MissionId, e.ObjectiveId);
        if (task != null && task.Obtained)
            return;

        if (task == null)
            task = AddTask(e.MissionId, e.ObjectiveId);
        task.Obtained = true;
        CheckMissionSuccess(e.MissionId);
    }

    /// <summary>
    /// Counts toward the mission's failure with that id; at its ProgressTarget the mission fails.
    /// </summary>
    private void OnFailureEvent(FailureEvent e)
    {
        MissionModel mission = _MissionData.GetMissionModel(e.MissionId);
        if (mission == null)
            return;
        FailureModel failure = _MissionData.GetFailureObjectiveModel(e.FailureId, mission);
        if (failure == null)
            return;

        UserTaskModel task = _UserMissionData.GetUserTaskByMissionIdAndTaskId(e.MissionId, e.FailureId);
        if (task == null)
            task = AddTask(e.MissionId, e.FailureId);
        if (task.Obtained)
            return;

        task.CurrentProgress++;
        UserMissionModel userMission = _UserMissionData.GetUserMissionByMissionId(e.MissionId);
        if (task.CurrentProgress >= failure.ProgressTarget && userMission.Status == UserMissionModel.MissionStatus.RUNNING)
        {
            task.Obtained = true;
            userMission.Status = UserMissionModel.MissionStatus.FAIL;
            EventManager.Instance.TriggerEvent(new MissionEvent(e.MissionId, MissionModel.MissionStatus.FAILED));
        }
    }

    /// <summary>
    /// Adds a not obtained task, and the mission as RUNNING when the player has not got it yet.
    /// </summary>
    private UserTaskModel AddTask(string missionId, string taskId)
    {
        if (_UserMissionData.GetUserMissionByMissionId(missionId) == null)
        {
            _UserMissionData.AddMission(new UserMissionModel
            {
                MissionId = missionId,
                Status = UserMissionModel.MissionStatus.RUNNING
            });
        }

        return _UserMissionData.AddTask(new UserTaskModel
        {
            MissionId = missionId,
            TaskId = taskId
        });
    }

    /// <summary>
    /// The tasks of the requirements not obtained yet; one never started is a new, not obtained
    /// model that is not stored.
    /// </summary>
    private List<UserTaskModel> GetMissingRequirements(ObjectiveModel objective)
    {
        List<UserTaskModel> missing = new List<UserTaskModel>();
        foreach (RequirementModel requirement in objective.Requirements)
        {
            UserTaskModel task = _UserMissionData.GetUserTaskByMissionIdAndTaskId(requirement.MissionId, requirement.ObjectiveId);
            if (task == null)
                task = new UserTaskModel { MissionId = requirement.MissionId, TaskId = requirement.ObjectiveId };
            if (!task.Obtained)
                missing.Add(task);
        }
        return missing;
    }

    /// <summary>
    /// A running mission whose objectives are all obtained becomes SUCCESS.
    /// </summary>
    private void CheckMissionSuccess(string missionId)
    {
        MissionModel mission = _MissionData.GetMissionModel(missionId);
        UserMissionModel userMission = _UserMissionData.GetUserMissionByMissionId(missionId);
        if (mission == null || userMission.Status != UserMissionModel.MissionStatus.RUNNING)
            return;

        foreach (ObjectiveModel objective in mission.Objectives)
        {
            if (!CheckObjective(missionId, objective.Id))
                return;
        }

        userMission.Status = UserMissionModel.MissionStatus.SUCCESS;
        EventManager.Instance.TriggerEvent(new MissionEvent(missionId, MissionModel.MissionStatus.SUCCESS));
    }
}
