/*
 * Drives a StateFlowController from its own StateMachine, subscribing in _Init and unsubscribing
 * on cleanup; callers change state through stateMachine.
 */
using UnityEngine;

public class StateMachineFlowController : StateFlowController {

    private StateMachine _stateMachine;

    protected override void _Init () {
		_stateMachine = new StateMachine ();
        _stateMachine.StateChange += _HandleStateChange;
	}

    protected override void _Cleanup () {
        base._Cleanup();
        if (_stateMachine != null) {
            _stateMachine.StateChange -= _HandleStateChange;
        }
    }

    public StateMachine stateMachine {
		get {
			return _stateMachine;
		}
	}
}
