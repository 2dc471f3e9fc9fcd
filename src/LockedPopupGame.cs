/*
 * A locked-game popup with play, retry, close, unlock and info buttons, all wired in Awake
 * together with a surgeon figure built from a prefab. SetType, called after Awake, hides buttons
 * to fit a START or RETRY context. Play and retry both close the popup and enter the game state,
 * and close returns to the title. Unlock swaps this popup for the unlock popup, and info opens the
 * configured URL.
 */
using UnityEngine;

public class LockedPopupGame : Popup {
	public const string START = "START";
	public const string RETRY = "RETRY";
	private UIDelegateButton _playButton;
	private UIDelegateButton _retryButton;
	private UIDelegateButton _unlockButton;
	private UIDelegateButton _infoButton;
	private UIDelegateButton _closeButton;

	public LockedPopupGame() {
		
	}

	private void Awake() {
		_playButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "PlayButton"));
		_playButton.Release += _HandlePlayClicked;
		_retryButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "RetryButton"));
		_retryButton.Release += _HandleRetryClicked;
		_closeButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "CloseButton"));
		_closeButton.Release += _HandleCloseClicked;
		_unlockButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "UnlockButton"));
		_unlockButton.Release += _HandleUnlockClicked;
		_infoButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "InfoButton"));
		_infoButton.Release += _HandleInfoClicked;
		_InitializeSurgeon();
	}

	/// <summary>
	/// START leaves play, unlock and info visible; RETRY leaves retry, close, unlock and info. Any
	/// other type leaves all buttons visible.
	/// </summary>
	public void SetType(string type) {
		if(type == START) {
			_retryButton.gameObject.SetActive(false);
			_closeButton.gameObject.SetActive(false);
		}

		if(type == RETRY) {
			_playButton.gameObject.SetActive(false);
		}
	}

	private void OnDestroy() {
		_playButton.Release -= _HandlePlayClicked;
		_retryButton.Release -= _HandleRetryClicked;
		_unlockButton.Release -= _HandleUnlockClicked;
		_infoButton.Release -= _HandleInfoClicked;
		_closeButton.Release -= _HandleCloseClicked;
	}

	/// <summary>
	/// Loads the prefab from the path ResourceManager maps it to, parents a copy under
	/// SurgeonContainer, and initializes each CharacterPartAnimator inside it.
	/// </summary>
	private void _InitializeSurgeon() {
		var surgeonContainer = WBTools.FindChildByName(this.gameObject, "SurgeonContainer");

		var path = Singleton<ResourceManager>.Instance.GetResourceByName(ResourceNames.POPUP_SURGEON);
		var referenceObject = (GameObject)Resources.Load(path, typeof(GameObject));
		var surgeon = NGUITools.AddChild(surgeonContainer, referenceObject);

		var partAnimators = surgeon.GetComponentsInChildren<CharacterPartAnimator>();
		foreach(var partAnimator in partAnimators) {
			partAnimator.Initialize();
		}
	}

	private void _HandleCloseClicked(object obj) {
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
		Singleton<StateManager>.Instance.ChangeState(StateNames.TITLE, null);
	}

	private void _HandleInfoClicked(object obj) {
		Application.OpenURL(Singleton<SettingsManager>.Instance.moreInfoURL);
	}

	private void _HandleUnlockClicked(object obj) {
		Singleton<PopupManager>.Instance.openPopup(PopupName.UNLOCK_POPUP);
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}

	/// <summary>
	/// Retry and play do the same thing; SetType decides which of the two buttons is visible.
	/// </summary>
	private void _HandleRetryClicked(object obj) {
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
		Singleton<StateManager>.Instance.ChangeState(StateNames.GAME, null);
	}

	private void _HandlePlayClicked(object obj) {
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
		Singleton<StateManager>.Instance.ChangeState(StateNames.GAME, null);
	}
}
