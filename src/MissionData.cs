/*
 * Holds the inspector-serialized list of mission definitions and looks up missions, objectives,
 * failures and requirements by string id. Lookups are linear and case-sensitive, return the first
 * match or null, and some log an error on a miss. CompileData normalizes ids to upper case with
 * their mission id as prefix, the form the lookups then compare against.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class MissionData : MonoBehaviour
{
    public TextAsset EnumFileTarget;

    [SerializeField]
	public List<MissionModel> Mission;

    /// <summary>
    /// CLASS_NAME and the enum names match the PB class and its MISSIONS and OBJECTIVES enums used
    /// elsewhere in this code.
    /// </summary>
    [HideInInspector]
    public String CLASS_NAME = "PB";

    [HideInInspector]
    public String MISSION_ENUM_NAME = "MISSIONS";

    [HideInInspector]
    public String OBJECTIVE_ENUM_NAME = "OBJECTIVES";

    [HideInInspector]
    public String FAILURE_ENUM_NAME = "FAILURES";

    private void Start() {
        foreach(MissionModel mm in Mission) {
            mm.Initialize();
        }
    }

    #region GetData
    public MissionModel GetMissionModel(String id) {
		foreach (MissionModel mm in Mission) {
			if (String.Equals (mm.Id, id)) {
				return mm;
			}
		}
		return null;	
	}

    /// <summary>
    /// The id must exist: an unknown id leaves mm null and the Reset call throws.
    /// </summary>
    public void ResetMission(String id) {
		MissionModel mm = GetMissionModel (id);
        mm.Reset();
	}

	/// <summary>
	/// Unlike the overload taking two string ids, this one returns null without logging;
	/// GetRequirements logs for it.
	/// </summary>
	public ObjectiveModel GetObjectiveModel(String id, MissionModel missionModel) {
		foreach (ObjectiveModel om in missionModel.Objectives) {
			if (String.Equals (om.Id, id)) {
				return om;
			}
		}
		return null;
	}

	public ObjectiveModel GetObjectiveModel(String missionId, String objectiveId) {
		MissionModel mm = GetMissionModel (missionId);
		if (mm == null) {
			Debug.LogError ("No such mission with Id:[" + missionId + "]");
			return null;
		}

		foreach (ObjectiveModel om in mm.Objectives) {
			if (String.Equals (om.Id, objectiveId)) {
				return om;
			}
		}

		Debug.LogError ("No such objective with id:[" + objectiveId + "] in mission:[" + missionId + "]");
		return null;
	}

	public FailureModel GetFailureObjectiveModel(String id, MissionModel missionModel) {
		foreach (FailureModel fm in missionModel.Failures) {
			if (String.Equals (fm.Id, id)) {
				return fm;
			}
		}

		Debug.LogError ("No such failure with Id:[" + id + "]");
		return null;
	}

	public List<RequirementModel> GetRequirements(String missionId, String objectiveId) {
		MissionModel mm = GetMissionModel (missionId);
		if (mm == null) {
			Debug.LogError ("No such mission with Id:[" + missionId + "]");
			return null;
		}

		ObjectiveModel om = GetObjectiveModel (objectiveId, mm);
		if (om == null) {
			Debug.LogError ("No such objective with Id:[" + objectiveId + "] in mission with Id:[" + missionId + "]");
			return null;
		}
		
		return om.Requirements;
    }
    #endregion

    /// <summary>
    /// Rewrites ids in place; e.g. mission "m1" with objective "find" becomes "M1" and "M1_FIND",
    /// while an id already starting with the mission id is only uppercased. The mission id is used
    /// as a regex pattern, so this is a plain prefix test only when it holds no regex
    /// metacharacters.
    /// </summary>
    public void CompileData() {
        foreach(MissionModel mm in this.Mission) {
            List<ObjectiveModel> objectives = mm.Objectives;
            List<FailureModel> failures = mm.Failures;

            // Uppercased before the child loops so their prefix checks and new prefixes use this
            // form.
            mm.Id = mm.Id.ToUpper();

            foreach (ObjectiveModel om in objectives) {
                om.Id = om.Id.ToUpper();
                if(!Regex.IsMatch(om.Id, "^"+ mm.Id + ".*")){
                    om.Id = mm.Id + "_" + om.Id;
                }

                List<RequirementModel> requirements = om.Requirements;
                foreach (RequirementModel rm in requirements) {
                    rm.MissionId = rm.MissionId.ToUpper();
                    rm.ObjectiveId = rm.ObjectiveId.ToUpper();
                    // Requirements get their own MissionId as prefix, which may name a different
                    // mission from the one being compiled.
                    if (!Regex.IsMatch(rm.ObjectiveId, "^" + rm.MissionId + ".*")) {
                        rm.ObjectiveId = rm.MissionId + "_" + rm.ObjectiveId;
                    }
                }
            }

            foreach(FailureModel fm in failures) {
                fm.Id = fm.Id.ToUpper();
                if (!Regex.IsMatch(fm.Id, "^" + mm.Id + ".*")) {
                    fm.Id = mm.Id + "_" + fm.Id;
                }
            }
        }
    }
}
