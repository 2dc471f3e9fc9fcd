/*
 * Event carrying the new and previous state names for a state change; StateMachine raises it with
 * type CHANGE.
 */
using UnityEngine;

public class StateEvent : BaseEvent {

	public static string CHANGE = "CHANGE";

	private string _stateName;
	public string stateName {
		get {
			return _stateName;
		}
	}
	private string _prevStateName;
	public string prevStateName {
		get {
			return _prevStateName;
		}
	}

    public StateEvent (string eventTypeIn, string stateNameIn, string prevStateNameIn, object dataIn = null) : base(eventTypeIn, dataIn) {
		_stateName = stateNameIn;
		_prevStateName = prevStateNameIn;
	}
}
