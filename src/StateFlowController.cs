/*
 * Maps state names to StateController components and keeps one of them current, enabling and
 * disabling controllers as state-change events arrive and calling UpdateController on the current
 * one every frame. Subclasses connect _HandleStateChange to an event source in _Init, which Awake
 * calls. One controller may serve several states, and on destroy every registered controller is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateFlowController : MonoBehaviour {

	protected StateController _stateController {
		get {
			return _currentStateController;
		}
	}
	private Hashtable _stateControllers = new Hashtable();
	private StateController _currentStateController;

    private void Awake () {
		_Init();
	}

    protected virtual void _Init () {

	}

    private void OnDestroy () {
        _Cleanup();
    }

    protected virtual void _Cleanup () {
        if (_currentStateController != null) {
            _currentStateController.Disable(null);
            _currentStateController = null;
        }
        // A controller shared by several states appears more than once in Values, so Destroy may
        // be called on it repeatedly.
        foreach (StateController stateController in _stateControllers.Values) {
            Destroy(stateController);
        }
        _stateControllers = null;
    }

    private void Update () {
        if (_currentStateController != null) {
            _currentStateController.UpdateController();
        }
    }

    /// <summary>
    /// Replacing a state's controller with a different one removes the old mapping first, and the
    /// old controller is destroyed only if no other state still uses it.
    /// </summary>
    public virtual void AddStateController (string state, StateController stateController) {
        if (_stateControllers.ContainsKey(state) && _stateControllers[state] != stateController) {
            RemoveStateController(state);
        }
        _stateControllers[state] = stateController;
        stateController.stateFlowController = this;
    }

    public virtual void RemoveStateController (string state) {
        StateController stateController = (StateController)_stateControllers[state];
        _stateControllers.Remove(state);
        Debug.Log(string.Concat("RemoveStateController: ", stateController));
        // A controller that still serves another state is kept.
        if (!_stateControllers.ContainsValue(stateController)) {
            Destroy(stateController);
        }
    }

    public void AddStateController (string[] states, StateController stateController) {
        foreach (string state in states) {
            AddStateController(state, stateController);
        }
    }

    protected void _HandleStateChange (BaseEvent evt) {
        StateEvent stateEvt = (StateEvent)evt;
        StateController prevStateController = _currentStateController;
        // An unregistered state yields null, which disables the previous controller and enables
        // none. When both states map to the same controller, neither Disable nor Enable is called.
        _currentStateController = (_stateControllers[stateEvt.stateName] as StateController);
        if (prevStateController != null && prevStateController != _currentStateController) {
            prevStateController.Disable(stateEvt.prevStateName);
        }
        if (_currentStateController != null && _currentStateController != prevStateController) {
            _currentStateController.Enable(stateEvt.prevStateName, evt.data);
        }
    }
}
