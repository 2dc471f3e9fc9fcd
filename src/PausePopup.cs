/*
 * A pause menu with resume, restart and quit buttons that clears the PAUSE variable when
 * destroyed, however it was closed. Each handler removes all three listeners first, so a second
 * button cannot act while the popup is closing.
 */
using UnityEngine;

public class PausePopup : Popup {
	private UIDelegateButton _resumeButton;
	private UIDelegateButton _restartButton;
	private UIDelegateButton _quitButton;

	public PausePopup() {
		
	}

	private void Start() {
		_resumeButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "ResumeButton"));
		_resumeButton.Release += HandleResumeRelease;
		_quitButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "QuitButton"));
		_quitButton.Release += _HandleQuitRelease;
		_restartButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "RestartButton"));
		_restartButton.Release += _HandleRestartRelease;
	}

	private void OnDestroy() {
		_RemoveListeners();
		Singleton<VarManager>.Instance.SetVar<bool>(VarName.PAUSE, false);
	}

	private void _RemoveListeners() {
		if(_resumeButton != null) {
			_resumeButton.Release -= HandleResumeRelease;
		}

		if(_quitButton != null) {
			_quitButton.Release -= _HandleQuitRelease;
		}

		if(_restartButton !=null ) {
			_restartButton.Release -= _HandleRestartRelease;
		}
	}

	private void _HandleQuitRelease(object obj) {
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.QUIT_GAME, null, null));
		_RemoveListeners();
		CameraFade.FadeAll(Color.black, 0.5f);
		// Quit fades everything to black over 0.5 seconds. It changes to the title state only
		// after that delay, then closes the popup with true.
		Invoke("_DoQuit", 0.5f);
	}

	private void _DoQuit() {
		Singleton<StateManager>.Instance.ChangeState(StateNames.TITLE, null);
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, true);
	}

	/// <summary>
	/// Restart changes to the RESTART state before closing; resume only closes.
	/// </summary>
	private void _HandleRestartRelease(object obj) {
		_RemoveListeners();
		Singleton<StateManager>.Instance.ChangeState(StateNames.RESTART, null);
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}

	private void HandleResumeRelease(object obj) {
		_RemoveListeners();
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}
}
