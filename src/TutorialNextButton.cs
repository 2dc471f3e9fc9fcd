/*
 * Continue button for the tutorial. It is hidden on Start and shown by a SHOW_CONTINUE_BUTTON
 * event; on release it hides itself and dispatches CONTINUE_TUTORIAL.
 */
using UnityEngine;

public class TutorialNextButton: MonoBehaviour
{
	public TutorialNextButton(){
		
	}
	
	void Start(){
		Singleton<EventManager>.Instance.AddEventListener("SHOW_CONTINUE_BUTTON", _HandleShowContinueButton);
		// The listener stays registered while the object is inactive, which is how the event can
		// show the button again.
		gameObject.SetActive(false);
	}
	
	void OnDestroy(){
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener("SHOW_CONTINUE_BUTTON", _HandleShowContinueButton);
		}
	}
	
	void OnPress(bool pressed){
		if(!pressed){
			gameObject.SetActive(false);
			Singleton<EventManager>.Instance.DispatchEvent(new TutorialEvent("CONTINUE_TUTORIAL"));
		}
	}
	
	private void _HandleShowContinueButton(BaseEvent e = null){
		gameObject.SetActive(true);
	}
}
