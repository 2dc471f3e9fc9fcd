/*
 * Base for per-state logic: a StateFlowController enables and disables it on state changes and
 * ticks it each frame while it is current.
 */
using UnityEngine;

public class StateController : MonoBehaviour {

	protected StateFlowController _stateFlowController;

    private void Start () {
        _Init();
    }

    protected virtual void _Init () {

    }

    public virtual void Disable (string prevStateName) {

    }

    public virtual void Enable (string prevStateName, object data = null) {
        
    }

    public virtual void UpdateController () {

    }

	public StateFlowController stateFlowController {
		get {
			return _stateFlowController;
		}
		set {
			_stateFlowController = value;
		}
	}
}
