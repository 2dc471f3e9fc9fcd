/*
 * Runs the tower screen, one of the two sub-states that the game flow controller switches between.
 * On first enable it finds the tower UI layers, adds an ActorPartUI and loads the actor view
 * prefabs under the bottom layer. Enable then shows the tower layers, sends a surgeon pause line
 * and listens for actor and scenario events. Showing an actor swaps the tower layers for the actor
 * layers and passes that actor to ActorPartUI, while hiding swaps them back. Disable and OnDestroy
 * share one cleanup that hides both root layers and drops the listeners.
 */
using UnityEngine;

public class GameTowerController : GameController
{
	private bool _initialized;
	
	private GameObject _towerUITop;
	private GameObject _towerUIBottom;
	private GameObject _towerTowerUITop;
	private GameObject _towerTowerUIBottom;
	private GameObject _towerActorsUITop;
	private GameObject _towerActorsUIBottom;
	
	private ActorPartUI _actorPartUI;
	
	private ActorVO _currentActor;
	
	/// <summary>
	/// The _initialized guard turns repeat calls into no-ops, so the layers are looked up once and
	/// each actor view prefab is added only once.
	/// </summary>
	protected override void _Init()
	{
		if (_initialized)
			return;
			
		// Grab the view Layers
		_towerUITop = GameObject.Find("TowerUITop");
		_towerUIBottom = GameObject.Find("TowerUIBottom");
		_towerTowerUITop = WBTools.FindChildByName(_towerUITop, "TowerTowerUITop");		
		_towerTowerUIBottom = WBTools.FindChildByName(_towerUIBottom, "TowerTowerUIBottom");
		_towerActorsUITop = WBTools.FindChildByName(_towerUITop, "TowerActorsUITop");
		_towerActorsUIBottom = WBTools.FindChildByName(_towerUIBottom, "TowerActorsUIBottom");
		
		_actorPartUI = _towerActorsUIBottom.AddComponent<ActorPartUI>();		
		
		// Hide tower initially
		_towerUITop.SetActive(false);
		_towerUIBottom.SetActive(false);
		
		// Create any actor specific Tower properties
		_CreateTowerActorViews();
		
		_initialized = true;
	}
	
