/// <summary>
/// Side a GhostRun starts from; no method reads it.
/// </summary>
public enum GhostRunSpawnPlace
{
    LEFT,
    RIGHT
}
