/*
 * Runs idle events during play. Update adds unpaused time, and after 2 seconds in the none state
 * it starts either an objective or a random surgeon speech. The random-text state falls back to
 * none after 5 seconds, and the objective state waits for OBJECTIVE_ENDED. A tutorial blocks these
 * events until 3 seconds after it completes. Surgeon text of Story or LevelDone priority stops any
 * running objective.
 */
using UnityEngine;

public class MetaGame : MonoBehaviour
{
	private const float OBJECTIVE_CHANCE	= 0.75f;
	
	private const string NONE 				= "none";
	private const string RANDOM_TEXT		= "randomText";
	private const string OBJECTIVE			= "objective";
	
	private ObjectiveManager _objectiveManager;
	private bool _objectiveAllowed			= true;
	private bool _listenToTextChangeEvent	= true;
	private bool _allowMetaGame				= true;
	
	private bool _paused					= false;
	
	/// <summary>
	/// Reset to zero at every state change, so it times only the current state.
	/// </summary>
	public float _elapsedTime				= 0f;
	public string _state					= NONE;
		
	public MetaGame()
	{
		
	}
	
	
	void Start ()
	{
		_objectiveManager = new ObjectiveManager();
		//sets up listener for surgeontext manager
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.OBJECTIVE_ENDED, _HandleObjectiveDone);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TUTORIAL_STARTED, _HandleTutorialStarted);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TUTORIAL_COMPLETE, _HandleTutorialComplete);
		Singleton<EventManager>.Instance.AddEventListener(VarName.SURGEON_TEXT, _HandleSurgeonTextChanged);		
	}
	
	void OnDestroy()
	{
		_objectiveManager.Cleanup();
		
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.OBJECTIVE_ENDED, _HandleObjectiveDone);
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.SURGEON_TEXT, _HandleSurgeonTextChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TUTORIAL_STARTED, _HandleTutorialStarted);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TUTORIAL_COMPLETE, _HandleTutorialComplete);
		}
		
		CancelInvoke ();
		
	}
	
	void Update ()
	{
		// The objective manager is updated every frame, even while paused; pause and resume are
		// passed on to it separately.
		_objectiveManager.update();
		if(!_paused)
			_elapsedTime += Time.deltaTime;
		
		// If events are not allowed, _DoNextEvent only resets the timer and the state stays none,
		// so it retries every 2 seconds.
		if(_elapsedTime > 2f && _state == NONE)
			_DoNextEvent();
		
		if(_elapsedTime > 5f && _state == RANDOM_TEXT)
			_HandleRandomTextDone();
	}
	
	public void Pause()
	{
		_objectiveManager.pause();
		_paused = true;
	}
	
	public void Resume()
	{
		_objectiveManager.resume();
		_paused = false;
	}
	
	private void _HandleSurgeonTextChanged(BaseEvent e)
	{
		if(_listenToTextChangeEvent)
		{
			_objectiveAllowed = !Singleton<SurgeonTextManager>.Instance.HasTextOfPriority(SurgeonTextType.Story) 
				&& !Singleton<SurgeonTextManager>.Instance.HasTextOfPriority(SurgeonTextType.LevelDone);
			
			if(!_objectiveAllowed)
			{
				// Ignores any surgeon-text event raised while StopObjective runs.
				_listenToTextChangeEvent = false;
				_objectiveManager.StopObjective();
				_listenToTextChangeEvent = true;
			}
		}
	}
	
	private void _DoNextEvent()
	{
		// Once cleared here, only _ReallowMetaGame sets this back.
		if(Singleton<TutorialManager>.Instance.hasActiveTutorial)
			_allowMetaGame = false;
		
		if(_allowMetaGame)
		{
			var random = Random.Range(0f, 1f);
			// Objectives start for random values below 0.75. A roll of 0.8 gives a surgeon speech
			// instead.
			if(_objectiveAllowed && 
				Singleton<LevelManager>.Instance.virtualCurrentLevel.index >= LevelManager.OBJECTIVE_LEVEL &&
				random < OBJECTIVE_CHANCE)
			{
				_objectiveManager.StartNextObjective();
				_state = OBJECTIVE;
			}
			else
			{
				Singleton<EventManager>.Instance.DispatchEvent(
					new SurgeonSpeechEvent("SURGEON_SPEECH", 1, Singleton<RandomTextManager>.Instance.GetText()));
				
				_state = RANDOM_TEXT;
			}
		}
		
		_elapsedTime = 0f;
	}
	
	private void _HandleRandomTextDone()
	{
		_state = NONE;
		_elapsedTime = 0;
	}
	
	private void _HandleTutorialStarted(BaseEvent e)
	{
		_allowMetaGame = false;
	}
	
	private void _HandleTutorialComplete(BaseEvent e)
	{
		// The delayed call is cancelled by CancelInvoke if this object is destroyed first.
		Invoke("_ReallowMetaGame", 3f);
	}
	
	private void _ReallowMetaGame()
	{
		_allowMetaGame = true;
	}
	
	private void _HandleObjectiveDone(BaseEvent e)
	
	{
		_state = NONE;
		_elapsedTime = 0f;
	}
}
