/*
 * Sets up a straight drag-and-drop quick event between two points and finishes it on success.
 * Create must run first: it places the start and end objects, stretches an edge collider and a
 * spline between the two points, and redraws the decorator along that line. Success then removes
 * the decorator and the start object and fades out the end object before raising the base success
 * event.
 */
using UnityEngine;
using DG.Tweening;

public class DragDropController : QuickEventController
{
    public BezierSpline Spline;
    public EdgeCollider2D LineCollider;

    void Start()
    {
        QuickEventCamera = GameObject.FindGameObjectWithTag("QuickEventCamera").GetComponent<Camera>();
    }

    public void Create(Vector3 startPosition, Vector3 endPosition, int lineCount, int SkipFromStart, int SkipFromEnd)
    {
        StartPosition = startPosition;
        EndPosition = endPosition;

        LineCollider.points = new Vector2[2] { new Vector2(StartPosition.x, StartPosition.y), new Vector2(EndPosition.x, EndPosition.y) };

        StartGameObject.transform.position = StartPosition;
        EndGameObject.transform.position = EndPosition;

        // Both start-side control points are placed on the start position and both end-side points
        // on the end position.
        Spline.SetControlPoint(0, StartPosition);
        Spline.SetControlPoint(1, StartPosition);
        Spline.SetControlPoint(3, EndPosition);
        Spline.SetControlPoint(2, EndPosition);

        Vector3 difference = EndPosition - StartPosition;

        // This is the line's angle in degrees. For example, a start of (0,0) and an end of (1,1)
        // give Atan2(1,1), which is 45.
        float rotation_z = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;

        _Decorator.frequency = lineCount;
        _Decorator.SkipFromFirst = SkipFromStart;
        _Decorator.SkipFromLast = SkipFromEnd;
        _Decorator.Repaint(rotation_z);
    }

    public override void Success()
    {
        Destroy(_Decorator.gameObject);
        Destroy(StartGameObject);
        EndGameObject.transform.DOScale(new Vector3(1, 1, 1), .5f);
        EndGameObject.GetComponent<SpriteRenderer>().DOColor(Color.clear, .5f).OnComplete(() => { base.Success(); });
        
    }
}
