/*
 * Makes the full-circle start piece draggable and forwards its collisions to FullCircleController.
 * Every trigger the piece enters goes to UpdateNextPoint, which ignores objects that are not in
 * the checkpoint list. Releasing the mouse or leaving a line-tagged trigger calls the controller's
 * Fail, which does nothing unless the piece is held.
 */
using UnityEngine;
using DG.Tweening;

public class FullCircleDraggedObject : MonoBehaviour
{


    Vector3 screenPoint;
    Vector3 offset;

    public FullCircleController DragDropController;

    public bool Fail = false;
    public bool MousePressed = false;
    public bool CanDragged;

    public SpriteRenderer Renderer;

    // Use this for initialization
    void Start()
    {
        Renderer = GetComponent<SpriteRenderer>();
        CanDragged = true;
    }

    void OnMouseDown()
    {
        if (!CanDragged)
            return;

        Renderer.DOColor(new Color(0.43f, 1, 1), .1f);
        screenPoint = DragDropController.QuickEventCamera.WorldToScreenPoint(gameObject.transform.position);
        MousePressed = true;
    }

    void OnMouseDrag()
    {
        if (MousePressed)
        {
            Vector3 mouseScreenPoint, position;

            mouseScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            position = DragDropController.QuickEventCamera.ScreenToWorldPoint(mouseScreenPoint);
            transform.position = position;
        }
    }

    void OnMouseUp()
    {
        // Releasing before success always fails. After success the controller has destroyed this
        // component, so no release reaches it.
        DragDropController.Fail();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        DragDropController.UpdateNextPoint(other.gameObject);
    }


    void OnTriggerExit2D(Collider2D other)
    {
        if(other.tag == "QuickEventLine")
        {
            DragDropController.Fail();
        }
    }

   
}
