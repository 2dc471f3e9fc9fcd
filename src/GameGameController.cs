/*
 * Runs the play state, counting down two timers held in VarManager: an overall TIME and a
 * PATIENT_TIME. The round ends when either timer reaches zero. Enable shows the game UI
 * containers, resumes the game and registers popup, objective and minigame listeners. Disable and
 * OnDestroy undo this through _Cleanup. Running out of TIME leads to a finish message, a fade and
 * the score state, while running out of PATIENT_TIME leads to a game over message and popup. In
 * both cases this waits until game is no longer busy. The _running flag is shared by the update
 * loop and the event handlers.
 */
using UnityEngine;

public class GameGameController : GameController
{
    public Game game;
    private GameObject _gameUITop;
    private GameObject _gameUIBottom;
    /// <summary>
    /// Gates both countdowns and both end checks. It is cleared when a round ends, so each end
    /// branch runs once, and it is also cleared while a popup is open.
    /// </summary>
    private bool _running = true;

    public override void Enable(string prevStateName, object data = null)
    {
        _running = true;
        
        // Find the game UI containers in the scene
        if (_gameUITop == null)
        {
            // The references are cached after the first lookup. GameObject.Find only returns
            // active objects, and _Cleanup deactivates these containers, so a fresh lookup on a
            // later Enable would fail.
            _gameUITop = GameObject.Find("GameUITop");
        }

        if (_gameUIBottom == null)
        {
            _gameUIBottom = GameObject.Find("GameUIBottom");
        }

        _gameUITop.SetActive(true);
        _gameUIBottom.SetActive(true);

        // Hide the previous button if we are not in debug
        if (!Singleton<VarManager>.Instance.GetVar<bool>(VarName.DEBUG_MENU))
        {
            WBTools.FindChildByName(_gameUITop, "PreviousButton").SetActive(false);
        }

        game.resume();

        // These four registrations are paired with the removals in _Cleanup.
        Singleton<EventManager>.Instance.AddEventListener(PopupEvent.OPEN, _HandlePopupOpen);
        Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSED, _HandlePopupClosed);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.OBJECTIVE_COMPLETE, _HandleObjectiveComplete);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.MINIGAME_SCORE, _HandleMinigameScore);

        base.Enable(prevStateName, data);
    }

    public override void UpdateController()
    {
        // Returning here skips the countdowns and the end checks, so neither timer drains while a
        // tutorial is shown.
        if(Singleton<TutorialManager>.Instance.hasActiveTutorial)
        { // tutorials pause the game
            return;
        }

        if (_running && Singleton<VarManager>.Instance.GetVar<float>(VarName.TIME) > 0)
        {
            // Subtracting a whole frame can overshoot zero. For example, 0.01 left with a 0.016
            // frame gives -0.006, which the check below clamps to 0.
            Singleton<VarManager>.Instance.AddToVar<float>(VarName.TIME, -Time.deltaTime);
        }

        // Checked in the same frame as the decrement, so reaching zero is handled immediately.
        if (_running && Singleton<VarManager>.Instance.GetVar<float>(VarName.TIME) <= 0)
        {
            Singleton<VarManager>.Instance.SetVar<float>(VarName.TIME, 0);

            // Pause the game
            if (game != null)
            {
                game.pause();
            }

            Singleton<ScenarioManager>.Instance.StopScenario();

            // Dispatch the FINISH event
            Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.FINISH));
            Singleton<VarManager>.Instance.SetVar<bool>(VarName.GAME_OVER, true);
            _running = false;

            // If game is busy, the end sequence waits for collapseDone, and the handler
            // unsubscribes itself when it runs.
            if (game.busy)
            {
                game.collapseDone += _HandleGameDoneCollapseDone;
            }
            else
            {
                _HandleGameDoneCollapseDone();
            }
        }

        // Because _running was cleared above, a TIME expiry in this frame keeps the patient branch
        // from also firing.
        if (_running && Singleton<VarManager>.Instance.GetVar<float>(VarName.PATIENT_TIME) > 0)
        {
            Singleton<VarManager>.Instance.AddToVar<float>(VarName.PATIENT_TIME, -Time.deltaTime);
        }

        if (_running && Singleton<VarManager>.Instance.GetVar<float>(VarName.PATIENT_TIME) <= 0)
        {
            Singleton<VarManager>.Instance.SetVar<float>(VarName.PATIENT_TIME, 0);

            // Pause the game
            if (game != null)
            {
                game.pause();
            }

            Singleton<ScenarioManager>.Instance.StopScenario();

            // Dispatch the FINISH and GAME_OVER events
            Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.FINISH));
            // Unlike the time-up branch, this one also dispatches GAME_OVER.
            Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.GAME_OVER));
            Singleton<VarManager>.Instance.SetVar<bool>(VarName.GAME_OVER, true);
            _running = false;

            if (game.busy)
            {
                game.collapseDone += _HandleGameOverCollapseDone;
            }
            else
            {
                _HandleGameOverCollapseDone();
            }
        }
    }

    void OnDestroy()
    {
        _Cleanup();
    }

    public override void Disable(string prevStateName)
    {
        _Cleanup();
        base.Disable(prevStateName);
    }

    /// <summary>
    /// This can run more than once, for example from Disable and then OnDestroy. The null checks
    /// keep it working when the containers were never found or game is unset.
    /// </summary>
    private void _Cleanup()
    {
        if (_gameUITop != null)
        {
            _gameUITop.SetActive(false);
        }

        if (_gameUIBottom != null)
        {
            _gameUIBottom.SetActive(false);
        }
        
        if (game != null)
        {
            game.pause();
        }

        // Removal is skipped when the EventManager singleton does not exist.
        if (Singleton<EventManager>.exists)
        {
            Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.OPEN, _HandlePopupOpen);
            Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _HandlePopupClosed);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.OBJECTIVE_COMPLETE, _HandleObjectiveComplete);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.MINIGAME_SCORE, _HandleMinigameScore);
        }
    }

    private void _GoToScoreState()
    {
        Singleton<StateManager>.Instance.ChangeState(StateNames.SCORE);
    }

    private void _OpenGameOverPopup()
    {
        Singleton<PopupManager>.Instance.openPopup(PopupName.GAME_OVER);
    }

    private void _HandleGameDoneCollapseDone()
    {
        GameObject gameUIBottom = GameObject.Find("GameUIBottom");
        // The message is created as a child of GameUIBottom.
        UIWidget finishMessage = Singleton<ResourceManager>.Instance.InstantiageNGUIByName(gameUIBottom, ResourceNames.GAME_FINISH_MESSAGE).GetComponent<UIWidget>();

        // Set the widget to always be at the bottom
        finishMessage.bottomAnchor.target = gameUIBottom.transform;
        finishMessage.bottomAnchor.absolute = 0;
        finishMessage.topAnchor.target = gameUIBottom.transform;
        // Both edges anchor to GameUIBottom, with absolute offsets of 0 and -125.
        finishMessage.topAnchor.absolute = -125;

        game.collapseDone -= _HandleGameDoneCollapseDone;
        game.Purge("PURGE_TYPE_REMOVE");

        // Invoke calls these methods by name, so the strings must match the method names. The
        // 2-second fade starts at 3 s and the state change happens at 5 s, when the fade ends.
        Invoke("_GameDoneFadeOut", 3.0f);
        Invoke("_GoToScoreState", 5.0f);
    }

    private void _GameDoneFadeOut()
    {
        // end with fading out to dark blue
        CameraFade.FadeAll(new Color(13f / 255f, 21f / 255f, 31f / 255f), 2f);
    }

    private void _HandleGameOverCollapseDone()
    {
        GameObject gameUIBottom = GameObject.Find("GameUIBottom");
        UIWidget gameOverMessage = Singleton<ResourceManager>.Instance.InstantiageNGUIByName(gameUIBottom, ResourceNames.GAME_OVER_MESSAGE).GetComponent<UIWidget>();

        // Set the widget to always be at the bottom
        gameOverMessage.bottomAnchor.target = gameUIBottom.transform;
        gameOverMessage.bottomAnchor.absolute = 0;
        gameOverMessage.topAnchor.target = gameUIBottom.transform;
        gameOverMessage.topAnchor.absolute = -125;

        game.collapseDone -= _HandleGameOverCollapseDone;
        // Game over purges with the fall type, while the finish path uses the remove type.
        game.Purge("PURGE_TYPE_FALL");

        // The game over popup opens 3 seconds after the message appears.
        Invoke("_OpenGameOverPopup", 3.0f);
    }

    private void _HandleObjectiveComplete(BaseEvent evt)
    {
        // Completing an objective refills PATIENT_TIME to its initial value.
        Singleton<VarManager>.Instance.SetVar<float>(VarName.PATIENT_TIME, Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_PATIENT_TIME));
    }

    private void _HandleMinigameScore(BaseEvent evt)
    {
        if (_running)
        {
            float initialPatientTime = Singleton<VarManager>.Instance.GetVar<float>(VarName.INITIAL_PATIENT_TIME);
            // Worked example: with an initial time of 30, a current time of 25 and a score bonus
            // of 10, the value becomes 35 and is then clamped to 30.
            Singleton<VarManager>.Instance.AddToVar<float>(VarName.PATIENT_TIME, Singleton<VarManager>.Instance.GetVar<float>(VarName.SCORE_PATIENT_TIME));

            // Limit the patient time to the INITIAL_PATIENT_TIME
            if (Singleton<VarManager>.Instance.GetVar<float>(VarName.PATIENT_TIME) >= initialPatientTime)
            {
                Singleton<VarManager>.Instance.SetVar<float>(VarName.PATIENT_TIME, initialPatientTime);
            }
        }
    }

    private void _HandlePopupOpen(BaseEvent evt)
    {
        // An opening popup stops both countdowns and pauses the game.
        _running = false;
        game.pause();
    }

    private void _HandlePopupClosed(BaseEvent evt)
    {
        // The game resumes only when no popups remain open, so stacked popups keep it paused until
        // the last one closes.
        if (Singleton<PopupManager>.Instance.openPopupCount == 0)
        {
            _running = true;
            game.resume();
        }
    }
}
