/// <summary>
/// Serializable player status of one mission: running, succeeded or failed.
/// </summary>
[System.Serializable]
public class UserMissionModel
{
	public string MissionId;
	public MissionStatus Status;

	public enum MissionStatus{RUNNING, SUCCESS, FAIL};
}
