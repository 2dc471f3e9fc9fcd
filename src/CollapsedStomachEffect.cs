/*
 * Spawns a collapsed-stomach overlay under the effect layer on start. As the effect value grows,
 * it slides the overlay's "OverlayGraphic" child downward, and it destroys the overlay on stop.
 */
using System;
using UnityEngine;

public class CollapsedStomachEffect : VisualEffect {

    GameObject _collapsedStommachOverlay;
	GameObject _overlayGraphic;
	Vector3 startPosition;
	Vector3 endPosition;
	
    public CollapsedStomachEffect() {
    }
    
    
	override public void StartEffect() {
		_collapsedStommachOverlay = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.COLLAPSED_STOMMACH_OVERLAY,_effectLayer.transform.position,_effectLayer);
		
		_overlayGraphic = WBTools.FindChildByName(_collapsedStommachOverlay, "OverlayGraphic");
		
		startPosition = _overlayGraphic.transform.localPosition;
		// The target is 5 units below the starting local position.
		endPosition = _overlayGraphic.transform.localPosition + new Vector3(0,-5,0);
	}
	
	override public void StopEffect() {
		UnityEngine.Object.Destroy(_collapsedStommachOverlay);
	}
	
	override protected void _UpdateEffect() {
		// Vector3.Lerp clamps the value to 0..1, so 0.5 places the graphic 2.5 units down and
		// values past 1 stay at the end.
		_overlayGraphic.transform.localPosition = Vector3.Lerp(startPosition,endPosition,_value);
	}

}
