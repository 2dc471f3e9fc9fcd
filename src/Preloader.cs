/*
 * Loads the "init" scene asynchronously, then hides the NGUI root once loading is done. The
 * _progress setter maps 0..1 to a fill width from 50 to 380 and clamps values above 1: 0.5 gives
 * 50 + 330 × 0.5 = 215.
 */
using UnityEngine;
using System.Collections;

public class Preloader : MonoBehaviour {
	public UISprite fill;
	public GameObject nguiRoot;

	// Use this for initialization
	void Start () {
		_LoadLevel("init");
		_progress = 0f;
	}
	
	private void _LoadLevel(string name) {
		AsyncOperation async = Application.LoadLevelAsync(name);
		
		StartCoroutine(_LoadLevelAsync(async));
	}
	
	private IEnumerator _LoadLevelAsync(AsyncOperation async) {
		while(!async.isDone){
			yield return null;
		}
		
		nguiRoot.SetActive(false);
	}
	
	float _progress {
		set {
			float progress = value;
			if(progress > 1)
				progress = 1;
			
			int maxWidth = 380;
			int minWidth = 50;
			fill.width = Mathf.CeilToInt(minWidth + (maxWidth - minWidth) * progress);
		}
	}
}
