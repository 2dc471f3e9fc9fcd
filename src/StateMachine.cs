/// <summary>
/// Holds a current state name with its data and raises StateChange with a CHANGE StateEvent on
/// every change, including a change to the same state. ChangeState stores the new state and data
/// before raising the event, so handlers already see them; setting state passes null data.
/// </summary>
public class StateMachine {

	public delegate void StateMachineHandler (StateEvent evt);
	public event StateMachineHandler StateChange;
    private string _state;
    public string state {
        get {
            return _state;
        }
        set {
            ChangeState(value, null);
        }
    }
    private object _stateData;
    public object stateData {
        get {
            return _stateData;
        }
    }

    public void ChangeState (string state, object data = null) {
		string prevState = _state;
		_state = state;
        _stateData = data;
        OnStateChange(state, prevState, data);
    }

    private void OnStateChange (string stateName, string prevStateName, object data = null) {
		if (StateChange != null) {
			StateEvent evt = new StateEvent(StateEvent.CHANGE, stateName, prevStateName, data);
			StateChange (evt);
		}
    }
}
