/*
 * Turns this object toward the main camera once whenever Rotate is set, then clears the flag; this
 * also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Billboard : MonoBehaviour {
    public bool Rotate;
    protected Camera _MainCamera;
    protected Transform _Transform;

    void Start()
    {
        _Transform = transform;
        _MainCamera = Camera.main;
    }


    void Update()
    {
        if (Rotate)
        {
            _Transform.LookAt(_MainCamera.transform);
            Rotate = false;
        }
    }
}
