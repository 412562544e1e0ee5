/*
 * Sorts, every frame, where the player is looking into a CameraLookPosition, using the free-look
 * rig's yaw and its pivot's pitch in degrees. Yaw picks front (315–45), back-left (210–235) or
 * back-right (125–140). Pitch 315–330 means up and 41–60 means down. Narrow yaw bands at the front
 * edges add left or right. Outside every band, the previous value is kept.
 */
using UnityEngine;

public class PlayerCameraLookDetection : MonoBehaviour {
    public CameraLookPosition _CameraLook;
    private GameObject TheCamera;
    private GameObject TheFreeLookCam;
    private GameObject TheCameraPivot;
    [HideInInspector]
    public float XPivot;
    [HideInInspector]
    public float YPivot;
    [HideInInspector]
    public Transform[] theFreeLookObjects;
    // Use this for initialization
    void Start () {
        TheCamera = GameObject.FindGameObjectWithTag("MainCamera");
        TheFreeLookCam = TheCamera.GetComponentInParent<UnityStandardAssets.Cameras.FreeLookCam>().gameObject;
        theFreeLookObjects = TheFreeLookCam.GetComponentsInChildren<Transform>();
        // Index 0 of GetComponentsInChildren is the rig's own transform, so index 1 is taken as
        // the pivot. This depends on the child order in the hierarchy.
        TheCameraPivot = theFreeLookObjects[1].gameObject;
    }
    
    // Update is called once per frame
    void Update () {
        DetectingCameraLook();
    }
    public void DetectingCameraLook(){
        XPivot = TheFreeLookCam.transform.eulerAngles.y;
        YPivot = TheCameraPivot.transform.eulerAngles.x;
        // eulerAngles run from 0 to 360, so looking slightly up reads as about 315–330 rather than
        // as a negative angle. For example, yaw 350 with pitch 50 gives FRONT_DOWN, and yaw 318
        // with pitch 10 gives FRONT_LEFT.
        if(XPivot >= 315 && XPivot <= 360 || XPivot >= 0 && XPivot <= 45){
            if(YPivot >= 315 && YPivot <= 330){
                _CameraLook = CameraLookPosition.FRONT_UP;
            }
            else if(YPivot >= 41 && YPivot <= 60){
                if(XPivot >= 315 && XPivot <= 320)
                    _CameraLook = CameraLookPosition.FRONT_DOWN_LEFT;
                else if(XPivot > 320 && XPivot <= 360 || XPivot >= 0 && XPivot <= 30)
                    _CameraLook = CameraLookPosition.FRONT_DOWN;
                else if(XPivot >= 30 && XPivot <= 45)
                    _CameraLook = CameraLookPosition.FRONT_DOWN_RIGHT;
            }
            else{
                if(XPivot >= 315 && XPivot <= 320)
                    _CameraLook = CameraLookPosition.FRONT_LEFT;
                else if(XPivot > 320 && XPivot <= 360 || XPivot >= 0 && XPivot <= 30)
                    _CameraLook = CameraLookPosition.FRONT;
                else if(XPivot >= 30 && XPivot <= 45)
                    _CameraLook = CameraLookPosition.FRONT_RIGHT;
            }
        }
        else if(XPivot >= 210 && XPivot <= 235){
            if(YPivot >= 41 && YPivot <= 60)
                _CameraLook = CameraLookPosition.BACK_LEFT_DOWN;
            else
                _CameraLook = CameraLookPosition.BACK_LEFT;
        }
        else if(XPivot >= 125 && XPivot <= 140){
            if(YPivot >= 41 && YPivot <= 60)
                _CameraLook = CameraLookPosition.BACK_RIGHT_DOWN;
            else 
                _CameraLook = CameraLookPosition.BACK_RIGHT;
        }
    }
}
