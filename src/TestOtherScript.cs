using UnityEngine;

/// <summary>
/// MonoBehaviour with empty Start and Update; it does nothing.
/// </summary>
public class TestOtherScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
