/*
 * Adds smoke particles and a white color overlay at 0.3 alpha to the effect layer, and removes
 * both on stop; the effect value is not used.
 */
using UnityEngine;

public class SmokeEffect : VisualEffect {
	private GameObject _particles;
	private GameObject _smokeLayer;
	
	public override void StartEffect() {
		_particles = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.SMOKE_PARTICLES, _effectLayer.transform.position, _effectLayer);
		
		_smokeLayer = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.COLOR_OVERLAY, _effectLayer.transform.position, _effectLayer);
		WBTools.FindChildByName(_smokeLayer, "ColorOverlayPlane").renderer.material.color = new Color(1,1,1, 0.3f);
		
	}
	
	public override void StopEffect() {		
		Destroy(_particles);
		Destroy(_smokeLayer);
	}
}
