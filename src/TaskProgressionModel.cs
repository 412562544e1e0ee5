/// <summary>
/// Serializable record of a task's progress, target, obtained flag and name.
/// </summary>
[System.Serializable]
public class TaskProgressionModel
{
	public string MissionId;
	public string TaskId;
	public int CurrentProgress;
	public bool Obtained;

    public string TaskName;
    public int ProgressTarget;
}
