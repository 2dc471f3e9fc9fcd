/*
 * A singleton StateMachine whose changes are re-dispatched through EventManager, where
 * StateManagerFlowController instances listen for StateEvent.CHANGE.
 */
using UnityEngine;

public class StateManager : Singleton<StateManager> {

	private StateMachine _stateMachine;
	private string _state;

    private void Start () {        
        DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// Must be called before state or ChangeState, since both use the machine created here.
    /// </summary>
    public void Init () {
		_stateMachine = new StateMachine ();
        _stateMachine.StateChange += _HandleStateChange;
	}

	public string state {
		get {
			return _stateMachine.state;
		}
		set {
			_stateMachine.state = value;
		}
	}

    public void ChangeState (string state, object data = null) {
        _stateMachine.ChangeState(state, data);
    }

    private void _HandleStateChange (StateEvent evt) {
        EventManager.Instance.DispatchEvent(evt);
    }
}
