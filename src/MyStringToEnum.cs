using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the enum names and value lists in the inspector; this class does no work of its own.
/// </summary>
public class MyStringToEnum : MonoBehaviour {
    [System.Serializable]
    public class EnumTarget
    {
        public string EnumName;
        public List<string> Enums;
    }

    public TextAsset TargetText;
    public EnumTarget[] EnumList;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
