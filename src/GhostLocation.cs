/// <summary>
/// Where a ghost shows; GhostSpawner indexes its Ghosts by this value, so they must be in this
/// order.
/// </summary>
public enum GhostLocation
{
    NONE,
    FRONT,
    UP,
    DOWN,
    SIDE
}
