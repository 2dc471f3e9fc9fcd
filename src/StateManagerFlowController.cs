/*
 * Follows global state changes by listening on EventManager for StateEvent.CHANGE, and removes the
 * listener on cleanup if EventManager still exists.
 */
using UnityEngine;

public class StateManagerFlowController : StateFlowController {

	protected override void _Init () {
		Singleton<EventManager>.Instance.AddEventListener (StateEvent.CHANGE, _HandleStateChange);
	}

	protected override void _Cleanup () {
		base._Cleanup ();
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
		}
	}
}
