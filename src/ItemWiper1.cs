using UnityEngine;

/// <summary>
/// Has no behaviour at all.
/// </summary>
public class ItemWiper1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
