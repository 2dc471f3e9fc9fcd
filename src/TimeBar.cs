/*
 * Patient time bar. On each PATIENT_TIME event, the bar's x scale becomes the fraction of time
 * left and its colour is blended between fixed markers. Update applies that colour every frame and
 * flashes the background towards white when less than 15% is left.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeBar : MonoBehaviour {
	const float _PROGRESS_BLINK_THRESHOLD = 0.15f;
	
	/// <summary>
	/// Markers are sorted by time from 0 to 1; the last one is the full-bar colour.
	/// </summary>
	List<ColorTransitionMarker> _colorTransitionMarkers;
	float _progress;
	Color _color;
	Color _backgroundColor;
	
	UISprite _barSprite;
	UISprite _backgroundSprite;

	public TimeBar() {
		_colorTransitionMarkers = new List<ColorTransitionMarker>();
		_colorTransitionMarkers.Add(new ColorTransitionMarker(0.00f, new Color(1f, 0.09803922f, 0.33333334f)));
		_colorTransitionMarkers.Add(new ColorTransitionMarker(0.46f, new Color(1f, 0.5882353f, 0.050980393f)));
		_colorTransitionMarkers.Add(new ColorTransitionMarker(0.71f, new Color(0.87058824f, 0.7647059f,	0.2784314f)));
		_colorTransitionMarkers.Add(new ColorTransitionMarker(1.00f, new Color(0.39607844f, 0.81960785f,	0.34901962f)));
	}
	
	// Use this for initialization
	void Start () {
		_barSprite = WBTools.FindChildByName(this.gameObject, "Bar").GetComponent<UISprite>();
		_backgroundSprite = WBTools.FindChildByName(this.gameObject, "Background").GetComponent<UISprite>();

		_progress = 1f;
		_color = _colorTransitionMarkers[_colorTransitionMarkers.Count - 1].color;
		_backgroundColor = _backgroundSprite.color;
		
		// Applies the starting colour at once, since no handler runs until PATIENT_TIME next
		// changes.
		Update();

		Singleton<EventManager>.Instance.AddEventListener(VarName.PATIENT_TIME, _HandleTimeChanged);
	}
	
	void OnDestroy() { 
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.PATIENT_TIME, _HandleTimeChanged);
		}
	}
	
	private void _HandleTimeChanged( BaseEvent evt = null ) {
		_progress = Singleton<VarManager>.Instance.GetVar<float>(VarName.PATIENT_TIME) / Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_PATIENT_TIME);
		Vector3 scale = _barSprite.gameObject.transform.localScale;
		scale.x = _progress;
		_barSprite.gameObject.transform.localScale = scale;
		
		// Find colors
		float t1 = 0f;
		float t2 = 1f;
		Color c1 = _colorTransitionMarkers[0].color;
		Color c2 = _colorTransitionMarkers[_colorTransitionMarkers.Count - 1].color;
		
		foreach(ColorTransitionMarker marker in _colorTransitionMarkers) {
			// Picks the nearest marker strictly below and strictly above the progress; the
			// defaults are the first and last markers, at 0 and 1.
			if(marker.time > t1 && marker.time < _progress) {
				c1 = marker.color;
				t1 = marker.time;
			}
			
			if(marker.time < t2 && marker.time > _progress) {
				c2 = marker.color;
				t2 = marker.time;
			}
		}
		
		// Example: progress 0.6 lies between the markers at 0.46 and 0.71, giving (0.6 − 0.46) /
		// 0.25 = 0.56 of the way from the lower colour to the upper one.
		float interpolation = (_progress - t1) / (t2 - t1);
		_color = Color.Lerp(c1, c2, interpolation);
	}
	
	private void Update() {
		_barSprite.color = _color;
		
		if(_progress < _PROGRESS_BLINK_THRESHOLD) {
			// The sine at 30 rad/s is mapped to 0..1, giving one full flash about every 0.21
			// seconds.
			float blink = (Mathf.Sin(Time.time * 30f) + 1f) / 2f;
			_backgroundSprite.color = Color.Lerp(_backgroundColor, new Color(1f, 1f, 1f), blink);
		}
		else {
			_backgroundSprite.color = _backgroundColor;
		}
	}
}
