/*
 * Finishes a half-circle quick event in the same way as DragDropController. It records the start
 * piece's scene-placed position for Restart. On success it removes the line and the start piece,
 * fades out the end object, and then raises the base success event.
 */
using UnityEngine;
using DG.Tweening;

public class HalfCircleController : QuickEventController
{
	// Use this for initialization
	void Start () {
        QuickEventCamera = GameObject.FindGameObjectWithTag("QuickEventCamera").GetComponent<Camera>();
        StartPosition = StartGameObject.transform.localPosition;
    }

    public override void Success()
    {
        Destroy(_Decorator.gameObject);
        Destroy(StartGameObject);
        EndGameObject.transform.DOScale(new Vector3(1, 1, 1), .5f);
        EndGameObject.GetComponent<SpriteRenderer>().DOColor(Color.clear, .5f).OnComplete(() => { base.Success(); });
    }
}
