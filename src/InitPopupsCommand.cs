/*
 * Builds the popup system. It instantiates the PopupUI prefab, keeps it alive across scene loads,
 * hands its PopupLayer child to PopupManager as the parent layer, registers each popup name with
 * its prefab path and the modal layer, then initializes PopupManager.
 */
using System;
using UnityEngine;

public class InitPopupsCommand : AbstractCommand
{
    public InitPopupsCommand()
		: base(null, null)
	{
		
	}

	/** @Override */
	public override void Execute()
	{	
		GameObject popupUiGameObject = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Popup/PopupUI", typeof(GameObject)));
		// Without this the popup UI would be destroyed on the next scene load while PopupManager
		// still holds its layer.
		UnityEngine.Object.DontDestroyOnLoad(popupUiGameObject);

		// Transform.Find returns null when the prefab has no direct child named PopupLayer, and
		// reading gameObject then throws.
		GameObject popupLayer = popupUiGameObject.transform.Find("PopupLayer").gameObject;
		Singleton<PopupManager>.Instance.layer = popupLayer;
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.FEEDBACK, "Popup/FeedbackPopup", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.FEEDBACK_POSITIVE, "Popup/FeedbackPopupPositive", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.FEEDBACK_NEGATIVE, "Popup/FeedbackPopupNegative", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.TIME_UP, "Popup/TimeUpPopup", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.LEVEL_UP, "Popup/LevelUpPopup", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.PROMPT, "Popup/PromptPopup", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.GAME_OVER, "Popup/GameOverPopup", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.PAUSE, "Popup/PausePopup", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.LOCKED_POPUP_GAME, "Popup/LockedPopupGame", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.LOCKED_POPUP_MENU, "Popup/LockedPopupMenu", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.UNLOCK_POPUP, "Popup/UnlockPopup", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.INVALID_CODE_POPUP, "Popup/InvalidCodePopup", false);
		Singleton<PopupManager>.Instance.RegisterPopup(PopupName.VALID_CODE_POPUP, "Popup/ValidCodePopup", false);

		Singleton<PopupManager>.Instance.RegisterModallayer("Popup/ModalLayer");

		Singleton<PopupManager>.Instance.Init();
	}
}
