/*
 * The menu version of the locked popup, with unlock, info and close buttons wired in Start plus
 * the same surgeon figure. Close returns to the title state, and unlock replaces this popup with
 * the unlock popup. Info opens the configured URL while the popup stays up.
 */
using UnityEngine;

public class LockedPopupMenu : Popup {
	private UIDelegateButton _unlockButton;
	private UIDelegateButton _infoButton;
	private UIDelegateButton _closeButton;
	
	public LockedPopupMenu() {
		
	}

	private void Start() {
		_unlockButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "UnlockButton"));
		_unlockButton.Release += _HandleUnlockClicked;
		_infoButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "InfoButton"));
		_infoButton.Release += _HandleInfoClicked;
		_closeButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "CloseButton"));
		_closeButton.Release += _HandleCloseClicked;

		_InitializeSurgeon();
	}

	private void OnDestroy() {
		_unlockButton.Release -= _HandleUnlockClicked;
		_infoButton.Release -= _HandleInfoClicked;
		_closeButton.Release -= _HandleCloseClicked;
	}

	/// <summary>
	/// Loads the surgeon prefab through ResourceManager's path, adds a copy under SurgeonContainer,
	/// and initializes every CharacterPartAnimator in that copy.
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

	/// <summary>
	/// Opens the unlock popup first, then closes this one.
	/// </summary>
	private void _HandleUnlockClicked(object obj) {
		Singleton<PopupManager>.Instance.openPopup(PopupName.UNLOCK_POPUP);
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}
}
