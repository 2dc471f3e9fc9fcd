/*
 * Unlocks the app by logging in: submit reads the username and password fields, runs LoginCommand,
 * and on success links this device to the returned user's id. When linking succeeds, the LOCKED
 * variable is cleared and this popup is replaced by the valid-code popup. A failure in either
 * command calls _handleLoginError.
 */
using UnityEngine;

public class UnlockPopup : Popup {
	private UIDelegateButton _submitButton;
	private UIDelegateButton _closeButton;
	private UIButton _submitUIButton;
	private UIButton _closeUIButton;

	private UILabel _messageField;

	public UnlockPopup() {
		
	}

	private void Start() {
		_messageField = WBTools.FindChildByName(this.gameObject, "ErrorMessage").GetComponent<UILabel>();
		_messageField.text = string.Empty;
		_submitUIButton = WBTools.FindChildByName(this.gameObject, "SubmitButton").GetComponent<UIButton>();
		_submitButton = NGUITools.AddMissingComponent<UIDelegateButton>(_submitUIButton.gameObject);
		_submitButton.Release += _HandleSubmitClicked;
		_closeUIButton = WBTools.FindChildByName(this.gameObject, "CloseButton").GetComponent<UIButton>();
		_closeButton = NGUITools.AddMissingComponent<UIDelegateButton>(_closeUIButton.gameObject);
		_closeButton.Release += _HandleCloseClicked;
	}

	private void _HandleCloseClicked(object obj) {
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}

	private void _HandleSubmitClicked(object obj) {
		// Both buttons stay disabled while the request runs, so the user cannot submit twice or
		// close mid-request. Only the error handler re-enables them.
		_submitUIButton.isEnabled = false;
		_closeUIButton.isEnabled = false;
		_messageField.color = Color.white;
		_messageField.text = Singleton<LanguageManager>.Instance.GetById("LOGING_IN");

		var username = WBTools.FindChildByName(gameObject, "UsernameField").GetComponent<UIInput>().value;
		var password = WBTools.FindChildByName(gameObject, "PasswordField").GetComponent<UIInput>().value;

		new LoginCommand(username, password, _handleLoggedIn, _handleLoginError).Execute();
	}

	private void _handleLoggedIn(object result) {
		// The login result is cast to UserVO, and its id is passed to the link command as a
		// string.
		UserVO user = (UserVO)result;
		new LinkCurrentDeviceToUserCommand(user.id.ToString(), _handleLinked, _handleLoginError).Execute();
	}

	private void _handleLinked(object result) {
		Singleton<VarManager>.Instance.SetVar<bool>(VarName.LOCKED, false);
		Singleton<PopupManager>.Instance.openPopup(PopupName.VALID_CODE_POPUP);
		Singleton<PopupManager>.Instance.closePopup(this.gameObject, false);
	}

	private void _handleLoginError(object result) {
		_submitUIButton.isEnabled = true;
		_closeUIButton.isEnabled = true;
		// Restores both buttons and shows the localized LOGIN_ERROR text in the error colour,
		// leaving the popup open for another try.
		_messageField.color = new Color(254f/256f, 25f/256f, 85f/256f);
		_messageField.text = Singleton<LanguageManager>.Instance.GetById("LOGIN_ERROR");
	}
}
