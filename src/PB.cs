namespace PB
{
    /// <summary>
    /// Mission ids as MissionData's CompileData gives them (upper case).
    /// </summary>
    public enum MISSIONS
    {
        STAGE1
    }

    /// <summary>
    /// Objective ids as CompileData gives them, prefixed with their mission id, e.g. objective
    /// "start_playing" of mission "stage1" is STAGE1_START_PLAYING.
    /// </summary>
    public enum OBJECTIVES
    {
        STAGE1_START_PLAYING,
        STAGE1_FIND_MAP,
        STAGE1_GET_BUSINESS_CARD,
        STAGE1_START_CAR,
        STAGE1_BREAK_RADIO,
        STAGE1_CALL_MECHANIC,
        STAGE1_GET_NOTE
    }

    /// <summary>
    /// Failure ids; no file names one.
    /// </summary>
    public enum FAILURES
    {
        NONE
    }
}
