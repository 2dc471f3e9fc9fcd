/*
 * A time-up notice derived from MonoBehaviour rather than Popup. Releasing CloseButton, found
 * under PopupContainer, moves to the score state and then closes the popup. OnDestroy unsubscribes
 * only if Start found the button.
 */
using UnityEngine;

public class TimeUpPopup : MonoBehaviour {
	private UIDelegateButton _closeButtonDelegate;

	public TimeUpPopup() {}

	private void Start() {
		var popupContainer = WBTools.FindChildByName(this.gameObject, "PopupContainer");
		_closeButtonDelegate = WBTools.FindChildByName(popupContainer, "CloseButton").GetComponent<UIDelegateButton>();
		_closeButtonDelegate.Release += _HandleCloseClicked;
	}

	private void OnDestroy() {
		if(_closeButtonDelegate != null) {
			_closeButtonDelegate.Release -= _HandleCloseClicked;
		}
	}

	private void _HandleCloseClicked(object data) {
		Singleton<StateManager>.Instance.ChangeState(StateNames.SCORE, null);
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}
}
