/*
 * Fades in the background sprite and slides the message in from the left with an iTween value
 * tween, after a half-second delay.
 */
using UnityEngine;
using System.Collections;

public class GameOverMessage : MonoBehaviour {
	private UISprite _background;
	private GameObject _message;

	// Use this for initialization
	void Start () {
		_background = WBTools.FindChildByName(gameObject, "Background").GetComponent<UISprite>();
		_message = WBTools.FindChildByName(gameObject, "Message");

		// Starts hidden, with a transparent background and the message 1000 units to the left.
		_SetProgress(0);
		
		_StartTween();
	}
	
	private void _StartTween() {
		Hashtable hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("time", 0.5f);
		hash.Add("delay", 0.5f);
		hash.Add("easeType", "easeOutCubic");
		// iTween calls these methods by name on this object.
		hash.Add("onUpdate", "_HandleTweenUpdate");
		hash.Add("onComplete", "_HandleTweenComplete");
		
		iTween.ValueTo(gameObject, hash);
	}
	
	private void _HandleTweenUpdate(float progress) {
		_SetProgress(progress);
	}
	
	private void _HandleTweenComplete() {
		_SetProgress(1);
	}
	
	private void _SetProgress(float progress) {
		_background.alpha = progress;
		
		var pos = _message.transform.localPosition;
		
		// For example, progress 0.25 puts the message at x −750, and progress 1 puts it at 0.
		_message.transform.localPosition = new Vector3((1-progress) * -1000, pos.y, pos.z);
	}
}
