// Stand-in for the FingerGestures plug-in: the gesture classes the game receives.
using UnityEngine;

public abstract class Gesture
{
	public delegate void EventHandler(Gesture gesture);

	/// <summary>The object the gesture started on.</summary>
	public GameObject Selection { get; set; }
}

public abstract class ContinuousGesture : Gesture
{
}

public class DragGesture : ContinuousGesture
{
	/// <summary>The move from the start of the drag, in screen units.</summary>
	public Vector2 TotalMove { get; set; }
}
