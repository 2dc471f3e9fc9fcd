/*
 * Hides this object when a tutorial starts and shows it again when the tutorial completes; nothing
 * is set at start, so it keeps its scene state until the first event.
 */
using UnityEngine;

public class HideActorButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TUTORIAL_STARTED,_HandleTutorialStarted);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TUTORIAL_COMPLETE,_HandleTutorialCompleted);
	}
	
	private void OnDestroy()
	{
		// Skips removal if the EventManager singleton no longer exists.
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TUTORIAL_STARTED,_HandleTutorialStarted);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TUTORIAL_COMPLETE,_HandleTutorialCompleted);
		}
	}
	
	private void _HandleTutorialStarted(BaseEvent evt) {
		gameObject.SetActive(false);
	}
	
	private void _HandleTutorialCompleted(BaseEvent evt) {
		gameObject.SetActive(true);
	}
}
