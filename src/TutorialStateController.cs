/*
 * Runs the tutorial state. On load it records the virtual level as the tutorial level, shows that
 * level's tutorial text and wires the start button, which enters the game state. Disable removes
 * that button subscription.
 */
using UnityEngine;

public class TutorialStateController : LapCholStateController
{
	private UIDelegateButton _startButton;
    private UILabel _tutorialText;

    private void Awake() {
        _stateName = StateNames.TUTORIAL;
    }

    protected override void _OnStateLoaded() {
        Singleton<VarManager>.Instance.SetVar<int>(VarName.TUTORIAL_LEVEL, Singleton<VarManager>.Instance.GetVar<int>(VarName.VIRTUAL_LEVEL));

        _startButton = GameObject.Find("StartGameButton").AddMissingComponent<UIDelegateButton>();
        _startButton.Release += _HandleStartClicked;

        _tutorialText = GameObject.Find("TutorialText").GetComponent<UILabel>();
        // The text id is TUTORIAL_ plus the virtual level index, so index 4 gives "TUTORIAL_4".
        _tutorialText.text = Singleton<LanguageManager>.Instance.GetById(LanguageID.TUTORIAL_ + Singleton<LevelManager>.Instance.virtualCurrentLevel.index);
    }

	public override void Disable (string prevStateName)
	{
        base.Disable(prevStateName);

        _startButton.Release -= _HandleStartClicked;
	}
	
	private void _HandleStartClicked(object data)
	{
        Singleton<StateManager>.Instance.ChangeState(StateNames.GAME);
	}
}
