/*
 * Shows a no-signal overlay on the effect layer while active; the effect value changes nothing.
 */
using UnityEngine;

public class NoSignalEffect : VisualEffect {	
	private GameObject 	_noSignalOverlay;
	
	public override void StartEffect() {		
		_noSignalOverlay = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.NO_SIGNAL_OVERLAY, _effectLayer.transform.position, _effectLayer);
	}
	
	public override void StopEffect() {		
		Destroy(_noSignalOverlay);
	}
}
