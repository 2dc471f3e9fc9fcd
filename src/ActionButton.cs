/*
 * Drives one selectable action button: assigning an action sets its label, fits the widget height
 * to it, and asks the current scenario controller whether the action is correct, possible and
 * already chosen. _UpdateSelected turns those three flags into the button's enabled state and
 * decides which of three background children shows. A click inside a scenario marks the button
 * selected and blinks that background through a repeating Invoke. Every click dispatches
 * ACTION_SELECTED with the action, whether or not a scenario is running. The setter relies on
 * Awake having cached the background references first.
 */
using UnityEngine;

public class ActionButton : MonoBehaviour {
	private GameObject _backgroundCorrect;
	private GameObject _backgroundIncorrect;
	private GameObject _backgroundPossible;
	private GameObject _blinkingObject;

	private bool _correct;
	private bool _possible;
	private int blinkCount;

	private ActionVO _action;
	public ActionVO action {
		get { return _action; }
		set {
			_action = value;
			_UpdateLabel();

			// With no scenario running, all three flags stay false, so no background shows and the
			// button stays enabled.
			var scenarioController = Singleton<ScenarioManager>.Instance.currentScenarioController;
			_correct = false;
			_possible = false;
			selected = false;

			if(scenarioController != null) {
				_correct = scenarioController.IsActionCorrect(_action);
			}

			if(scenarioController != null) {
				_possible = scenarioController.IsActionPossible(_action);
			}

			if(scenarioController != null) {
				selected = Singleton<ScenarioManager>.Instance.currentScenarioController.HasActionSelected(_action);
			}

			_UpdateSelected(false);
		}
	}

	private bool _selected;
	public bool selected {
		get { return _selected; }
		set {
			_selected = value;
		}
	}

	public ActionButton() {}

	private void OnDestroy() {
		CancelInvoke();
	}

	private void Awake() {
		_backgroundCorrect = WBTools.FindChildByName(gameObject, "BackgroundCorrect");
		_backgroundPossible = WBTools.FindChildByName(gameObject, "BackgroundPossible");
		_backgroundIncorrect = WBTools.FindChildByName(gameObject, "BackgroundIncorrect");
	}

	private void _UpdateLabel() {
		var label = WBTools.FindChildByName(gameObject, "Label").GetComponent<UILabel>();
		label.text = _action.buttonName;
		var widget = gameObject.GetComponent<UIWidget>();
		// The height follows the wrapped label plus 34 pixels of padding, and the width is kept.
		widget.SetDimensions(widget.width, label.height+34);
	}

	private void _UpdateBackground(GameObject go, int height) {
	}

	private void _UpdateSelected(bool blink) {
		GetComponent<UIButton>().isEnabled = !selected;

		_blinkingObject = null;

		// When selected, exactly one background shows: correct wins, then possible, else
		// incorrect. When not selected, all three are hidden.
		_backgroundCorrect.SetActive(selected && _correct);
		_backgroundPossible.SetActive(selected && !_correct && _possible);
		_backgroundIncorrect.SetActive(selected && !_correct && !_possible);

		if(blink && selected && _correct) {
			_blinkingObject = _backgroundCorrect;
		}
		if(blink && selected && !_correct && _possible) {
			_blinkingObject = _backgroundPossible;
		}
		if(blink && selected && !_correct && !_possible) {
			_blinkingObject = _backgroundIncorrect;
		}

		// This is cleared first so a new click restarts the blink instead of adding a second
		// repeating call.
		CancelInvoke("_Blink");

		if(blink && _blinkingObject != null) {
			// Ten ticks at 0, 0.25, ... 2.25 seconds toggle the background, and the last tick
			// forces it back on.
			blinkCount = 10;
			InvokeRepeating("_Blink", 0, 0.25f);
		}
	}

	private void _Blink() {
		if(_blinkingObject != null) {
			blinkCount--;

			if(_blinkingObject.activeSelf) {
				_blinkingObject.SetActive(false);
			} else {
				_blinkingObject.SetActive(true);
			}

			if(blinkCount == 0) {
				_blinkingObject.SetActive(true);
			}
		}
		if(blinkCount == 0) {
			CancelInvoke("_Blink");
		}
	}

	private void OnClick() {
		// If we are in scenario, then record the selection.
		if(Singleton<ScenarioManager>.Instance.currentScenarioController != null) {
			selected = true;
			_UpdateSelected(true);
		}
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTION_SELECTED, _action, null));
	}
}
