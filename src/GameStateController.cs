using UnityEngine;

public class GameStateController : StateController 
{
	private StateMachineFlowController _stateMachineFlowController;
	private EffectManager _effectManager;
	private SaturationMonitor _saturationMonitor;
	private Game _game;

	/// <summary>
	/// Resets the game over flag, surgeon text and timers before the scene loads, so the new level
	/// starts from a clean session.
	/// </summary>
	public override void Enable(string prevStateName, object data = null)
	{
		Singleton<VarManager>.Instance.SetVar(VarName.GAME_OVER, false);

		Singleton<SurgeonTextManager>.Instance.Reset();
		
		_ResetVarsForNewGame();

		// The rest of setup waits for OnLevelWasLoaded, after the scene objects exist.
		Application.LoadLevel(StateNames.GAME);
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.SHOW_TOWER, _HandleShowTower);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.HIDE_TOWER, _HandleHideTower);
		
		
		// If in debug mode, allow game to be quit at any time
		if (Singleton<VarManager>.Instance.GetVar<bool>(VarName.DEBUG_MENU))
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.PREVIOUS, _HandlePreviousClicked);
	}
	
	public override void Disable(string prevStateName)
	{
		// Stop the talking
		if (Singleton<AudioManager>.exists)
			Singleton<AudioManager>.Instance.StopLoopingClip(AudioName.PEOPLE_TALKING);

		if (Singleton<EventManager>.exists)
		{
			// PREVIOUS is removed even when it was not added outside debug mode.
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.PREVIOUS, _HandlePreviousClicked);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.SHOW_TOWER, _HandleShowTower);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.HIDE_TOWER, _HandleHideTower);
		}
		
		// Clean up when we leave this state
		if (_game != null)
			Destroy(_game);
					
		if (_saturationMonitor != null)
			Destroy(_saturationMonitor);
		
		if (Singleton<EffectManager>.exists)
			Singleton<EffectManager>.Instance.StopEffects();
		
		if (Singleton<ScenarioManager>.exists)
			Singleton<ScenarioManager>.Instance.StopScenario();
			
		if (_stateMachineFlowController != null)
		{
			// Both sub-states are removed before the flow controller is destroyed, so it holds no
			// references to them afterwards.
			_stateMachineFlowController.RemoveStateController(GameStateNames.TOWER);
			_stateMachineFlowController.RemoveStateController(GameStateNames.GAME);
			
			Destroy(_stateMachineFlowController);
		}
	}
	
	private void _ResetVarsForNewGame()
	{
		Singleton<VarManager>.Instance.SetVar(VarName.TIME, Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_TIME));
		Singleton<VarManager>.Instance.SetVar(VarName.PATIENT_TIME, Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_PATIENT_TIME));
		Singleton<VarManager>.Instance.SetVar(VarName.OBJECTIVE_TIME, 0f);
	}	
	
	private void _HandlePreviousClicked(BaseEvent e)
	{
		Singleton<StateManager>.Instance.ChangeState(StateNames.TITLE);
	}
	
	// Called once all the state level has been loaded
	private void OnLevelWasLoaded(int levelIndex) 
	{
		// Case is ignored because scene names and state names may differ only in case.
		if (Application.loadedLevelName.ToLower() == StateNames.GAME.ToLower())
		{
			_game = gameObject.AddComponent<Game>();
			// The handler removes itself, so the ready event starts the game only once.
			_game.ready += _HandleGameReady;

			Singleton<ScoreManager>.Instance.Init();
			Singleton<MultiplierManager>.Instance.Init();
			
			_stateMachineFlowController = gameObject.AddComponent<StateMachineFlowController>();
			
				// Controllers are added to this same GameObject, so they are destroyed together
				// with it.
				GameTowerController gameTowerController  = gameObject.AddComponent<GameTowerController>();
				_stateMachineFlowController.AddStateController(GameStateNames.TOWER, gameTowerController);

				GameGameController gameController  = gameObject.AddComponent<GameGameController>();
				_stateMachineFlowController.AddStateController(GameStateNames.GAME, gameController);

			// Must be set before the GAME state is entered below.
			gameController.game = _game;
			
			_stateMachineFlowController.stateMachine.ChangeState(GameStateNames.GAME);
			
			_saturationMonitor = gameObject.AddComponent<SaturationMonitor>();
			
			// Start playing people chatter
			Singleton<AudioManager>.Instance.PlayLoopingClip(AudioName.PEOPLE_TALKING, 0f, 1f, 1f);
			
			// Init Effect Manager
			Singleton<EffectManager>.Instance.Init(GameObject.Find("EffectsLayer"), GameObject.Find("GameCamera"));
		}
	}
	
	// Called when Game is ready for use
	private void _HandleGameReady()
	{
		_game.ready -= _HandleGameReady;
		
		// Load tutorial granular variables using TutorialManager, but not if we're in debug mode
		Debug.Log("VarManager.Instance.GetVar<bool>(VarName.DEBUG_MODE): " + Singleton<VarManager>.Instance.GetVar<bool>(VarName.DEBUG_MODE));	
		// In debug mode tutorials are skipped entirely.
		if (Singleton<VarManager>.Instance.GetVar<bool>(VarName.DEBUG_MODE) == false)
		{
			Singleton<TutorialManager>.Instance.UpdateCurrentTutorial();
			
			// Start tutorial system if we have an active tutorial, will start playback of tutorial waiting for us if exists, or show final instructions until level end
			if (Singleton<TutorialManager>.Instance.hasActiveTutorial)
				Singleton<TutorialManager>.Instance.StartTutorials();
		}
		
		// NOTE: Start Game event to be dispatched after TutorialManager is finished, since it also dispatches 
		// StartGame event to minimise impact on scenario system - as we don't have a way of reloading vars set in it
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.START_GAME));
		
		// Scenarios start after START_GAME, and the game itself starts last.
		Singleton<ScenarioManager>.Instance.StartScenarios();
		
		// Init and start game
		_game.StartGame();
	}
		
	private void _HandleShowTower(BaseEvent evt)
	{
		// Once the game is over, tower show and hide requests are ignored.
		if (Singleton<VarManager>.Instance.GetVar<bool>(VarName.GAME_OVER) == false)
			_stateMachineFlowController.stateMachine.ChangeState(GameStateNames.TOWER);
	}
	
	private void _HandleHideTower(BaseEvent evt)
	{
		if (Singleton<VarManager>.Instance.GetVar<bool>(VarName.GAME_OVER) == false)
			_stateMachineFlowController.stateMachine.ChangeState(GameStateNames.GAME);
	}
}
