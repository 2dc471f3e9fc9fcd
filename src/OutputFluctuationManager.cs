/*
 * Drives random drift of game outputs while a game is in play. Init subscribes to the
 * EventManager: START_GAME switches updating on and restarts the countdown, while END_GAME,
 * GAME_OVER, QUIT_GAME and any state change switch it off. Update counts frame time down and, at
 * zero, writes a new value for each of the model's fluctuatingOutputs through the VarManager.
 * OnDestroy removes the same listeners.
 */
using UnityEngine;

/// <summary>
/// During a game, lets the outputs marked allowFluctuation drift by a small random step every
/// second within their minValue..maxValue.
/// </summary>
public class OutputFluctuationManager : Singleton<OutputFluctuationManager>
{
	//=============================================================================
	// Const
	//=============================================================================

	const float _STEP_INTERVAL = 1f;
	/// <summary>
	/// A step adds a random value between -1 and 1, so a var at 72 moves to somewhere in 71..73
	/// before clamping.
	/// </summary>
	const float _MAX_STEP = 1f;

	//=============================================================================
	// Vars
	//=============================================================================

	bool _inited;
	bool _active;
	float _timeUntilNextStep;

	//=============================================================================
	// Public Functions
	//=============================================================================

	public OutputFluctuationManager()
	{
	}

	/// <summary>
	/// Runs before the model and vars exist, so it only subscribes.
	/// </summary>
	public void Init()
	{
		// A second call would add every listener again.
		if(_inited)
			return;

		_inited = true;

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME,	_HandleGameStart);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME,	_HandleGameEnd);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.GAME_OVER,	_HandleGameEnd);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.QUIT_GAME,	_HandleGameEnd);
		// Any top-level state change leaves the game; START_GAME comes after the change into it.
		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE,	_HandleGameEnd);
	}

	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME,	_HandleGameStart);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME,	_HandleGameEnd);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.GAME_OVER,	_HandleGameEnd);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.QUIT_GAME,	_HandleGameEnd);
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE,		_HandleGameEnd);
		}
	}

	void Update()
	{
		if(!_active)
			return;

		_timeUntilNextStep -= Time.deltaTime;
		// A long frame still gives one step, and the timer restarts at the full interval rather
		// than carrying the overshoot.
		if(_timeUntilNextStep > 0)
			return;

		_timeUntilNextStep = _STEP_INTERVAL;

		foreach(OutputVO output in Singleton<GameManager>.Instance.model.fluctuatingOutputs)
		{
			float value = Singleton<VarManager>.Instance.GetVar<float>(output.type) + Random.Range(-_MAX_STEP, _MAX_STEP);
			// Clamped to the output's range: with min 60 and max 100, 99.6 + 0.8 = 100.4 is stored
			// as 100.
			Singleton<VarManager>.Instance.SetVar<float>(output.type, Mathf.Max(output.minValue, Mathf.Min(output.maxValue, value)));
		}
	}

	//=============================================================================
	// Event Handlers
	//=============================================================================

	void _HandleGameStart(BaseEvent evt)
	{
		_active = true;
		// The first step comes one interval after the start, not on the first frame.
		_timeUntilNextStep = _STEP_INTERVAL;
	}

	void _HandleGameEnd(BaseEvent evt)
	{
		_active = false;
	}
}
