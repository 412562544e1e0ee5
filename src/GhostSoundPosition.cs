/// <summary>
/// Place a ghost sound plays from, as set in GhostSoundSpawnData; no method reads it.
/// </summary>
public enum GhostSoundPosition
{
    FRONT,
    BACK,
    LEFT,
    RIGHT
}
