/*
 * Opened after a successful unlock; releasing its CloseButton, which gets a UIDelegateButton if
 * missing, closes it through PopupManager.
 */
using UnityEngine;

public class ValidCodePopup : Popup {
	private UIDelegateButton _closeButton;
	
	public ValidCodePopup() {
		
	}

	private void Start() {
		_closeButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "CloseButton"));
		_closeButton.Release += _HandleCloseClicked;
	}

	private void _HandleCloseClicked(object obj) {
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}
}
