/*
 * Drives a turn indicator Image. Its alpha follows the camera's drag progress during a TurnEvent
 * in this component's direction, and it is hidden on a direction-0 turn or a move in its
 * direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnAroundSide : MonoBehaviour {
	private Image Turn;
	public UnityStandardAssets.Cameras.FreeLookCam cam;

	public int TurnDirection;

	// Use this for initialization
	void Start () {
		Turn = GetComponent<Image>();
		EventManager.Instance.AddListener<TurnEvent>(TurnAround);
		EventManager.Instance.AddListener<MovePositionEvent>(EndTurnAround);
	}
	
	void TurnAround(TurnEvent e) {
		if (e.Direction == TurnDirection) {
			// Alpha is the drag fraction; for example, CurrentDragTime 1 of DragTime 4 gives 0.25.
			Turn.color = new Color(Turn.color.r, Turn.color.g, Turn.color.b, cam.CurrentDragTime / cam.DragTime);
		}
		else if (e.Direction == 0) {
			Turn.color = new Color(Turn.color.r, Turn.color.g, Turn.color.b, 0);
		}
	}

	void EndTurnAround(MovePositionEvent e) {
		if (e.MoveDirection == TurnDirection) {
			Turn.color = new Color(Turn.color.r, Turn.color.g, Turn.color.b, 0);
		}
	}
}
