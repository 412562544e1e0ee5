using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Waits one second after start and then does nothing further.
/// </summary>
public class ItemSceneController : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        StartCoroutine(waitInit());
	}

    IEnumerator waitInit(){
        
        yield return new WaitForSeconds(1f);
        
    }

	// Update is called once per frame
	void Update () {
		
	}
}
