/*
 * A persistent singleton that maps var names to VisualEffect class names and runs at most one
 * effect at a time, creating, updating and removing it as the mapped float vars change. Init must
 * supply the layer and camera before any effect starts.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : Singleton<EffectManager> {
	private Hashtable 		_effectMap = new Hashtable();
	
	private GameObject 		_effectLayer;
	private GameObject		_gameCamera;
	
	private VisualEffect	_currentEffect;

	private void Start() {	
		DontDestroyOnLoad(gameObject);
	}
	
	public void RegisterEffect(string varName, string effectClass) {
		// Hashtable.Add throws if the same var name is registered twice.
		_effectMap.Add(varName, effectClass);
		Singleton<EventManager>.Instance.AddEventListener(varName, _HandleVarChanged);
	}
	
	public void Init(GameObject effectLayer, GameObject gameCamera) {
		_effectLayer = effectLayer;
		_gameCamera = gameCamera;
	}
	
	public void StopEffects() {
		if (_currentEffect != null) {
			_currentEffect.StopEffect();
			Destroy(_currentEffect);
		}
	}
	
	private void _HandleVarChanged(BaseEvent e) {
		VarEvent<float> varEvent = (VarEvent<float>)e;
		VarData<float> data = varEvent.varData;
		
		//var was turned on
		if (_currentEffect == null && varEvent.previousVal == 0 && data.val > 0) {
			string effectClass = (string) _effectMap[varEvent.type];
			_currentEffect = (VisualEffect)gameObject.AddComponent(effectClass);
			_currentEffect.Init(_effectLayer, _gameCamera);
			_currentEffect.StartEffect();
			_currentEffect.value = data.val;
		}
		
		//var was turned off
		if (_currentEffect != null && data.val == 0) {
			_currentEffect.StopEffect();
			Destroy(_currentEffect);
			_currentEffect = null;
		}
		
		//var updated
		if (_currentEffect != null && data.val > 0) {
			_currentEffect.value = data.val;
		}	
	}
	
	private void OnDestroy() {
		if (_currentEffect != null) {
			Destroy(_currentEffect);
		}
	}
}
