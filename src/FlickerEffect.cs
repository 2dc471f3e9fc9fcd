/*
 * Puts a white color overlay on the effect layer and varies its alpha at random each frame; the
 * effect value is not used.
 */
using UnityEngine;

public class FlickerEffect : VisualEffect {
	private GameObject 	_flickerLayer;
	private Material 	_flickerLayerPlaneMaterial;
	
	public override void StartEffect() {
		_flickerLayer = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.COLOR_OVERLAY, _effectLayer.transform.position, _effectLayer);
		
		_flickerLayerPlaneMaterial = WBTools.FindChildByName(_flickerLayer, "ColorOverlayPlane").renderer.material;
		_flickerLayerPlaneMaterial.color = new Color(1,1,1, 0.3f);
	}
	
	private void Update() {
		// The integer Range excludes 3, so on average one frame in three picks a new alpha between
		// 0 and 0.5.
		if (Random.Range(0,3) == 0) {
			_flickerLayerPlaneMaterial.color = new Color(1,1,1, Random.Range(0, 0.5f));
		}
	}
	
	public override void StopEffect() {		
		Destroy(_flickerLayer);
		Destroy(_flickerLayerPlaneMaterial);
	}
}
