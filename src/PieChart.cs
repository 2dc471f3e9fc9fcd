/*
 * Draws a fraction from 0 to 1 as a pie by rotating one of two slice markers; the child lookups
 * happen on the first call.
 */
using UnityEngine;

public class PieChart: MonoBehaviour {
	GameObject _sliceMarkerUnfilled;
	GameObject _sliceMarkerFilled;
	float _fractionFilled;
	bool _initialized = false;
	
	public PieChart() {		
	}
	
	private void _Initialize() {
		_sliceMarkerUnfilled = WBTools.FindChildByName(gameObject, "SliceMarkerUnfilled");
		_sliceMarkerFilled = WBTools.FindChildByName(gameObject, "SliceMarkerFilled");
		_initialized = true;
	}
	
	public void showFractionFilled(float fractionFilled) {
		if(!_initialized)
			_Initialize();
		
		_fractionFilled = fractionFilled;
		// Up to one half, the unfilled marker is turned by fraction × 360 degrees on negative z.
		// Above one half, the filled marker is used instead, turned by the excess over one half.
		// Example: 0.25 and 0.75 both give -90 degrees, each on a different marker.
		if(_fractionFilled <= 0.5f) {
			_sliceMarkerUnfilled.SetActive(true);
			_sliceMarkerFilled.SetActive(false);
			_sliceMarkerUnfilled.transform.localEulerAngles = new Vector3(0,0,-(_fractionFilled * 360));
		} else {
			_sliceMarkerUnfilled.SetActive(false);			
			_sliceMarkerFilled.SetActive(true);
			_sliceMarkerFilled.transform.localEulerAngles = new Vector3(0,0,-((_fractionFilled - 0.5f) * 360));
		}
	}
}
