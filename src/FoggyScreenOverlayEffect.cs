/*
 * Adds a fog overlay whose quad alpha is 0.85 times the SCREEN_FOGGY var, which is read directly
 * rather than taken from the effect value.
 */
using UnityEngine;

public class FoggyScreenOverlayEffect : VisualEffect {	
	private GameObject 	_fogOverlay;
	
	public override void StartEffect() {		
		_fogOverlay = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.FOGGY_SCREEN_OVERLAY, _effectLayer.transform.position, _effectLayer);
		
		// Applies the current fog level at once.
		_UpdateEffect();
	}
	
	public override void StopEffect() {		
		Destroy(_fogOverlay);
	}

	protected override void _UpdateEffect() {
		// Does nothing when no overlay exists.
		if (_fogOverlay != null) {
			var curVal = Singleton<VarManager>.Instance.GetVar<float>("SCREEN_FOGGY");
			WBTools.FindChildByName(_fogOverlay, "Quad").renderer.material.color = new Color(1, 1, 1, curVal * 0.85f);
		}
		
	}
}
