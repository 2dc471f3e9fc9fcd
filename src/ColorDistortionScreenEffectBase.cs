/*
 * Tints the screen through the ScreenOverlay effect of every camera that has a CameraImageEffects
 * component. StartEffect builds a one-pixel texture in the subclass-set _color, then hands it to
 * each overlay found and enables it. _UpdateEffect scales overlay intensity, and StopEffect
 * disables the collected overlays and destroys the texture.
 */
using System.Collections;
using UnityEngine;

public class ColorDistortionScreenEffectBase : VisualEffect {
	ArrayList _screenOverlays;
	Texture2D _texture;
	protected Color _color;

    public ColorDistortionScreenEffectBase() {
    }
    
	override public void StartEffect() {
		Texture2D tex = new Texture2D(1,1);
		tex.SetPixel(1,1,_color);
		tex.Apply();
		_texture = tex;
		
		_screenOverlays = new ArrayList();
		
		foreach (Camera camera in Camera.allCameras) {
			CameraImageEffects cameraImageEffects = camera.GetComponent<CameraImageEffects>();
			if (cameraImageEffects != null) {
				ScreenOverlay screenOverlay = cameraImageEffects.GetEffect<ScreenOverlay>();
				if (screenOverlay != null) {	
					_screenOverlays.Add(screenOverlay);
					screenOverlay.texture = tex;
					screenOverlay.enabled = true;
				}
			}
		}
	}
	
	override public void StopEffect() {
		foreach (ScreenOverlay screenOverlay in _screenOverlays) {
			// A Unity object destroyed since StartEffect compares equal to null, so it is skipped.
			if (screenOverlay != null) {	
				screenOverlay.enabled = false;
			}
		}
		Destroy(_texture);
	}
	
	override protected void _UpdateEffect() {
		foreach (ScreenOverlay screenOverlay in _screenOverlays) {
			if (screenOverlay != null) {	
				// Intensity is twice the value, e.g. 0.75 gives 1.5.
				screenOverlay.intensity = _value*2;
			}
		}
	}
}
