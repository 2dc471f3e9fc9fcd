// Stand-in for a camera fade script that is not in these sources: the game asks it to fade every
// camera to a colour; nothing is drawn here.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	/// <summary>Fades every camera to color over duration seconds (at once for 0).</summary>
	public static void FadeAll(Color color, float duration)
	{
	}
}
