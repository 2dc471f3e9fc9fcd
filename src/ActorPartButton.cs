/*
 * Shows an actor part's name on its Label child whenever the part is assigned; pressing it only
 * writes a debug log line.
 */
using UnityEngine;

public class ActorPartButton : MonoBehaviour {
	private ActorPartVO _actorPart;
	public ActorPartVO actorPart {
		get {
			return _actorPart;
		}
		set {
			_actorPart = value;
			_Update();
		}
	}

	public ActorPartButton() {
		
	}

	private void OnPress(bool pressed) {
		Debug.Log("OnPress ActorPartButton");
	}

	private void _Update() {
		WBTools.FindChildByName(gameObject, "Label").GetComponent<UILabel>().text = _actorPart.name;
	}
}
