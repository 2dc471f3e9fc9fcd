/*
 * On release, sets the PAUSE var and opens the pause popup, unless the game is over or a popup is
 * already open.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	void OnPress(bool pressed) {
		bool gameOver = Singleton<VarManager>.Instance.GetVar<bool>(VarName.GAME_OVER);
		if (!pressed && !gameOver && Singleton<PopupManager>.Instance.openPopupCount == 0) {
			Singleton<VarManager>.Instance.SetVar<bool>(VarName.PAUSE, true);
			Singleton<PopupManager>.Instance.openPopup(PopupName.PAUSE);
		}
	}
}
