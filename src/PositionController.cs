/*
 * Moves the camera rig between a list of seat positions, each with its own look limits in a
 * CarParameter. Start applies the current position's limits to the free-look camera. A
 * MovePositionEvent shifts the index by its direction, disables free look while the pivots tween
 * for 0.75 seconds, and zooms according to the new position. TweenComplete then applies the new
 * limits and re-enables free look.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Cameras;
using DG.Tweening;

public class PositionController : MonoBehaviour {
    public Transform CameraXPivot;
    public Transform CameraYPivot;
    public ZoomInOut ZoomInOut;

    [SerializeField]
    FreeLookCam CamLook;

    [SerializeField]
    List<CarParameter> _CarParameters;

    public int CurrentPosition = 1;

    public List<CarParameter> CarParameters
    {
        get { return _CarParameters; }
    }

    void Start () {
        // The tilt maximum takes the entry's MinY and the tilt minimum takes its MaxY.
        // TweenComplete repeats the same mapping.
        CamLook.m_TiltMax = CarParameters[CurrentPosition].MinY;
        CamLook.m_TiltMin = CarParameters[CurrentPosition].MaxY;
        CamLook.XMax = CarParameters[CurrentPosition].MaxX;
        CamLook.XMin = CarParameters[CurrentPosition].MinX;
        CamLook.DragTime = CarParameters[CurrentPosition].DragTime;

        EventManager.Instance.AddListener<MovePositionEvent>(Move);
    }

    public void Move(MovePositionEvent e)
    {
        if (CurrentPosition + e.MoveDirection >= 0 && CurrentPosition + e.MoveDirection < CarParameters.Count)
        {
            CurrentPosition += e.MoveDirection;
            CamLook.enabled = false;

            float x;
            // This is true when moving to a lower index. Going from 2 to 1 turns to the new
            // entry's MaxX, and going from 1 to 2 turns to its MinX.
            if (CurrentPosition < CurrentPosition - e.MoveDirection)
                x = CarParameters[CurrentPosition].MaxX;
            else
                x = CarParameters[CurrentPosition].MinX;

            CameraXPivot.DOLocalRotate(new Vector3(0f, x, 0f), .75f, RotateMode.Fast).OnComplete(TweenComplete);
            float y = Mathf.Clamp(CamLook.m_TiltAngle, -CarParameters[CurrentPosition].MaxY, CarParameters[CurrentPosition].MinY);
            CameraYPivot.DOLocalRotate(new Vector3(y, CamLook.m_PivotEulers.y, CamLook.m_PivotEulers.z), .75f, RotateMode.Fast);

            // Index 1 is the only position that zooms out and keeps the pivot at height 0. Every
            // other position zooms in and raises the pivot to 5.
            if (CurrentPosition == 1)
            {
                EventManager.Instance.TriggerEvent(new ZoomOutEvent());
                CameraXPivot.DOLocalMoveY(0, .75f);
            }
            else
            {
                EventManager.Instance.TriggerEvent(new ZoomInEvent());
                CameraXPivot.DOLocalMoveY(5f, .75f);
            }



        }


    }

    void TweenComplete()
    {
        CamLook.m_TiltMax = CarParameters[CurrentPosition].MinY;
        CamLook.m_TiltMin = CarParameters[CurrentPosition].MaxY;
        CamLook.XMax = CarParameters[CurrentPosition].MaxX;
        CamLook.XMin = CarParameters[CurrentPosition].MinX;
        CamLook.DragTime = CarParameters[CurrentPosition].DragTime;
        CamLook.enabled = true;
    }
}
