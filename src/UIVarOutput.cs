/*
 * Base for components that mirror a var. init listens for the event named after varPicker.selected
 * and calls setValue with the current value, then again on each event unless _ignoreEvents is set.
 * Subclasses override setValue, and init or cleanup for extra setup.
 */
using System;
using UnityEngine;

public class UIVarOutput: MonoBehaviour
{
	public VarPicker varPicker = new VarPicker();
	protected bool _ignoreEvents;
	
	public UIVarOutput ()
	{
	}
	
	protected virtual void Start() {
		init();
	}
	
	void OnDestroy() {
		Debug.Log("ON DESTROY");
		cleanup();
	}
	
	protected virtual void init() {
		Singleton<EventManager>.Instance.AddEventListener(varPicker.selected, _HandleVarChanged);
		setValue(val);
	}
	
	protected virtual void cleanup() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(varPicker.selected, _HandleVarChanged);
		}
	}
	
	private void _HandleVarChanged(BaseEvent evt) {
		if(_ignoreEvents) return;
		setValue(val);
	}
	
	protected virtual void setValue(float val) {
	}
	
	protected float val {
		get {
			// The event payload is ignored: the var is re-read and converted with
			// Convert.ToSingle, which returns 0 for null.
			return Convert.ToSingle(Singleton<VarManager>.Instance.GetVarGeneric(varPicker.selected));
		}
	}
}
