/*
 * Base for screen effects: Init stores the layer and camera, StartEffect and StopEffect bracket
 * the effect, and each value assignment calls _UpdateEffect.
 */
using UnityEngine;

public class VisualEffect : MonoBehaviour {
	protected float _value;
	
	protected GameObject _effectLayer;
	protected GameObject _gameCamera;
	
	public virtual void Init(GameObject effectLayer, GameObject gameCamera) {
		_effectLayer = effectLayer;
		_gameCamera = gameCamera;
	}
	
	public virtual void StartEffect() {
		
	}
	
	public virtual void StopEffect() {
		
	}
	
	protected virtual void _UpdateEffect() {
		
	}
	
	public float value {
		get {
			return _value;
		}
		
		set {
			// Runs the update again even when the value is unchanged.
			_value = value;
			_UpdateEffect();
		}
	}
}
