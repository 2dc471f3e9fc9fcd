/*
 * Shows the end-of-game results. On load it reads the score, highscore and level data, grants
 * experience for the non-tutorial scenarios just completed, stores it and sets up labels and
 * buttons. The display then runs as a chain of callbacks: the score count-up, then the experience
 * bar, then the level name and level-up message, and last the buttons sliding in. A step with
 * nothing to show passes straight to the next one. Disable stops any running tween and unhooks the
 * buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreStateController : LapCholStateController
{
    private GameObject _levelUpMessage;
    private UILabel _experienceText;
    private UILabel _highscoreMessage;
    private UILabel _levelNameText;
    private UILabel _scenariosSolvedCountText;
    private UILabel _scenarioExplanationText;
    private UILabel _scoreText;
    private UILabel _highscoreText;
    private UILabel _scoreTitle;
    private UIWidget _progressBarFill;
    /// <summary>
    /// Full width of the fill as found in the scene, used as the 100% width when the fill is
    /// resized.
    /// </summary>
    private int _progressBarFillWidth;

    private int _currentXP;
    /// <summary>
    /// The bar animates from _currentXP, the experience before this game, to _targetXP, the
    /// experience after the award.
    /// </summary>
    private int _targetXP;
    private int _score;
    private int _currentHighscore;
    private int _xp;
    private int _solvedScenarios;

    private Level _currentLevel;
    /// <summary>
    /// _newLevel is read after the award and differs from _currentLevel on a level-up; _nextLevel
    /// is null at the top level.
    /// </summary>
    private Level _newLevel;
    private Level _nextLevel;

    private bool _highscore;
    /// <summary>
    /// At the top level the experience bar is hidden and the highscore is shown instead.
    /// </summary>
    private bool _maxLevel;

    private UIDelegateButton _retryButton;
    private UIDelegateButton _quitButton;


    private void Awake ()
    {
        _stateName = StateNames.SCORE;
    }


    public override void Enable ( string prevStateName, object data = null )
    {
        base.Enable( prevStateName, data );
    }


    public override void Disable ( string prevStateName )
    {
        // Stopping the tweens first keeps their name-based callbacks from firing after the state
        // is left.
        iTween.Stop(gameObject);

        base.Disable( prevStateName );

        // _InitUI adds a fresh UIDelegateButton on each load, so the handlers are detached from
        // the current ones here.
        if( _retryButton != null )
        {
            _retryButton.Release -= _HandleRetryClicked;
        }

        if( _quitButton != null )
        {
            _quitButton.Release -= _HandleQuitClicked;
        }
    }


    protected override void _OnStateLoaded()
    {
        // Both calls use the same dark colour, the first opaque with 0 and the second with alpha 0
        // and 1, so the screen appears out of the dark.
        CameraFade.FadeAll( new Color(13 / 255f, 21 / 255f, 31 / 255f, 1), 0  );
        CameraFade.FadeAll( new Color(13, 21, 31, 0) / 255, 1 );

        _score = Singleton< VarManager >.Instance.GetVar< int >( VarName.SCORE );
        _currentHighscore = Singleton<VarManager>.Instance.GetVar< int >( VarName.HIGHSCORE );

        _currentLevel = Singleton<LevelManager>.Instance.currentLevel;

        _maxLevel = _currentLevel == Singleton<LevelManager>.Instance.maxLevel;

        // With no next level, _nextLevel stays null, and _SetExperienceProgress, which reads it,
        // is only called below the top level.
        if( _currentLevel != Singleton<LevelManager>.Instance.maxLevel )
        {
            _nextLevel = Singleton<LevelManager>.Instance.levels[ _currentLevel.index + 1 ];
        }
        else
        {
            _nextLevel = null;
        }

        // _InitUI reads _score for the title, so the score must be loaded first; the labels it
        // finds are used below.
        _InitSurgeon();
        _InitUI();

        // The comparison uses the stored value before it is overwritten, so _currentHighscore
        // still holds the old best for display.
        _highscore = _score > _currentHighscore;

        if( _highscore )
        {
            Singleton<VarManager>.Instance.SetVar< int >( VarName.HIGHSCORE, _score );
        }

        // get xp
        _xp = 0;
        _solvedScenarios = 0;

        // Each non-tutorial completed scenario adds the per-scenario amount, e.g. three solved at
        // 100 each give 300.
        foreach( ScenarioVO scenario in Singleton<ScenarioManager>.Instance.completedScenarios )
        {
            if( !scenario.tutorial )
            {
                _solvedScenarios++;
                _xp += Singleton<VarManager>.Instance.GetVar< int >( VarName.EXPERIENCE_PER_SCENARIO );
            }
        }

        _currentXP = Singleton<VarManager>.Instance.GetVar< int >( VarName.EXPERIENCE );

        if( _currentXP == 0 )
        {
            // With no experience yet, the award is the threshold of levels[1] regardless of what
            // was solved, and the solved counter is hidden.
            _xp = Singleton<LevelManager>.Instance.levels[ 1 ].experienceNeeded;
            GameObject.Find( "ScenariosSolvedContainer" ).SetActive( false );
        }
        else if( _nextLevel != null && _currentXP + _xp > _nextLevel.experienceNeeded )
        {
            // Caps the award at the next threshold: current 450, award 300 and next level at 600
            // give an award of 150 and a target of 600.
            _xp = _nextLevel.experienceNeeded - _currentXP;
        }



        if( Singleton<VarManager>.Instance.GetVar< bool >( VarName.LOCKED )
                && Singleton<VarManager>.Instance.GetVar< int >( VarName.LEVEL ) != Singleton<VarManager>.Instance.GetVar< int >( VarName.VIRTUAL_LEVEL ) )
        {
            // When LOCKED is set and LEVEL differs from VIRTUAL_LEVEL, nothing is awarded.
            _xp = 0;
        }

        _targetXP = _currentXP + _xp;


        _levelNameText.text = Singleton<LanguageManager>.Instance.GetById( "LEVEL_NAME_" + _currentLevel.index );


        Singleton<VarManager>.Instance.AddToVar<int>( VarName.EXPERIENCE, _xp );
        
        // Read only after the award is stored; comparing it with _currentLevel later decides the
        // level-up message.
        _newLevel = Singleton<LevelManager>.Instance.currentLevel;

        // At the top level the solved counter and bar are hidden and the old highscore is shown;
        // otherwise the highscore block is hidden.
        if( _maxLevel )
		{
			GameObject.Find ( "ScenariosSolvedContainer" ).SetActive( false );
            GameObject.Find( "ProgressBar" ).SetActive( false );

            _highscoreText.text = _currentHighscore.ToString();
		}
		else
		{
			GameObject.Find( "HighScoreContainer" ).SetActive( false );
		}

        // Sets the score label to 0 and the bar to the pre-award experience before any tween runs.
        _SetScoreProgress( 0 );

        if( !_maxLevel ) 
        {
            _SetExperienceProgress( 0 );
        }
        
		// A zero score skips its tween and goes straight on to the experience step.
		if( _score > 0 )
		{
        	_StartScoreTween();
		}
		else
		{
			_HandleScoreTweenComplete();
		}

        Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.END_GAME ) );
    }


    private void _InitSurgeon()
    {
        CharacterPartAnimator[] animators = GameObject.Find( "SurgeonContainer" ).GetComponentsInChildren< CharacterPartAnimator >();
        foreach( CharacterPartAnimator animator in animators )
        {
            animator.Initialize();
        }

        // Animators under SurgeonContainer are initialised before the talk events are dispatched.
        Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.SURGEON_TALK_POSITIVE ) );
        Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.SURGEON_TALK_START ) );
    }


    private void _InitUI()
    {
        // GameObject.Find returns only active objects, so LevelName is looked up before
        // LevelUpMessage is deactivated below.
        _levelNameText = GameObject.Find( "LevelUpMessage/LevelName" ).GetComponent< UILabel >();
        _scenariosSolvedCountText = GameObject.Find( "ScenariosSolvedCountText" ).GetComponent< UILabel >();
        _scenarioExplanationText = GameObject.Find( "ScenarioExplanationText" ).GetComponent< UILabel >();
        _levelUpMessage = GameObject.Find( "LevelUpMessage" );
        _highscoreMessage = GameObject.Find( "HighscoreMessage" ).GetComponent< UILabel >();
        _scoreText = GameObject.Find( "ScoreText" ).GetComponent< UILabel >();
        _highscoreText = GameObject.Find( "HighscoreText" ).GetComponent< UILabel >();
        _scoreTitle = GameObject.Find( "ScoreTitle" ).GetComponent< UILabel >();

		_retryButton = GameObject.Find( "RetryButton" ).AddComponent< UIDelegateButton >();
		_retryButton.Release += _HandleRetryClicked;
		
		_quitButton = GameObject.Find( "QuitButton" ).AddComponent< UIDelegateButton >();
		_quitButton.Release += _HandleQuitClicked;

		// The buttons start low at y -450, and _MoveInButtons slides them up to -300 at the end of
		// the chain.
		_quitButton.transform.localPosition = new Vector3( -150.0f, -450.0f, 0.0f );
        _retryButton.transform.localPosition = new Vector3( 150.0f, -450.0f, 0.0f );


        _levelUpMessage.SetActive( false );

        _highscoreMessage.gameObject.SetActive( false );


        _progressBarFill = GameObject.Find( "ProgressBarFill" ).GetComponent< UIWidget >();

        _progressBarFillWidth = _progressBarFill.width;


        // Thresholds are strict: 40001 and above gets title 3, 20001 to 40000 title 2, and
        // anything else, including exactly 20000, gets title 1.
        if( _score > 40000 )
        {
            _scoreTitle.text = LanguageManager.Gets( "SCORE_STATE_FEEDBACK_3" );	
        }
        else if( _score > 20000 )
        {
            _scoreTitle.text = LanguageManager.Gets( "SCORE_STATE_FEEDBACK_2" );	
        }
        else 
        {
            _scoreTitle.text = LanguageManager.Gets( "SCORE_STATE_FEEDBACK_1" );	
        }

        List< ScenarioVO > failedScenarios = Singleton<ScenarioManager>.Instance.failedScenarios;
        // Shows the explanation of the most recently failed scenario, or a fixed message when none
        // failed.
        if( failedScenarios.Count > 0 )
        {
            ScenarioVO lastFailedScenario = failedScenarios[ failedScenarios.Count - 1 ];
            _scenarioExplanationText.text = lastFailedScenario.explanation;
        }
        else
        {
            _scenarioExplanationText.text = Singleton<LanguageManager>.Instance.GetById( "SCORE_STATE_NO_FAILED_SCENARIOS_MESSAGE" );
        }
    }
	

    private void _HandleRetryClicked( object obj )
    {
        int level = Singleton<VarManager>.Instance.GetVar< int >( VarName.LEVEL );
        int virtualLevel = Singleton<VarManager>.Instance.GetVar< int >( VarName.VIRTUAL_LEVEL );
        // Retry replays only when LEVEL equals VIRTUAL_LEVEL; otherwise a locked popup opens with
        // type RETRY.
        if( level == virtualLevel )
        {
            Singleton<StateManager>.Instance.ChangeState( StateNames.GAME );
        }
        else
        {
            GameObject lockedPopupScript = Singleton<PopupManager>.Instance.openPopup( PopupName.LOCKED_POPUP_GAME );
            lockedPopupScript.GetComponent< LockedPopupGame >().SetType( "RETRY" );
        }
    }


    private void _HandleQuitClicked( object obj )
    {
        Singleton<StateManager>.Instance.ChangeState( StateNames.TITLE );
    }


    private void _MoveInButtons()
    {
		Debug.Log("_MoveInButtons()");
        // Quit moves to the left and retry to the right, with retry starting 0.1 s later.
        Hashtable tweenControllerArgs = new Hashtable();
        tweenControllerArgs.Add( "position", new Vector3( -150, -300, 0 ) );
        tweenControllerArgs.Add( "time", 0.5f );
        tweenControllerArgs.Add( "delay", 0.1f );
        tweenControllerArgs.Add( "islocal", true );
        tweenControllerArgs.Add( "easetype", iTween.EaseType.easeOutBack );
        iTween.MoveTo( _quitButton.gameObject, tweenControllerArgs );

        tweenControllerArgs = new Hashtable();
        tweenControllerArgs.Add( "position", new Vector3( 150, -300, 0 ) );
        tweenControllerArgs.Add( "time", 0.5f );
        tweenControllerArgs.Add( "delay", 0.2f );
        tweenControllerArgs.Add( "islocal", true );
        tweenControllerArgs.Add( "easetype", iTween.EaseType.easeOutBack );
        iTween.MoveTo( _retryButton.gameObject, tweenControllerArgs );
    }


    private void _StartScoreTween()
    {
        // Runs a 0-to-1 value over 1.5 s after a 1.3 s delay. iTween calls the update and complete
        // handlers by name on this object, so those method names must stay as they are.
        Hashtable tweenControllerArgs = new Hashtable();
        tweenControllerArgs.Add( "from", 0f );
        tweenControllerArgs.Add( "to", 1f );
        tweenControllerArgs.Add( "time", 1.5f );
        tweenControllerArgs.Add( "delay", 1.3f );
        tweenControllerArgs.Add( "easeType", "linear" );
        tweenControllerArgs.Add( "onUpdate", "_HandleScoreTweenUpdate" );
        tweenControllerArgs.Add( "onComplete", "_HandleScoreTweenComplete" );
        iTween.ValueTo( gameObject, tweenControllerArgs );
    }


    private void _HandleScoreTweenUpdate( float progress )
    {
        _SetScoreProgress( progress );
    }
    
    
    private void _HandleScoreTweenComplete()
    {
        // At the top level, a new best replaces the displayed highscore once the count-up ends.
        if( _maxLevel && _highscore )
        {
            _highscoreText.text = _score.ToString();
            _highscoreMessage.gameObject.SetActive( true );
        }

		// The experience tween runs only below the top level and with a positive award; otherwise
		// the chain goes straight to its last step.
		if ( !_maxLevel && _xp > 0 )
		{
        	_StartExperienceTween();
		}
		else
		{
			_HandleExperienceTweenComplete();
		}
    }


    private void _SetScoreProgress( float progress )
    {
        // For example, a score of 1000 at progress 0.25 shows 250.
        _scoreText.text = Mathf.RoundToInt( _score * progress  ).ToString();
    }


    private void _StartExperienceTween()
    {
        // Same timing as the score tween but with a 0.3 s delay, started from the score tween's
        // completion.
        Hashtable tweenControllerArgs = new Hashtable();
        tweenControllerArgs.Add( "from", 0f );
        tweenControllerArgs.Add( "to", 1f );
        tweenControllerArgs.Add( "time", 1.5f );
        tweenControllerArgs.Add( "delay", 0.3f );
        tweenControllerArgs.Add( "easeType", "linear" );
        tweenControllerArgs.Add( "onUpdate", "_HandleExperienceTweenUpdate" );
        tweenControllerArgs.Add( "onComplete", "_HandleExperienceTweenComplete" );
        iTween.ValueTo( gameObject, tweenControllerArgs );
    }


    private void _HandleExperienceTweenUpdate( float progress )
    {
        _SetExperienceProgress( progress );
    }


    private void _HandleExperienceTweenComplete()
    {
        // The level name is refreshed after the award, so a level-up shows the new name.
        _levelNameText.text = Singleton<LanguageManager>.Instance.GetById( "LEVEL_NAME_" + Singleton<LevelManager>.Instance.currentLevel.index );

        if( _currentLevel.index != _newLevel.index )
        {
            _levelUpMessage.SetActive( true );
        }

        _MoveInButtons();
    }



    private void _SetExperienceProgress( float tweenProgress )
    {
        // Maps experience into the span between the current and next level thresholds: thresholds
        // 300 and 600 with current 450 and target 600 give 0.5 and 1.0, so tween progress 0.5
        // fills 0.75 of the bar.
        float from = _currentLevel.experienceNeeded;
        float to = _nextLevel.experienceNeeded;
        float toFromDiff = to - from;

        float currentPercentage = ( _currentXP - from ) / toFromDiff;
        float targetPercentage = ( _targetXP - from ) / toFromDiff;
        float targetPercentageDiff = targetPercentage - currentPercentage;

        float progress = currentPercentage + targetPercentageDiff * tweenProgress;
        // Capped at 1 so the fill never exceeds its full width.
        progress = Mathf.Min( progress, 1 );

        _progressBarFill.SetDimensions( Mathf.RoundToInt( _progressBarFillWidth * progress ), _progressBarFill.height );

        // Shows the experience left in the span, rounded; with the numbers above, (1 - 0.75) * 300
        // gives 75.
        _scenariosSolvedCountText.text = Mathf.Round( ( 1 - progress ) * toFromDiff ).ToString();
    }
}
