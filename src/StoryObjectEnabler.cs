using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every time this object is enabled, turns the listed objects on and the others off; turning on
/// runs first.
/// </summary>
public class StoryObjectEnabler : MonoBehaviour
{
    public List<GameObject> OnObjects = new List<GameObject>();
    public List<GameObject> OffObjects = new List<GameObject>();

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        foreach(var on in OnObjects)
        {
            on.SetActive(true);
        }
        foreach (var off in OffObjects)
        {
            off.SetActive(false);
        }
    }

}
