/*
 * Puts a loaded overlay texture on the ScreenOverlay effect of every camera that has
 * CameraImageEffects, and scales its intensity with the effect value.
 */
using UnityEngine;
using System.Collections;

public class FatLensEffect : VisualEffect {
	protected Color _color;
	private ArrayList _screenOverlays;
	
	public override void StartEffect() {
		// The path is relative to a Resources folder.
		Texture2D fatLensEffectTex = Resources.Load<Texture2D>("Textures/cynoria_fat_overlay");
		_screenOverlays = new ArrayList();
		
		foreach (Camera camera in Camera.allCameras) {
			if (camera.GetComponent<CameraImageEffects>() != null) {
				ScreenOverlay screenOverlay = camera.GetComponent<CameraImageEffects>().GetEffect<ScreenOverlay>();
				if (screenOverlay != null) {
					_screenOverlays.Add(screenOverlay);
					screenOverlay.texture = fatLensEffectTex;
					screenOverlay.enabled = true;
				}
			}
		}
	}
	
	public override void StopEffect() {
		// The null checks skip overlays whose cameras have been destroyed since the start.
		foreach (ScreenOverlay screenOverlay in _screenOverlays) {
				if (screenOverlay != null) {
					screenOverlay.enabled = false;
				}
		}
	}
	
	protected override void _UpdateEffect() {
		foreach (ScreenOverlay screenOverlay in _screenOverlays) {
			if (screenOverlay != null) {
				// For example, a value of 0.5 gives an intensity of 1.
				screenOverlay.intensity = _value * 2;
			}
		}
	}
	
	
}
