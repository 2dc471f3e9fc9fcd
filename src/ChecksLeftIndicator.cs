/*
 * Shows how many errors remain before ScenarioController.MAX_ERRORS in a child named ValueLabel,
 * refreshing on each NR_OF_ERRORS event, and hides the whole object while a tutorial runs.
 */
using UnityEngine;

public class ChecksLeftIndicator : MonoBehaviour {
	private UILabel _valueLabel;

	// Use this for initialization
	void Start () {
		_valueLabel = WBTools.FindChildByName(gameObject, "ValueLabel").GetComponent<UILabel>();
		
		Singleton<EventManager>.Instance.AddEventListener(VarName.NR_OF_ERRORS,_HandleNrOfErrorsChanged);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TUTORIAL_STARTED,_HandleTutorialStarted);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TUTORIAL_COMPLETE,_HandleTutorialCompleted);
		// Fills the label once at start; no tutorial state is applied here, so the object starts
		// visible.
		_HandleNrOfErrorsChanged(null);
	}
	
	private void OnDestroy()
	{
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.NR_OF_ERRORS,_HandleNrOfErrorsChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TUTORIAL_STARTED,_HandleTutorialStarted);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TUTORIAL_COMPLETE,_HandleTutorialCompleted);
		}
	}
	
	private void _HandleNrOfErrorsChanged(BaseEvent evt) {
		var val = Singleton<VarManager>.Instance.GetVar<int>(VarName.NR_OF_ERRORS);
		
		// If MAX_ERRORS were 3 and the var were 1, the label would read 2.
		_valueLabel.text = (ScenarioController.MAX_ERRORS - val).ToString();
	}
	
	private void _HandleTutorialStarted(BaseEvent evt) {
		gameObject.SetActive(false);
	}
	
	private void _HandleTutorialCompleted(BaseEvent evt) {
		gameObject.SetActive(true);
	}
}
