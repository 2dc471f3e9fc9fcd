/*
 * Makes a Singleton component that persists across scene loads once started.
 */
using UnityEngine;

public class CoroutineHelper : Singleton<CoroutineHelper> {

    // Use this for initialization
    void Start () {
		DontDestroyOnLoad(this);
	}

}
