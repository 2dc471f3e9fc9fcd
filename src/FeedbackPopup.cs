/*
 * Popup that shows a title and a message, stretches its background to fit the message, and moves
 * the close button below it. Start only wires up the close button. SetFeedbackText looks up the
 * labels and spawns the surgeon character on its first call, so it works whether or not Start has
 * run. Pressing close unhooks the handler and asks the popup manager to close this object.
 */
using System;
using UnityEngine;

public class FeedbackPopup : Popup {
	UILabel _feedbackTitle;
	UILabel _feedbackText;
	UIWidget _background;
	GameObject _closeButton;
	UIDelegateButton _closeButtonDelegate;
	
	bool _initialized = false;
	
	public FeedbackPopup() {
	}
	
	// Use this for initialization
	void Start () {
		_closeButtonDelegate = NGUITools.AddMissingComponent<UIDelegateButton>(WBTools.FindChildByName(gameObject, "CloseButton"));
		_closeButtonDelegate.Release += _HandleCloseClicked;
	}
	
	void OnDestroy() { 
		// The delegate is null if Start never ran.
		if (_closeButtonDelegate != null)
			_closeButtonDelegate.Release -= _HandleCloseClicked;
	}
	
	/// <summary>
	/// Caches the child widgets by name and spawns the character; it runs once, guarded by
	/// _initialized.
	/// </summary>
	private void _Initialize() {
		_feedbackTitle = WBTools.FindChildByName(gameObject, "Title").GetComponent<UILabel>();
		_feedbackText = WBTools.FindChildByName(gameObject, "Message").GetComponent<UILabel>();
		_background = WBTools.FindChildByName(gameObject, "Background").GetComponent<UIWidget>();
		_closeButton = WBTools.FindChildByName(gameObject, "CloseButton");
		
		_InitializeSurgeon();
		
		_initialized = true;
	}
	
	private void _InitializeSurgeon() {
		GameObject surgeonContainer = WBTools.FindChildByName(gameObject, "SurgeonContainer");
		string surgeonResource = Singleton<ResourceManager>.Instance.GetResourceByName(ResourceNames.POPUP_SURGEON);
		GameObject surgeon = NGUITools.AddChild(surgeonContainer, (GameObject)Resources.Load(surgeonResource, typeof(GameObject)));
		
		CharacterPartAnimator[] animators = surgeon.GetComponentsInChildren<CharacterPartAnimator>();
		foreach(CharacterPartAnimator animator in animators) {
			animator.Initialize();
		}
	}
	
	public void SetFeedbackText(string title, string text) {
		if(!_initialized) {
			_Initialize();
		}
		
		_feedbackTitle.text = title;
		_feedbackText.text = text;
		// Background height is the message height plus 120, and the close button then sits 50
		// below its bottom edge. Example: a message 80 high with the background at y 0 gives
		// height 200 and button y -250.
		_background.SetDimensions(_background.width, _feedbackText.height + 120);
		
		Vector3 closeButtonPos = _closeButton.transform.localPosition;
		closeButtonPos.y = _background.gameObject.transform.localPosition.y - _background.height - 50;
		_closeButton.transform.localPosition = closeButtonPos;
	}
	
	private void _HandleCloseClicked(System.Object data) {
		_closeButtonDelegate.Release -= _HandleCloseClicked;
		Singleton<PopupManager>.Instance.closePopup(gameObject, false);
	}
}
