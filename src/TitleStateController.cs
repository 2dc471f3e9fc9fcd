/*
 * Runs the title screen state. On load it fades in from black and wires the start, submit code and
 * info buttons, and it shows the reset and debug buttons only when their flags are set. Two
 * listeners keep the screen current: the level name follows EXPERIENCE and the submit-code versus
 * info buttons follow LOCKED, with each string used as both a variable name and an event type.
 * Disable removes every subscription that _OnStateLoaded makes, so the two must change together.
 */
using UnityEngine;

public class TitleStateController : LapCholStateController {

    private UILabel _scenarioLabel;
    private UILabel _levelLabel;
    private UIDelegateButton _startButton;
    private UIDelegateButton _resetDataButton;
    private UIDelegateButton _submitCodeButton;
    private UIDelegateButton _debugButton;
    private UIDelegateButton _infoButton;

    private void Awake() {
        _stateName = StateNames.TITLE;
    }

    public override void Enable(string prevStateName, object data) {
        base.Enable(prevStateName, data);

        // Entering the title screen always switches debug mode off, whatever state came before.
        Singleton<VarManager>.Instance.SetVar<bool>(VarName.DEBUG_MODE, false);
    }

    public override void Disable(string prevStateName) {
        base.Disable(prevStateName);

        _startButton.Release -= _HandleStartClicked;
        _submitCodeButton.Release -= _HandleSubmitCodeClicked;
        _infoButton.Release -= _HandleInfoClicked;

        // The reset and debug buttons are wired only when their flags were on at load, so
        // otherwise they stay null here.
        if(_resetDataButton != null) {
            _resetDataButton.Release -= _HandleResetClicked;
        }
        if (_debugButton != null) {
            _debugButton.Release -= _HandleDebugClicked;
        }

        // Listeners are removed only when the EventManager singleton exists, so Disable never goes
        // through Instance when there is none.
        if (Singleton<EventManager>.exists) {
            Singleton<EventManager>.Instance.RemoveEventListener(VarName.EXPERIENCE, _HandleExperienceChanged);
            Singleton<EventManager>.Instance.RemoveEventListener(VarName.LOCKED, _HandleLockedChanged);
        }
    }

    protected override void _OnStateLoaded() {
        // Snaps to opaque black and then fades to transparent over half a second, which makes the
        // screen fade in.
        CameraFade.FadeAll(Color.black, 0.0f);
        CameraFade.FadeAll(new Color(0, 0, 0, 0), 0.5f);

        // AddMissingComponent adds a UIDelegateButton only if the found object lacks one;
        // GameObject.Find returns only active objects.
        _startButton = GameObject.Find("StartGameButton").AddMissingComponent<UIDelegateButton>();
        _startButton.Release += _HandleStartClicked;

        if(Singleton<VarManager>.Instance.GetVar<bool>(VarName.ALLOW_RESET)) {
            _resetDataButton = GameObject.Find("ResetDataButton").AddMissingComponent<UIDelegateButton>();
            _resetDataButton.Release += _HandleResetClicked;
        } else {
            GameObject.Find("ResetDataButton").SetActive(false);
        }

        _submitCodeButton = GameObject.Find("UI Root/GUI/SubmitCodeButton").AddMissingComponent<UIDelegateButton>();
        _submitCodeButton.Release += _HandleSubmitCodeClicked;

        _infoButton = GameObject.Find("UI Root/GUI/InfoButton").AddMissingComponent<UIDelegateButton>();
        _infoButton.Release += _HandleInfoClicked;

        if(Singleton<VarManager>.Instance.GetVar<bool>(VarName.DEBUG_MENU)) {
            _debugButton = GameObject.Find("DebugButton").AddMissingComponent<UIDelegateButton>();
            _debugButton.Release += _HandleDebugClicked;
        } else {
            GameObject.Find("DebugButton").SetActive(false);
        }

        Singleton<EventManager>.Instance.AddEventListener(VarName.EXPERIENCE, _HandleExperienceChanged);
        // Called once with null so the label is set right away; the handler ignores its argument.
        _HandleExperienceChanged(null); 

        Singleton<EventManager>.Instance.AddEventListener(VarName.LOCKED, _HandleLockedChanged);
        _HandleLockedChanged(null);
    }

    private void _HandleLockedChanged(BaseEvent e) {
        // Exactly one of the two buttons is visible: submit code when LOCKED is true, info when it
        // is false.
        _submitCodeButton.gameObject.SetActive(Singleton<VarManager>.Instance.GetVar<bool>(VarName.LOCKED));
        _infoButton.gameObject.SetActive(!Singleton<VarManager>.Instance.GetVar<bool>(VarName.LOCKED));
    }

    private void _HandleExperienceChanged(BaseEvent e) {
        int level = Singleton<LevelManager>.Instance.currentLevel.index;

        // The text id is LEVEL_NAME_ plus the current level index, so index 2 gives
        // "LEVEL_NAME_2".
        GameObject.Find("LevelName").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.GetById(LanguageID.LEVEL_NAME_ + level);
    }

    private void _HandleStartClicked(object data) {
        int currentLevel = Singleton<VarManager>.Instance.GetVar<int>(VarName.LEVEL);
        int virtualLevel = Singleton<VarManager>.Instance.GetVar<int>(VarName.VIRTUAL_LEVEL);

        // Play starts only when LEVEL equals VIRTUAL_LEVEL; for example, LEVEL 3 with
        // VIRTUAL_LEVEL 2 opens the locked popup with type "START" instead.
        if (currentLevel == virtualLevel) {
            Singleton<StateManager>.Instance.ChangeState(StateNames.GAME);
        } else {
            GameObject popupObject = Singleton<PopupManager>.Instance.openPopup(PopupName.LOCKED_POPUP_GAME);
            LockedPopupGame popup = popupObject.GetComponent<LockedPopupGame>();
            popup.SetType("START");
        }
    }

    private void _HandleSubmitCodeClicked(object data) {
        Singleton<PopupManager>.Instance.openPopup(PopupName.LOCKED_POPUP_MENU);
    }

    private void _HandleInfoClicked(object data) {
        Application.OpenURL(Singleton<SettingsManager>.Instance.moreInfoURL);
    }

    private void _HandleResetClicked(object data) {
        GameObject popupObject = Singleton<PopupManager>.Instance.openPopup(PopupName.PROMPT);
        LapCholPromptPopup popup = popupObject.GetComponent<LapCholPromptPopup>();
        // The confirm handler unsubscribes itself on its first call, so later raises of this
        // popup's event do not reach it.
        popup.confirm += _HandleResetConfirm;
        popup.Init(LanguageManager.Gets(LanguageID.RESET_DATA_INTRO), LanguageManager.Gets(LanguageID.RESET_DATA_TEXT), LanguageManager.Gets(LanguageID.YES), LanguageManager.Gets(LanguageID.NO));
    }

    private void _HandleDebugClicked(object data) {
        Singleton<StateManager>.Instance.ChangeState(StateNames.DEBUG);
    }

    private void _HandleResetConfirm(LapCholPromptPopup popup, bool confirm) {
        popup.confirm -= _HandleResetConfirm;
        if (confirm) {
            // Only a confirmed prompt resets the stored variables; declining leaves them
            // unchanged.
            Singleton<VarManager>.Instance.Reset();
        }
    }
}
