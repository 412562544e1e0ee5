/*
 * Base for the drag quick events, holding the start and end objects, the start and end positions,
 * the quick-event camera and the line decorator. Success raises OnSuccess and can be overridden.
 * Fail acts only while the DraggedObject on the start object is held. It releases the piece,
 * flashes it red and back to white, and shakes it for one second. Restart then returns the piece
 * to StartPosition and allows dragging again.
 */
using UnityEngine;
using DG.Tweening;

public class QuickEventController : MonoBehaviour {
    public GameObject StartGameObject;
    public GameObject EndGameObject;

    public Vector3 StartPosition;
    public Vector3 EndPosition;

    public Camera QuickEventCamera;
    public SplineDecorator _Decorator;

    
    // Use this for initialization
    void Start () {
        QuickEventCamera = GameObject.FindGameObjectWithTag("QuickEventCamera").GetComponent<Camera>();
    }
    public delegate void _OnSuccess();
    public event _OnSuccess OnSuccess;


    public virtual void Success()
    {
        if (OnSuccess != null)
            OnSuccess();
    }

    public void Fail()
    {
        DraggedObject tempDragObject = StartGameObject.GetComponent<DraggedObject>();
        if (tempDragObject.MousePressed)
        {
            tempDragObject.MousePressed = false;
            tempDragObject.CanDragged = false;
            tempDragObject.Renderer.DOColor(new Color(1, 0, 0), .3f).OnComplete(() => { tempDragObject.Renderer.DOColor(new Color(1, 1, 1), .3f); });
            
            tempDragObject.transform.DOShakePosition(1f, .5f, 50, 90f, false).OnComplete(Restart);
        }

        

    }

    void Restart()
    {
        StartGameObject.transform.localPosition = StartPosition;
        StartGameObject.GetComponent<DraggedObject>().CanDragged = true;
    }
}
