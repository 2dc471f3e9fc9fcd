using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the patient cases of a game one after another: picks a scenario from the model, runs it in a
/// ScenarioController, and files it as completed or failed when its feedback popup has closed.
/// </summary>
public class ScenarioManager : Singleton<ScenarioManager>
{
	//=============================================================================
	// Vars
	//=============================================================================

	bool _inited;
	bool _running;
	bool _firstPick;

	ScenarioVO _currentScenario;
	ScenarioController _currentScenarioController;
	// ScenarioVO.STATUS_*: the outcome of the current scenario, known once it is won or failed.
	int _currentScenarioStatus;
	// Set from the debug menu; used for the next pick only.
	ScenarioVO _nextScenario;

	List<ScenarioVO> _completedScenarios = new List<ScenarioVO>();
	List<ScenarioVO> _failedScenarios = new List<ScenarioVO>();

	//=============================================================================
	// Public Functions
	//=============================================================================

	public ScenarioManager()
	{
	}

	/// <summary>
	/// Runs before the model and vars exist, so it only subscribes.
	/// </summary>
	public void Init()
	{
		if(_inited)
			return;

		_inited = true;

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.WIN_SCENARIO,		_HandleScenarioWon);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ABCDE_CORRECT,		_HandleScenarioWon);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.FAIL_SCENARIO,		_HandleScenarioFailed);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_SELECTED,	_HandleActionSelected);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ABCDE_SELECTED,		_HandleABCDESelected);
	}

	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.WIN_SCENARIO,	_HandleScenarioWon);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ABCDE_CORRECT,	_HandleScenarioWon);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.FAIL_SCENARIO,	_HandleScenarioFailed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_SELECTED,	_HandleActionSelected);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ABCDE_SELECTED,	_HandleABCDESelected);
		}
	}

	/// <summary>
	/// Starts the scenarios of a new game; the lists of the previous game are dropped here.
	/// </summary>
	public void StartScenarios()
	{
		_completedScenarios = new List<ScenarioVO>();
		_failedScenarios = new List<ScenarioVO>();
		_running = true;
		_firstPick = true;

		_StartNextScenario();
	}

	/// <summary>
	/// Ends play. The completed and failed lists stay for the score screen.
	/// </summary>
	public void StopScenario()
	{
		_running = false;
		_EndCurrentScenario();
	}

	/// <summary>
	/// Called when the feedback popup of a won or failed scenario has closed.
	/// </summary>
	public void CompleteScenario()
	{
		_EndCurrentScenario();

		if(_running)
			_StartNextScenario();
	}

	public void SetNextScenario(ScenarioVO scenario)
	{
		_nextScenario = scenario;
	}

	//=============================================================================
	// Private Functions
	//=============================================================================

	void _StartNextScenario()
	{
		ScenarioVO scenario = _PickScenario();
		_firstPick = false;

		if(scenario == null)
			return;

		_currentScenario = scenario;
		_currentScenarioStatus = ScenarioVO.STATUS_NEW;

		GameObject controllerObject = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.SCENARIO_CONTROLLER, Vector3.zero, gameObject);
		ScenarioController controller = controllerObject.GetComponent<ScenarioController>();
		controller.Init(scenario);
		controller.StartScenario();

		// Exposed only once started, as its action lists exist from StartScenario on.
		_currentScenarioController = controller;
	}

	void _EndCurrentScenario()
	{
		if(_currentScenario == null)
			return;

		ScenarioVO scenario = _currentScenario;

		if(_currentScenarioStatus == ScenarioVO.STATUS_CORRECT)
			_completedScenarios.Add(scenario);
		else if(_currentScenarioStatus == ScenarioVO.STATUS_INCORRECT)
			_failedScenarios.Add(scenario);

		Destroy(_currentScenarioController.gameObject);
		_currentScenarioController = null;
		_currentScenario = null;

		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.END_SCENARIO, scenario));
	}

	/// <summary>
	/// Active scenarios as the level allows: none below TROUBLESHOOT_LEVEL, difficulty up to the
	/// level, complications from ABCDE_LEVEL, start scenarios only as the first pick from
	/// START_SCENARIOS, tutorial scenarios only during a tutorial. Won scenarios weigh 1, new ones 2
	/// and failed ones 3.
	/// </summary>
	ScenarioVO _PickScenario()
	{
		if(_nextScenario != null)
		{
			ScenarioVO next = _nextScenario;
			_nextScenario = null;
			return next;
		}

		int level = Singleton<VarManager>.Instance.GetVar<int>(VarName.VIRTUAL_LEVEL);
		if(level < LevelManager.TROUBLESHOOT_LEVEL)
			return null;

		bool tutorial = Singleton<TutorialManager>.Instance.hasActiveTutorial;

		List<ScenarioVO> scenarios = new List<ScenarioVO>();
		List<float> weights = new List<float>();

		foreach(ScenarioVO scenario in Singleton<GameManager>.Instance.model.scenarios)
		{
			if(!scenario.active || scenario.difficulty > level)
				continue;
			if(scenario.isComplication && level < LevelManager.ABCDE_LEVEL)
				continue;
			if(scenario.onlyAtStart && (!_firstPick || level < LevelManager.START_SCENARIOS))
				continue;
			if(scenario.tutorial && !tutorial)
				continue;

			int selectionModifier = Singleton<VarManager>.Instance.GetVar<int>(VarName.PREFIX_SCENARIO + scenario.id + VarName.SUFFIX_SELECTION_MODIFIER);
			scenarios.Add(scenario);
			weights.Add(2 - selectionModifier);
		}

		if(scenarios.Count == 0)
			return null;

		return scenarios[RandomUtil.RandomIndexByWeight(weights)];
	}

	//=============================================================================
	// Properties
	//=============================================================================

	/// <summary>
	/// Null between scenarios.
	/// </summary>
	public ScenarioVO currentScenario
	{
		get{return _currentScenario;}
	}

	/// <summary>
	/// Null between scenarios.
	/// </summary>
	public ScenarioController currentScenarioController
	{
		get{return _currentScenarioController;}
	}

	public List<ScenarioVO> completedScenarios
	{
		get{return _completedScenarios;}
	}

	public List<ScenarioVO> failedScenarios
	{
		get{return _failedScenarios;}
	}

	//=============================================================================
	// Event Handlers
	//=============================================================================

	void _HandleScenarioWon(BaseEvent evt)
	{
		if(evt.data == _currentScenario)
			_currentScenarioStatus = ScenarioVO.STATUS_CORRECT;
	}

	void _HandleScenarioFailed(BaseEvent evt)
	{
		if(evt.data == _currentScenario)
			_currentScenarioStatus = ScenarioVO.STATUS_INCORRECT;
	}

	void _HandleActionSelected(BaseEvent evt)
	{
		if(_currentScenarioController == null)
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTION_NO_SCENARIO, evt.data));
	}

	void _HandleABCDESelected(BaseEvent evt)
	{
		if(_currentScenarioController == null)
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ABCDE_NO_SCENARIO));
	}
}
