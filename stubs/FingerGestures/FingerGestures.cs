// Stand-in for the FingerGestures plug-in: the global gesture event, raised by the player for a drag.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public static event Gesture.EventHandler OnGestureEvent;

	/// <summary>What FingerGestures does when a drag is recognised: raises OnGestureEvent with the drag.</summary>
	public static void FireDrag(GameObject selection, Vector2 totalMove)
	{
		var drag = new DragGesture();
		drag.Selection = selection;
		drag.TotalMove = totalMove;
		if (OnGestureEvent != null)
			OnGestureEvent(drag);
	}
}
