using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A persistent event bus that keys handler lists by event name.
/// </summary>
public class EventManager : Singleton<EventManager>
{
	private Hashtable _listeners = new Hashtable();

	// Use this for initialization
	private void Start ()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	/**
	 * Adds an event listener
	 * Returns true if successful
	 * Returns false if the eventName is null OR the listener was already added.
	 */
	public bool AddEventListener (string eventName, DelegateEventHandler handler)
	{
		if (eventName == null) {
			Debug.Log ("Event Manager: AddEventListener failed due to no event name specified.");
			return false;
		}

		if (!_listeners.ContainsKey (eventName)) {
			_listeners.Add (eventName, new ArrayList ());
		}

		ArrayList handlerList = _listeners [eventName] as ArrayList;
		// Delegates compare equal by target and method, so a new delegate wrapping the same method
		// counts as a duplicate.
		if (handlerList.Contains (handler)) {
			Debug.Log ("EventManager: Listener is already in list for event: " + eventName);
			return false;
		}

		handlerList.Add (handler);
		return true;
	}

	/**
	 * Removes an event listener.  
	 * Returns true if successful
	 * Return false if the eventName isn't there or the handler wasn't part of the list
	 */
	public bool RemoveEventListener (string eventName, DelegateEventHandler handler)
	{
		// A null eventName throws from Hashtable.ContainsKey here, unlike in AddEventListener.
		if (!_listeners.ContainsKey (eventName)) {
			return false;
		}

		ArrayList handlerList = _listeners [eventName] as ArrayList;
		if (!handlerList.Contains (handler)) {
			return false;
		}

		handlerList.Remove (handler);
		return true;
	}

	/**
	 * Dispatches an event.
	 * Will iterate through the event handlers and call the method.
	 * Additionally if an event handler calls consume on the event, it will stop the 
	 * execution of the rest of the handlers
	 */
	public bool DispatchEvent (BaseEvent evt)
	{
		string eventName = evt.type;
		
		// Returns false only when no handler list was ever created for the name; an empty list
		// still returns true.
		if (!_listeners.ContainsKey(eventName)) {
			return false;
		}

		if (_listeners.ContainsKey(eventName)) {
			// Iterates over a copy, so handlers may add or remove listeners during dispatch.
			ArrayList eventHandlers = (_listeners [eventName] as ArrayList).Clone() as ArrayList;
			foreach (DelegateEventHandler eventHandler in eventHandlers) {
				eventHandler (evt);
				// Handlers added after a consuming handler are never called for this event.
				if (evt.consumed) {
					return true;
				}
			}
		}
		return true;
	}

	/**
	 * Determines if the eventName/handler are in the listeners list
	 */
	public bool HasEventListener (string eventName, DelegateEventHandler handler)
	{
		if (eventName == null) {	
			return false;
		}

		if (!_listeners.ContainsKey(eventName)) {
			return false;
		}
		if (_listeners.ContainsKey (eventName)) {

			ArrayList handlerList = _listeners [eventName] as ArrayList;
			if (handlerList.Contains (handler)) {
				return true;
			}
		}

		return false;
	}

	public void OnApplicationQuit ()
	{
		// Drops every listener before the singleton instance is released.
		_listeners.Clear ();
		RemoveInstance ();
	}
}
