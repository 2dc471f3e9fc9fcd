/*
 * Closes itself through PopupManager when its CloseButton, found under PopupContainer, is
 * released. The handler unsubscribes before closing, and the second removal in OnDestroy is
 * harmless because removing an absent delegate does nothing.
 */
using UnityEngine;

public class LevelUpPopup : Popup {
	private UIDelegateButton _closeButtonDelegate;

	public LevelUpPopup() {}

	private void Start() {
		var popupContainer = WBTools.FindChildByName(this.gameObject, "PopupContainer");
		_closeButtonDelegate = WBTools.FindChildByName(popupContainer, "CloseButton").GetComponent<UIDelegateButton>();
		_closeButtonDelegate.Release += _HandleCloseClicked;
	}

	private void OnDestroy() {
		_closeButtonDelegate.Release -= _HandleCloseClicked;
	}

	private void _HandleCloseClicked(object data) {
		_closeButtonDelegate.Release -= _HandleCloseClicked;
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}
}
