/*
 * Mission and objective id pair listed in an objective's Requirements; CompileData normalizes
 * both.
 */
using UnityEngine;

[System.Serializable]
public class RequirementModel
{ 
    public string MissionId;
    public string ObjectiveId;
}
