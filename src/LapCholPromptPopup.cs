/*
 * A yes/no prompt whose title, message and button labels are set by Init. Init also adds a
 * UIDelegateButton to each button if one is missing and subscribes to its Release. Either answer
 * reports the popup and true or false to confirm, then closes the popup. OnDestroy checks for null
 * because Init may never have been called.
 */
using System;
using UnityEngine;

public class LapCholPromptPopup : Popup {
	public Action<LapCholPromptPopup, bool> confirm;
	private UIDelegateButton _yesButton;
	private UIDelegateButton _noButton;

	public LapCholPromptPopup() {
		
	}

	public void Init(string title, string message, string yesLabel, string noLabel) {
		WBTools.FindChildByName(this.gameObject, "Title").GetComponent<UILabel>().text = title;
		WBTools.FindChildByName(this.gameObject, "Message").GetComponent<UILabel>().text = message;
		WBTools.FindChildByName(this.gameObject, "YesButton/Label").GetComponent<UILabel>().text = yesLabel;
		WBTools.FindChildByName(this.gameObject, "NoButton/Label").GetComponent<UILabel>().text = noLabel;
		_yesButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "YesButton"));
		_noButton = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(this.gameObject, "NoButton"));
		_yesButton.Release += _HandleYesClicked;
		_noButton.Release += _HandleNoClicked;
	}

	private void OnDestroy() {
		if(_yesButton != null) {
			_yesButton.Release -= _HandleYesClicked;
		}
		if(_noButton != null) {
			_noButton.Release -= _HandleNoClicked;
		}
	}

	private void _HandleYesClicked(object obj) {
		// confirm is optional; the popup closes whether or not anyone listens.
		if(confirm != null) {
			confirm(this, true);
		}
		Singleton<PopupManager>.Instance.closePopup(gameObject, false);
	}

	private void _HandleNoClicked(object obj) {
		if(confirm != null) {
			confirm(this, false);
		}
		Singleton<PopupManager>.Instance.closePopup(gameObject, false);
	}
}
