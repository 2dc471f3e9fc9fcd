/*
 * Pairs a time with a Color; the constructor fixes both and they are exposed read-only.
 */
using UnityEngine;

public class ColorTransitionMarker
{
	private float _time;
	private Color _color;

	public ColorTransitionMarker (float time, Color color)
	{
		_time = time;
		_color = color;
	}

	public float time { 
		get {
			return _time;
		}
	}

	public Color color { 
		get {
			return _color;
		}
	}
}
