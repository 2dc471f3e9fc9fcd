using UnityEngine;

public class NoDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(gameObject);	
	}
}
