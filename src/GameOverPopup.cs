/*
 * Game-over popup. Start hooks up the quit and retry buttons, initializes every character part
 * animator under the popup, and dispatches the angry and talk-start surgeon events in that order.
 * Quit switches to the title state and retry to the restart state, each before closing this popup.
 */
using System;
using UnityEngine;

public class GameOverPopup : Popup {
	UIDelegateButton _quitButton;
	UIDelegateButton _restartButton;
	
	public GameOverPopup() {
	}
	
	// Use this for initialization
	void Start () {
		_quitButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(gameObject, "QuitButton"));
		_quitButton.Release += _HandleQuitClicked;
		_restartButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(gameObject, "RetryButton"));
		_restartButton.Release += _HandleRestartRelease;
		
		// Animators are found under this popup itself rather than on a spawned character.
		CharacterPartAnimator[] animators = gameObject.GetComponentsInChildren<CharacterPartAnimator>();
		foreach(CharacterPartAnimator animator in animators) {
			animator.Initialize();
		}
		
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SURGEON_TALK_ANGRY, null, null));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SURGEON_TALK_START, null, null));
	}
	
	/// <summary>
	/// The buttons are null if Start never ran, so each unsubscribe is guarded.
	/// </summary>
	void OnDestroy() { 
		if(_quitButton != null) {
			_quitButton.Release -= _HandleQuitClicked;
		}
		
		if(_restartButton != null) {
			_restartButton.Release -= _HandleRestartRelease;
		}
	}
	
	private void _HandleQuitClicked(System.Object obj) {
		Singleton<StateManager>.Instance.ChangeState(StateNames.TITLE, null);
		Singleton<PopupManager>.Instance.closePopup(gameObject, false);
	}
	
	private void _HandleRestartRelease(System.Object obj) {
		Singleton<StateManager>.Instance.ChangeState(StateNames.RESTART, null);
		Singleton<PopupManager>.Instance.closePopup(gameObject, false);
	}
}
