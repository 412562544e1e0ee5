/// <summary>
/// Side a running ghost starts from; the value is its index in GhostSpawner.RunningGhost.
/// </summary>
public enum GhostRunningPosition
{
    LEFT,
    RIGHT
}
