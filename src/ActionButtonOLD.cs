/*
 * A UI button that shows an action's name and, when clicked, dispatches an ACTION_SELECTED event
 * carrying that action. The first click subscribes it to the action result events and
 * END_SCENARIO. Ending the scenario or destroying the object removes those subscriptions. Init
 * must run before a click so the event has an action to carry.
 */
using UnityEngine;

public class ActionButtonOLD : MonoBehaviour {
	ActionVO _action;
	bool _hasListeners;

	void Start(){
		// Hides the button when it starts, so it stays hidden until something else activates it.
		this.gameObject.SetActive(false); 
	}

	void OnDestroy(){
		_RemoveEventListeners();
	}
	
	public void Init(ActionVO action){
		_action = action;
		WBTools.FindChildByName(this.gameObject, "ActionText").GetComponent<UILabel>().text = _action.name;
	}
	
	void _AddEventListeners(){
		// The flag stops repeated clicks from registering the same handlers more than once.
		if(!_hasListeners){
			_hasListeners = true;
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_CORRECT, _HandleActionCorrect);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_INCORRECT, _HandleActionIncorrect);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_POSSIBLE, _HandleActionPlausible);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_POSSIBLE_OUT_OF_ORDER, _HandleActionPlausible);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_SCENARIO, _HandleReset);
		}
	}
	
	void _RemoveEventListeners(){
		// Checking exists first skips removal when no manager is present, as can happen during
		// OnDestroy.
		if(_hasListeners && Singleton<EventManager>.exists){	
			_hasListeners = false;
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_CORRECT, _HandleActionCorrect);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_INCORRECT, _HandleActionIncorrect);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_POSSIBLE, _HandleActionPlausible);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_POSSIBLE_OUT_OF_ORDER, _HandleActionPlausible);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_SCENARIO, _HandleReset);
		}
	}
	
	void OnClick(){
		// Listeners are registered before dispatching, so any reply raised in response already
		// finds them in place.
		_AddEventListeners();
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTION_SELECTED, _action, null));
	}
	
	void _HandleActionCorrect(BaseEvent evt){
	}
	
	void _HandleActionIncorrect(BaseEvent evt){
		
	}
	
	void _HandleActionPlausible(BaseEvent evt){
	}
	
	
	void _HandleReset(BaseEvent evt){
		// Clears the flag, so the next click registers the listeners again.
		_RemoveEventListeners();
	}
}
