/*
 * Serializable mission definition with id, display text, objective and failure lists;
 * MissionStatus is the result MissionEvent carries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MissionModel
{
	public string Id;
	public string Name;
	public string Info;
	public List<ObjectiveModel> Objectives = new List<ObjectiveModel> ();
	public List<FailureModel> Failures = new List<FailureModel> ();

	public enum MissionStatus{SUCCESS, FAILED};

    public void Initialize() {
        
    }

    public void Reset() {
        
    }

}
