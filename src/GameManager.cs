/*
 * Boots the game once: a singleton kept across scene loads whose Init starts the core manager
 * singletons, adds the state flow controller, loads the "en" language, runs a fixed sequence of
 * init commands, posts statistic sessions and finally switches to the title state. Looping sounds
 * are paused when the application loses focus and resumed when it regains it.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
	//=============================================================================
	// Vars
	//=============================================================================

	bool							_initialized;
	StateManagerFlowController		_stateManagerFlowController;
	GameModel						_model;

	//=============================================================================
	// Constructor
	//=============================================================================

	public GameManager()
	{
	}

	//=============================================================================
	// MonoBehavior
	//=============================================================================

	void Awake()
	{
		// Keeps this object, and so the flow controller that Init adds to it, alive across scene
		// loads.
		DontDestroyOnLoad(transform.gameObject);
	}

	void OnDestroy() 
	{
	}

	public void Start()
	{
	}
	
	public void Init()
	{
		// A second call returns at once, so the managers and commands below are never initialised
		// twice.
		if( _initialized )
			return;
		
		Singleton<StateManager>.Instance.Init();
		Singleton<ScenarioManager>.Instance.Init();
		Singleton<FeedbackManager>.Instance.Init();
		Singleton<OutputFluctuationManager>.Instance.Init();

		// The flow controller lives on this same object and is passed to InitStatesCommand below,
		// so it must exist before that command runs.
		_stateManagerFlowController = gameObject.AddComponent<StateManagerFlowController>();

		// REALISTIC
		Singleton<LanguageManager>.Instance.LoadLanguage( "en" );
		Singleton<SurgeonTextManager>.Instance.Init();

        new InitStatesCommand(gameObject, _stateManagerFlowController).Execute();
        new InitResourcesCommand().Execute();
        new InitModelCommand().Execute();
        new InitVarsCommand().Execute();
        new InitSaveDataCommand().Execute();
        new InitPopupsCommand().Execute();
        new InitAudioCommand().Execute();
        new InitRandomSurgeonTextCommand().Execute();
        new InitVisualEffectsCommand().Execute();
		new InitlevelsCommand().Execute();
        new InitTutorialsCommand().Execute();
        new InitStatisticCommand().Execute();
        // Saved data is loaded only after InitSaveDataCommand and the other init commands have
        // run.
        new LoadSaveDataCommand().Execute();
        Singleton<StatisticsService>.Instance.PostStatisticSessions();
		
		// The flag is set before the title state change, so any Init call reached during that
		// change returns early.
		_initialized = true;
        Singleton<StateManager>.Instance.ChangeState(StateNames.TITLE, null);
	}

    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {
            Singleton<AudioManager>.Instance.PauseAllLoopingSounds();
        }
        else
        {
            Singleton<AudioManager>.Instance.ResumeAllLoopingSounds();
        }
    }
	
	//=============================================================================
	// Properties
	//=============================================================================
	
	public GameModel model
	{
		get{ return _model; }
		set{ _model = value; }
	}
}
