/*
 * Covers the effect layer with a black color overlay whose alpha equals the effect value, so a
 * value of 1 blacks the view out and 0 clears it.
 */
using UnityEngine;

public class NoImageEffect : VisualEffect {
	private GameObject 	_noImageLayer;
	private Material 	_noImageLayerPlaneMaterial;
	
	public override void StartEffect() {
		_noImageLayer = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.COLOR_OVERLAY, _effectLayer.transform.position, _effectLayer);
		
		_noImageLayerPlaneMaterial = WBTools.FindChildByName(_noImageLayer, "ColorOverlayPlane").renderer.material;
		// The overlay stays fully opaque until the first value is set.
		_noImageLayerPlaneMaterial.color = new Color(0, 0, 0, 1);
	}

	protected override void _UpdateEffect() {
		_noImageLayerPlaneMaterial.color = new Color(0, 0, 0, value);
	}
	
	public override void StopEffect() {		
		Destroy(_noImageLayer);
	}
}
