/// <summary>
/// Serializable failure definition in a mission, with id, text and progress target.
/// </summary>
[System.Serializable]
public class FailureModel
{
	public string Id;
	public string Name;
	public string Info;
    public int ProgressTarget = 1;
}
