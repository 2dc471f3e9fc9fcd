/*
 * Drives a score multiplier from 1 to 8, held in the MULTIPLIER var, with fractional progress
 * toward the next step held in MULTIPLIER_PROGRESS. Each minigame score adds a quarter step, and
 * progress drains continuously while the GAME substate is enabled. Crossing 1 moves the multiplier
 * up one step and crossing 0 moves it down one. Any state change, failed scenario or
 * ABCDE_NO_SCENARIO resets both vars to 1 and 0. Init must be called to subscribe to these events,
 * and it subscribes only once.
 */
using UnityEngine;


public class MultiplierManager : Singleton<MultiplierManager>
{
	//=============================================================================
	// Const
	//=============================================================================

	const int _MAX_MULTIPLIER = 8;
	const float _DECREASE_PER_SECOND = -0.1f;
	const float _INCREASE_PER_MINIGAME_SCORE = 0.25f;

	//=============================================================================
	// Vars
	//=============================================================================

	bool _inited;
	bool _timerActive;


	//=============================================================================
	// Public Functions
	//=============================================================================

	public MultiplierManager()
	{

	}

	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Init()
	{
		if(_inited)
			return;

		_inited = true;

		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE,					_HandleStateChange);
		Singleton<EventManager>.Instance.AddEventListener(GameStateNames.GAME + ControllerEvent.ENABLE,		_HandleGameSubstateEnabled);
		Singleton<EventManager>.Instance.AddEventListener(GameStateNames.GAME + ControllerEvent.DISABLE,	_HandleGameSubstateDisabled);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.MINIGAME_SCORE,				_HandleMiniGameScore);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.FAIL_SCENARIO,				_HandleFailScenario);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ABCDE_NO_SCENARIO,			_HandleFailScenario);
	}

	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE,					_HandleStateChange);
			Singleton<EventManager>.Instance.RemoveEventListener(GameStateNames.GAME + ControllerEvent.ENABLE,	_HandleGameSubstateEnabled);
			Singleton<EventManager>.Instance.RemoveEventListener(GameStateNames.GAME + ControllerEvent.DISABLE,	_HandleGameSubstateDisabled);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.MINIGAME_SCORE,			_HandleMiniGameScore);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.FAIL_SCENARIO,			_HandleFailScenario);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ABCDE_NO_SCENARIO,		_HandleFailScenario);
		}
	}

	void Update()
	{
		// The drain is scaled by frame time, so losing a full step takes ten seconds of enabled
		// gameplay.
		if(_timerActive)
			_AddToMultiplierProgress(_DECREASE_PER_SECOND * Time.deltaTime);
	}

	//=============================================================================
	// Private Functions
	//=============================================================================

	void _AddToMultiplierProgress(float amount)
	{
		float progress = Singleton<VarManager>.Instance.GetVar<float>(VarName.MULTIPLIER_PROGRESS);

		// Example: progress 0.9 plus a 0.25 minigame score gives 1.15, so the multiplier rises one
		// step and progress becomes 0.15. Draining below zero at multiplier 3 drops it to 2 and
		// adds 1, so -0.002 becomes 0.998.
		progress += amount;

		if(progress >= 1f)
		{
			_AddToMultiplier(1);
			// At the cap of 8 the clamp in _AddToMultiplier leaves the multiplier unchanged, but
			// progress still wraps down by one.
			progress--;
		}		
		else if(progress < 0f)
		{
			if(Singleton<VarManager>.Instance.GetVar<int>(VarName.MULTIPLIER) == 1)
			{
				// At multiplier 1 there is no lower step, so progress is held at zero instead of
				// wrapping.
				progress = 0;
			}
			else
			{
				_AddToMultiplier(-1);
				progress++;
			}
		}

		Singleton<VarManager>.Instance.SetVar<float>(VarName.MULTIPLIER_PROGRESS, progress);
	}

	void _SetMultiplierProgress(float value)
	{
		Singleton<VarManager>.Instance.SetVar<float>(VarName.MULTIPLIER_PROGRESS, value);
	}

	void _AddToMultiplier(int amount)
	{
		int multiplier = Singleton<VarManager>.Instance.GetVar<int>(VarName.MULTIPLIER);
		multiplier += amount;
		// Clamps the result to the range 1 to _MAX_MULTIPLIER.
		multiplier = Mathf.Max(1, Mathf.Min(_MAX_MULTIPLIER, multiplier));
		Singleton<VarManager>.Instance.SetVar<int>(VarName.MULTIPLIER, multiplier);
	}

	void _SetMultiplier(int value)
	{
		Singleton<VarManager>.Instance.SetVar<int>(VarName.MULTIPLIER, value);
	}

	//=============================================================================
	// Event Handlers
	//=============================================================================

	void _HandleStateChange(BaseEvent evt)
	{
		// Every state change starts over at multiplier 1 with no progress.
		_SetMultiplier(1);
		_SetMultiplierProgress(0);
	}

	void _HandleGameSubstateEnabled(BaseEvent evt)
	{
		_timerActive = true;
	}

	void _HandleGameSubstateDisabled(BaseEvent evt)
	{
		_timerActive = false;
	}

	void _HandleMiniGameScore(BaseEvent evt)
	{
		_AddToMultiplierProgress(_INCREASE_PER_MINIGAME_SCORE);
	}

	void _HandleFailScenario(BaseEvent evt)
	{
		_SetMultiplier(1);
		_SetMultiplierProgress(0);
	}
}