	public override void Enable(string prevStateName, object data = null)
	{
		if (!_initialized)
			_Init();
			
		// Show tower tower specific Layers
		_towerUITop.SetActive(true);
		_towerUIBottom.SetActive(true);
		
		_towerTowerUITop.SetActive(true);
		_towerTowerUIBottom.SetActive(true);
		_towerActorsUITop.SetActive(false);
		_towerActorsUIBottom.SetActive(false);

		// Show paused scenario well done text, dependent on the current state of the game: whether we're in a scenario or not
		ScenarioVO currentScenario = Singleton<ScenarioManager>.Instance.currentScenario;
		// Random.Range with int arguments excludes the upper bound, so the key ends in 1, 2 or 3.
		// A null scenario or a complication gets the fixed no-scenario line instead.
		if (currentScenario != null && currentScenario.isComplication == false)
			Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", WBSurgeonSpeechEventType.ADD_NEXT_AND_CLEAR, LanguageManager.Gets("SURGEON_PAUSE_SCENARIO_TEXT_" + Random.Range(1, 4))));
		else
			Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", WBSurgeonSpeechEventType.ADD_NEXT_AND_CLEAR, LanguageManager.Gets("SURGEON_PAUSE_NO_SCENARIO_TEXT")));
		
		// Subscribe to Events
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.SHOW_TOWER_ACTOR, _HandleShowTowerActor);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.HIDE_TOWER_ACTOR, _HandleHideTowerActor);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_SCENARIO, _HandleScenarioEnd);
		
		
		// Dispatch event so that other systems can update appropriatley
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.TOWER_OPENED));
		
		base.Enable(prevStateName, data);
	}	
	
	public override void Disable(string prevStateName)
	{
		// Cleanup
		_Cleanup();
		
		// Dispatch event so that other systems can update appropriatley
		if (Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.TOWER_CLOSED));
			
		base.Disable(prevStateName);
	}
	
	private void OnDestroy()
	{
		_Cleanup();
	}
	
	/// <summary>
	/// Disable and OnDestroy can both run this, and OnDestroy may come before _Init ever ran. The
	/// null checks cover layers that were never found.
	/// </summary>
	private void _Cleanup()
	{
		if (_towerUITop != null)
		_towerUITop.SetActive(false);

		if (_towerUIBottom != null)
		_towerUIBottom.SetActive(false);
		
		_currentActor = null;		
		
		if (Singleton<EventManager>.exists)
		{
			// Sends empty speech text with ADD_NEXT_AND_CLEAR when the tower closes.
			Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", WBSurgeonSpeechEventType.ADD_NEXT_AND_CLEAR, string.Empty));		
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.SHOW_TOWER_ACTOR, _HandleShowTowerActor);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.HIDE_TOWER_ACTOR, _HandleHideTowerActor);				
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_SCENARIO, _HandleScenarioEnd);
		}			
	}
	
	private void _CreateTowerActorViews()
	{
		_CreateTowerActorView(ResourceNames.ACTOR_VIEW_CAMERA);
		_CreateTowerActorView(ResourceNames.ACTOR_VIEW_DIATHERMY);
		_CreateTowerActorView(ResourceNames.ACTOR_VIEW_GAS_TANK);
		_CreateTowerActorView(ResourceNames.ACTOR_VIEW_INSUFFLATOR);
		_CreateTowerActorView(ResourceNames.ACTOR_VIEW_LIGHT_SOURCE);
		_CreateTowerActorView(ResourceNames.ACTOR_VIEW_MONITOR);
		_CreateTowerActorView(ResourceNames.ACTOR_VIEW_TROCARS);
		_CreateTowerActorView(ResourceNames.ACTOR_VIEW_VIDEO_PROCESSOR);
	}
	
	/// <summary>
	/// Maps the resource name to a file through ResourceManager, loads that prefab and adds it as a
	/// child of the bottom layer, so it shows and hides with that layer.
	/// </summary>
	private void _CreateTowerActorView(string resourceName)
	{
		string fileName = Singleton<ResourceManager>.Instance.GetResourceByName(resourceName);
		NGUITools.AddChild(_towerUIBottom, (GameObject)Resources.Load(fileName, typeof(GameObject)));
	}
	
	private void _HandleShowTowerActor(BaseEvent evt)
	{
		// The event payload must be an ActorVO. Any other type makes the cast throw, while a null
		// payload gets through.
		_currentActor = (ActorVO)evt.data;
				
		_towerTowerUITop.SetActive(false);
		_towerTowerUIBottom.SetActive(false);
		_towerActorsUITop.SetActive(true);
		_towerActorsUIBottom.SetActive(true);
		
		_actorPartUI.SetActor(_currentActor);
		
		// Dispatch event so that other systems can update appropriatley
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTOR_OPENED, _currentActor));
	}
	
	private void _HandleHideTowerActor(BaseEvent evt)
	{		
		_towerTowerUITop.SetActive(true);
		_towerTowerUIBottom.SetActive(true);
		
		_towerActorsUITop.SetActive(false);
		_towerActorsUIBottom.SetActive(false);
		
		// ACTOR_CLOSED goes out only when an actor was opened, so a hide with no open actor just
		// resets the layers.
		if (_currentActor != null)
		{
			// Dispatch event so that other systems can update appropriatley
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ACTOR_CLOSED, _currentActor));
			
			_currentActor = null;
		}
	}
	
	private void _HandleScenarioEnd(BaseEvent evt)
	{
		// This object still listens for HIDE_TOWER_ACTOR, so that handler resets the layers here.
		// The state change below does not depend on the GAME_OVER check that GameStateController
		// makes on HIDE_TOWER.
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.HIDE_TOWER_ACTOR));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.HIDE_TOWER));		
		((StateMachineFlowController)stateFlowController).stateMachine.ChangeState(GameStateNames.GAME);
	}
}
