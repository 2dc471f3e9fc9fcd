/*
 * Hides this object at start, shows it on SHOW_GAME_TUTORIAL_OVERLAY and hides it again on
 * HIDE_GAME_TUTORIAL_OVERLAY.
 */
using UnityEngine;

public class GameTutorialOverlay : MonoBehaviour {
	private void Start() {
		// The listeners are added after deactivation and stay registered while the object is
		// inactive, so these events can still bring it back.
		gameObject.SetActive(false);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.SHOW_GAME_TUTORIAL_OVERLAY, _show);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.HIDE_GAME_TUTORIAL_OVERLAY, _hide);
	}
	
	private void OnDestroy() {
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.SHOW_GAME_TUTORIAL_OVERLAY, _show);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.HIDE_GAME_TUTORIAL_OVERLAY, _hide);
		}
	}
	
	private void _show(BaseEvent e) {
		gameObject.SetActive(true);

	}
	
	private void _hide(BaseEvent e) {
		gameObject.SetActive(false);
	}
}
