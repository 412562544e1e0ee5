/// <summary>
/// Serializable player progress on one task: count and obtained flag.
/// </summary>
[System.Serializable]
public class UserTaskModel
{
    public string MissionId;
    public string TaskId;
	public int CurrentProgress;
	public bool Obtained;


}
