/*
 * Adds a condensation overlay under the effect layer and drives the UV wobble of its child Plane
 * from the effect value.
 */
using UnityEngine;

public class CondensationEffect : VisualEffect {
	private GameObject _condensationLayer;
	private GameObject _condensationOverlayPlane;
	
	public override void StartEffect() {
		_condensationLayer = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.CONDENSATION_OVERLAY, _effectLayer.transform.position, _effectLayer);
		// Zeroing the local position puts the overlay at its parent's origin.
		_condensationLayer.transform.localPosition = new Vector3();
		
		_condensationOverlayPlane = WBTools.FindChildByName(_condensationLayer, "Plane");
	}
	
	public override void StopEffect() {		
		Destroy(_condensationLayer);
	}
	
	protected override void _UpdateEffect() {
		// For example, a value of 0.4 gives a displacement of 0.02.
		_condensationOverlayPlane.GetComponent<CondensationUVEffect>().displacement = _value * 0.05f; 
	}
}
