using PB;
using UnityEngine;

/// <summary>
/// Sends its objective event each time it is enabled, not only the first time.
/// </summary>
public class StoryObjectiveEnabler : MonoBehaviour
{
	public MISSIONS Mission;
	public OBJECTIVES Objective;
	public bool OnlyNotify;
    
	// Use this for initialization
	void Start()
    {

    }

	void OnEnable()
    {
		EventManager.Instance.TriggerEvent(new ObjectiveEvent(Mission, Objective, OnlyNotify));
    }

}
