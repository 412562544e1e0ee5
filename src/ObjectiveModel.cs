/*
 * Serializable objective definition: id, display text, progress target (default 1) and a list of
 * requirement references.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectiveModel
{
	public string Id;
	public string Name;
	public string Info;
    public int ProgressTarget = 1;
    public List<RequirementModel> Requirements = new List<RequirementModel>();
}
