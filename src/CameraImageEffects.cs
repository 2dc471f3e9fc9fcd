/*
 * Holds a camera's image effects, switches them all off at Start, and returns the first one of a
 * requested type.
 */
using UnityEngine;

public class CameraImageEffects : MonoBehaviour {

	public MonoBehaviour[] effects;
	
	// Use this for initialization
	private void Start () {		
		foreach (MonoBehaviour effect in effects) {
			effect.enabled = false;			
		}
	}

	public T GetEffect<T>() {
		foreach (object effect in effects) {
			if (effect is T) {
				return (T)effect;
			}
		}
		
		// With no match this gives default(T), which is null for reference types.
		return default(T);
	}
}
