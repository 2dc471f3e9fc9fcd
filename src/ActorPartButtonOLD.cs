/*
 * Labels a button with an actor part's name and shows or hides a group of action button objects
 * handed to it. Init must run before ShowActionButtons or HideActionButtons, because both walk the
 * list it stores.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorPartButtonOLD : MonoBehaviour {
	private ActorPartVO _actorPart;
	private List<GameObject> _actionButtons;

	public ActorPartButtonOLD() {
		
	}

	public void Init(ActorPartVO actorPart, List<GameObject> actionButtons) {
		_actorPart = actorPart;
		_actionButtons = actionButtons;
		WBTools.FindChildByName(gameObject, "ActorPartText").GetComponent<UILabel>().text = _actorPart.name;
	}

	public void ShowActionButtons() {
		foreach(var button in _actionButtons) {
			button.SetActive(true);
		}
	}

	public void HideActionButtons() {
		foreach(var button in _actionButtons) {
			button.SetActive(false);
		}
	}

	public ActorPartVO actorPart {
		get {return _actorPart;}
	}
}
