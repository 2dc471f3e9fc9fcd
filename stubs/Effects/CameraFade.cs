// Stand-in for the project's CameraFade helper: keeps the fade colour over time; nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	static Color _from = Color.clear;
	static Color _to = Color.clear;
	static float _start;
	static float _duration;

	/// <summary>The colour the screen is fading to.</summary>
	public static Color targetColor { get { return _to; } }

	/// <summary>The colour over the screen now, between the colour at the last FadeAll and its target.</summary>
	public static Color currentColor
	{
		get
		{
			if (_duration <= 0)
				return _to;
			return Color.Lerp(_from, _to, (Time.time - _start) / _duration);
		}
	}

	/// <summary>Fades every camera from the current colour to color over duration seconds (at once for 0).</summary>
	public static void FadeAll(Color color, float duration)
	{
		_from = currentColor;
		_to = color;
		_start = Time.time;
		_duration = duration;
	}
}
