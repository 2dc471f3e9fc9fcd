/*
 * Runs one scenario. StartScenario spawns the scenario's cues, picks the correct action for a
 * normal case and starts a ten-second surgeon timer that Update counts down. Player input arrives
 * as ACTION_SELECTED and ABCDE_SELECTED events. Each one is judged against the picked action, the
 * other possible actions and an error counter shared through VarManager. A win, a fail or a
 * timeout goes through _CompleteScenarioWin or _CompleteScenarioFail, which open a feedback popup,
 * store a per-scenario modifier, dispatch a result event and clean up. Closing the popup hands
 * control back to ScenarioManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScenarioController : MonoBehaviour
{
    /// <summary>
    /// Number of counted errors that triggers the delayed fail once it is reached.
    /// </summary>
    public static int MAX_ERRORS = 4;

    /// <summary>
    /// Seconds before _InterruptBySurgeon fails the scenario; it is copied into the countdown on
    /// each StartScenario.
    /// </summary>
    private static float _TIME_UNTILL_SURGEON_INTERRUPT = 10;

    private ScenarioVO _scenario;

    /// <summary>
    /// This is null before StartScenario and after cleanup, and _HandleGameSubstateEnabled uses
    /// that to tell whether a scenario is running.
    /// </summary>
    private List<CueController> _cueControllers;

    private ActionPossibilityVO _correctActionPossibility;

    /// <summary>
    /// The scenario's other actions: picking one counts no error but does not win.
    /// </summary>
    private List<ActionVO> _possibleActions;

    /// <summary>
    /// A repeat selection of an action in this list gets ACTION_ALREADY_DONE instead of being
    /// judged again.
    /// </summary>
    private List<ActionVO> _triedActions;

    private bool _paused;

    private float _timeUntillSurgeonInterrupt;


    // INIT

    public void Init( ScenarioVO scenario )
    {
        _scenario = scenario;

        // Init starts paused so the surgeon timer stays idle until StartScenario runs.
        _paused = true;

        // OBSERVER
        Singleton<EventManager>.Instance.AddEventListener( GameStateNames.GAME + ControllerEvent.ENABLE, _HandleGameSubstateEnabled );
        // These listeners stay for the object's lifetime, while the action and ABCDE listeners are
        // added per scenario in StartScenario.
        Singleton<EventManager>.Instance.AddEventListener( GameStateNames.GAME + ControllerEvent.DISABLE, _HandleGameSubstateDisabled );
        Singleton<EventManager>.Instance.AddEventListener( GameEvent.FINISH, _HandleGameFinish );
    }


    // DESTROY

    void OnDestroy()
    {
        _ScenarioCleanup();
        // CancelInvoke drops a pending delayed _CompleteScenarioFail so it cannot run after
        // destruction.
        CancelInvoke();
	    
        // EventManager may already be gone at destruction, so removal is skipped in that case; the
        // popup-closed listener is removed in case a feedback popup was still open.
        if( Singleton<EventManager>.exists )
        {
            Singleton<EventManager>.Instance.RemoveEventListener( GameStateNames.GAME + ControllerEvent.ENABLE, _HandleGameSubstateEnabled );
            Singleton<EventManager>.Instance.RemoveEventListener( GameStateNames.GAME + ControllerEvent.DISABLE, _HandleGameSubstateDisabled );
            Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.FINISH, _HandleGameFinish );
            Singleton<EventManager>.Instance.RemoveEventListener( PopupEvent.CLOSED, _HandlePopupClosed );
        }
    }


    // GETTERS & SETTERS

    public ScenarioVO scenario
    {
        get { return _scenario; }
    }


    // PUBLIC METHODS

    public void StartScenario()
    {
        // cues
        _cueControllers = new List<CueController>();

        // Each cue gets its own CueController, instantiated as a child of this object, then
        // initialised and started at once.
        foreach( CueVO cue in _scenario.cues )
        {
            GameObject cueObj = Singleton<ResourceManager>.Instance.InstantiateByName( ResourceNames.CUE_CONTROLLER, Vector3.zero, gameObject );
            CueController cueController = cueObj.GetComponent< CueController >(); 
            _cueControllers.Add( cueController );
            cueController.Init( cue );
            cueController.StartCue();
        }


        // statistic
        StatisticVO statistic = new ActionStatisticVO();

        // actions
        if( !_scenario.isComplication )
        {
            // Only normal scenarios get a correct action; complications are solved through the
            // ABCDE selection.
            _PickCorrectAction();

		    Debug.Log( "new scenario: " + _scenario.name + " (" + _scenario.id + ")" );
            Debug.Log( _correctActionPossibility.action.actorPart.type + ", " + _correctActionPossibility.action.actorPart.name + ", " + _correctActionPossibility.action.name );

            ( statistic as ActionStatisticVO ).actor = _correctActionPossibility.action.actorPart.actorName;
            ( statistic as ActionStatisticVO ).part = _correctActionPossibility.action.actorPart.name;
            ( statistic as ActionStatisticVO ).action = _correctActionPossibility.action.name;
        }
        else
        {
            Debug.Log( "new complication: " + _scenario.name + " (" + _scenario.id + ")" );

            // Complications report a plain statistic typed START_COMPLICATION instead of an actor,
            // part and action.
            statistic = new StatisticVO();
            statistic.type = GameEvent.START_COMPLICATION;
        }

        // The tried list and the error counter restart at empty and zero for every scenario.
        _triedActions = new List<ActionVO>();
        Singleton<VarManager>.Instance.SetVar< int >( VarName.NR_OF_ERRORS, 0 );

        // abcde
        Singleton<EventManager>.Instance.AddEventListener( GameEvent.ABCDE_SELECTED, _HandleABCDE );

        // listening for selected action in CharacterPartController
        Singleton<EventManager>.Instance.AddEventListener( GameEvent.ACTION_SELECTED, _HandleActionSelected );

        _timeUntillSurgeonInterrupt = _TIME_UNTILL_SURGEON_INTERRUPT;
        _paused = false;

        Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.START_SCENARIO, _scenario, statistic ) );
    }


    void Update()
    {
        // The countdown runs only when no tutorial is active, this controller is not paused and
        // the global PAUSE variable is false.
        bool paused = Singleton<VarManager>.Instance.GetVar< bool > ( VarName.PAUSE );

        if( !Singleton<TutorialManager>.Instance.hasActiveTutorial && !_paused && !paused )
        {
            _timeUntillSurgeonInterrupt -= Time.deltaTime;

            // The fail path's cleanup sets _paused, so the interrupt fires only once per scenario.
            if( _timeUntillSurgeonInterrupt <= 0 )
            {
                _InterruptBySurgeon();
            }
        }
    }


    /// <summary>
    /// Matches by id; returns false when no correct action has been picked.
    /// </summary>
    public bool IsActionCorrect( ActionVO action )
    {
        if( _correctActionPossibility != null )
        {
            return ( action.id == _correctActionPossibility.action.id );
        }

        return false;
    }


    /// <summary>
    /// Linear search by id; returns false before any action has been picked.
    /// </summary>
    public bool IsActionPossible( ActionVO action )
    {
        if( _possibleActions != null )
        {
            foreach( ActionVO possibleAction in _possibleActions )
            {
                if( possibleAction.id == action.id )
                {
                    return true;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Expects StartScenario to have created _triedActions.
    /// </summary>
    public bool HasActionSelected( ActionVO action )
    {
        foreach( ActionVO triedAction in _triedActions )
        {
            if( triedAction.id == action.id )
            {
                return true;
            }
        }

        return false;
    }


    // PRIVATE METHODS


    void _ScenarioCleanup()
    {
        // Pausing stops the surgeon timer between the result and the next scenario.
        _paused = true;

        // cues
        if( _cueControllers != null )
        {
            foreach( CueController cueController in _cueControllers )
            {
                cueController.EndCue();
            }

            // Nulling the list makes a second cleanup skip the cues and marks the scenario as no
            // longer running.
            _cueControllers = null;
        }

        if( Singleton<EventManager>.exists )
        {
            Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.ACTION_SELECTED, _HandleActionSelected );
            Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.ABCDE_SELECTED, _HandleABCDE );
        }

        if( Singleton<VarManager>.exists )
        {
            Singleton<VarManager>.Instance.SetVar<int>( VarName.NR_OF_ERRORS, 0 );
        }
    }


    void _CompleteScenarioWin()
    {
        // The int overload of Random.Range excludes its upper bound, so the intro key suffix is 1
        // to 7.
        string feedbackIntro = Singleton<LanguageManager>.Instance.GetById( "FEEDBACK_POSITIVE_INTRO_" + Random.Range( 1, 8 ) );

        string feedbackText = string.Empty;
        // Text is chosen in this order: the scenario explanation, then the correct action's
        // feedback, then the ABCDE text for complications, then the generic text with the error
        // count filled in.
        if( _scenario.explanation != null && _scenario.explanation != string.Empty )
        {
            feedbackText = _scenario.explanation;
        }

        if( feedbackText == string.Empty )
        {
            if( _correctActionPossibility != null && _correctActionPossibility.feedback != null && _correctActionPossibility.feedback != string.Empty )
            {
                feedbackText = _correctActionPossibility.feedback;
            }
            else if( _scenario.isComplication )
            {
                feedbackText = Singleton<LanguageManager>.Instance.GetById( "FEEDBACK_POSITIVE_TEXT_ABCDE" );
            }
            else
            {
                Dictionary< string, string > textReplacements = new Dictionary<string, string>();
                textReplacements.Add( "errorCount", Singleton<VarManager>.Instance.GetVar< int >( VarName.NR_OF_ERRORS ).ToString() );
                feedbackText = Singleton<LanguageManager>.Instance.GetById( "FEEDBACK_POSITIVE_TEXT", textReplacements );
            }
        }

        // The listener is added before the popup opens, so its close reaches _HandlePopupClosed.
        Singleton<EventManager>.Instance.AddEventListener( PopupEvent.CLOSED, _HandlePopupClosed );
        FeedbackPopup feedbackPopupScript = Singleton<PopupManager>.Instance.openPopup( PopupName.FEEDBACK_POSITIVE ).GetComponent< FeedbackPopup >();
        feedbackPopupScript.SetFeedbackText( feedbackIntro, feedbackText );

        _UpdateScenarioSelectionModifier( true );

        // Complications report ABCDE_CORRECT and normal scenarios report WIN_SCENARIO; cleanup
        // runs after the dispatch.
        if( _scenario.isComplication )
        {
            Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.ABCDE_CORRECT, _scenario ) );
        }
        else
        {
            Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.WIN_SCENARIO, _scenario ) );
        }

        _ScenarioCleanup();
    }


    void _CompleteScenarioFail()
    {
        // Intro key suffix is 1 to 8, since the upper bound is excluded.
        string feedbackIntro = Singleton<LanguageManager>.Instance.GetById( "FEEDBACK_NEGATIVE_INTRO_" + Random.Range( 1, 9 ) );

        string feedbackText = string.Empty;
        if( _scenario.explanation != null && _scenario.explanation != string.Empty )
        {
            feedbackText = _scenario.explanation;
        }

        if( _correctActionPossibility != null && _correctActionPossibility.feedback != null && _correctActionPossibility.feedback != string.Empty )
        {
            // Here, unlike on the win path, both texts are joined: explanation E and feedback F
            // give E, three line breaks, then F.
            feedbackText = ( feedbackText == string.Empty ? string.Empty : feedbackText + "\n\n\n" ) + _correctActionPossibility.feedback;
        }

        if( feedbackText == string.Empty )
        {
            // With neither text present, the generic negative text is followed by the ABCDE hint
            // for complications or by the correct action's name otherwise.
            feedbackText = Singleton<LanguageManager>.Instance.GetById( "FEEDBACK_NEGATIVE_TEXT" );

            if( _scenario.isComplication )
            {
                feedbackText += Singleton<LanguageManager>.Instance.GetById( "FEEDBACK_NEGATIVE_TEXT_ABCDE" );
            }
            else
            {
                feedbackText += _correctActionPossibility.action.name;
            }
        }
        
        Singleton<EventManager>.Instance.AddEventListener( PopupEvent.CLOSED, _HandlePopupClosed );
        FeedbackPopup feedbackPopupScript = Singleton<PopupManager>.Instance.openPopup( PopupName.FEEDBACK_NEGATIVE ).GetComponent< FeedbackPopup >();
        feedbackPopupScript.SetFeedbackText( feedbackIntro, feedbackText );

        _UpdateScenarioSelectionModifier( false );
        
        Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.FAIL_SCENARIO, _scenario ) );

        _ScenarioCleanup();
    }


    void _UpdateScenarioSelectionModifier( bool won )
    {
        if( won )
        {
            // The key combines the scenario id with a fixed prefix and suffix; the value is
            // overwritten rather than added to, so only the latest result counts: +1 for a win, -1
            // for a fail.
            Singleton<VarManager>.Instance.SetVar< int >( VarName.PREFIX_SCENARIO + _scenario.id + VarName.SUFFIX_SELECTION_MODIFIER, 1 );
        }
        else
        {
            Singleton<VarManager>.Instance.SetVar< int >( VarName.PREFIX_SCENARIO + _scenario.id + VarName.SUFFIX_SELECTION_MODIFIER, -1 );
        }
    }


    void _PickCorrectAction()
    {
        int highestRelevance = int.MinValue;

        foreach( ActionPossibilityVO actionPossibility in _scenario.actionPossibilities )
        {
            // Starting from int.MinValue lets the first entry set the maximum even when all
            // relevances are negative.
            if( highestRelevance < actionPossibility.relevance )
            {
                highestRelevance = actionPossibility.relevance;
            }
        }

        List< ActionPossibilityVO > actionPossibilities = new List<ActionPossibilityVO>();

        foreach( ActionPossibilityVO actionPossibility in _scenario.actionPossibilities )
        {
            // Each entry is added highestRelevance - relevance + 1 times, so the top entry appears
            // once and lower ones more often: relevances 3 and 1 give one copy and three copies, a
            // 1-in-4 against 3-in-4 draw.
            int count = highestRelevance - actionPossibility.relevance + 1;

            for( int i = 0; i < count; i++ )
            {
                actionPossibilities.Add( actionPossibility );
            }
        }


        // Uniform draw over the weighted list; the excluded upper bound keeps r a valid index.
        int r = Random.Range( 0, actionPossibilities.Count );

        _correctActionPossibility = actionPossibilities[ r ];
        _possibleActions = new List<ActionVO>();

        // Every entry whose action is not the picked action object becomes a merely possible
        // action.
        foreach( ActionPossibilityVO actionPossibility in _scenario.actionPossibilities )
        {
            if( actionPossibility.action != _correctActionPossibility.action )
            {
                _possibleActions.Add( actionPossibility.action );
            }
        }
    }


    void _InterruptBySurgeon()
    {
        _CompleteScenarioFail();
    }


    /// <summary>
    /// An ABCDE selection solves a complication; in a normal scenario it only reports
    /// ABCDE_INCORRECT and counts no error.
    /// </summary>
    void _HandleABCDE( BaseEvent e )
    {
        if( _scenario.isComplication )
        {
            _CompleteScenarioWin();
        }
        else
        {
            Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.ABCDE_INCORRECT, _scenario ) );
        }
    }


    void _HandleActionSelected( BaseEvent evt )
    {
        ActionVO action = evt.data as ActionVO;

        if( _scenario.isComplication )
        {
            // In a complication every action is reported incorrect but counts no error.
            Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.ACTION_INCORRECT, action ) );
        }
        else if( _triedActions.Contains( action ) )
        {
            Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.ACTION_ALREADY_DONE, action ) );
        }
        else if( Singleton<VarManager>.Instance.GetVar< int >( VarName.NR_OF_ERRORS ) < MAX_ERRORS )
        {
            // This is reached only while the error counter is below MAX_ERRORS; at the limit,
            // selections raise no event while the delayed fail is pending.
            _triedActions.Add( action );

            // These checks use == and List.Contains on the action objects, while IsActionCorrect
            // and IsActionPossible compare ids.
            if( action == _correctActionPossibility.action )
            {
                Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.ACTION_CORRECT, action ) );
                _CompleteScenarioWin();
            }
            else if( _possibleActions.Contains( action ) )
            {
                Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.ACTION_POSSIBLE, action ) );
            }
            else
            {
                // Tutorial mistakes are reported but not counted, so a tutorial never reaches the
                // limit.
                if ( !Singleton<TutorialManager>.Instance.hasActiveTutorial ) {

                    Singleton<VarManager>.Instance.AddToVar< int >( VarName.NR_OF_ERRORS, 1 );

                }

                Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( GameEvent.ACTION_INCORRECT, action ) );
                
                // With three errors counted, a fourth wrong action raises the counter to 4, equal
                // to MAX_ERRORS, and starts the fail.
                if( Singleton<VarManager>.Instance.GetVar< int > ( VarName.NR_OF_ERRORS ) == MAX_ERRORS )
                {
                    // The 2-second delay lets the incorrect feedback play before the fail popup; the
                    // surgeon timer stops meanwhile.
                    _paused = true;
                    // The method is invoked by name, so renaming _CompleteScenarioFail breaks this
                    // call and the IsInvoking check in _HandleGameSubstateEnabled.
                    Invoke( "_CompleteScenarioFail", 2 );
                }
            }
        }
        
        // after feedback -> scenario complete
    }


    void _HandlePopupClosed( BaseEvent evt )
    {
        // Removing itself first makes the handler run once, on the first CLOSED event after the
        // feedback popup opens.
        Singleton<EventManager>.Instance.RemoveEventListener( PopupEvent.CLOSED, _HandlePopupClosed );

        Singleton<ScenarioManager>.Instance.CompleteScenario();
    }


    void _HandleGameSubstateEnabled( BaseEvent evt )
    {
        // Only a running case that is not about to fail resumes its timer; there are no cues
        // before StartScenario or after cleanup.
        _paused = _cueControllers == null || IsInvoking( "_CompleteScenarioFail" );
    }


    void _HandleGameSubstateDisabled( BaseEvent evt )
    {
        // The timer restarts only through _HandleGameSubstateEnabled or StartScenario.
        _paused = true;
    }


    void _HandleGameFinish( BaseEvent evt )
    {
        _paused = true;
    }
}
