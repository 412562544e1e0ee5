/*
 * Lets the player drag the start piece of a quick event with the mouse and reports the outcome to
 * its controller. A press tints the piece, a drag moves it at its original screen depth, and a
 * release calls Success if the piece overlaps the controller's end object and Fail otherwise.
 * Leaving a line-tagged trigger while the piece is held also fails.
 */
using UnityEngine;
using DG.Tweening;

public class DraggedObject : MonoBehaviour
{


    Vector3 screenPoint;

    public QuickEventController DragDropController;
    public SpriteRenderer Renderer;

    bool _IsCollideWithEnd;

    public bool MousePressed = false;
    public bool CanDragged;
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

        Renderer.DOColor(new Color(0.43f, 1, 1), 0.3f);
        // Stores the piece's screen-space depth so OnMouseDrag can turn the mouse position back
        // into world space at the same distance from the camera.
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
        if (MousePressed)
        {
            if (!_IsCollideWithEnd)
                DragDropController.Fail();
            else
                DragDropController.Success();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == DragDropController.EndGameObject)
        {
            _IsCollideWithEnd = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject == DragDropController.EndGameObject)
        {
            _IsCollideWithEnd = false;
        }

        if (MousePressed && other.tag == "QuickEventLine")
        {
            DragDropController.Fail();
        }
    }

}
