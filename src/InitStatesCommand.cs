/*
 * Creates the six state controllers as components on one shared GameObject and registers each with
 * the flow controller under its state name. Both objects come from the constructor and must be
 * non-null when Execute runs. When the GameObject is active, AddComponent makes Unity run the new
 * component's Awake at once, which is where DebugStateController sets its own state name.
 */
using UnityEngine;

public class InitStatesCommand:AbstractCommand
{
  private GameObject _componentParent;
  private StateManagerFlowController _stateManagerFlowController;

  public InitStatesCommand(GameObject componentParent, StateManagerFlowController stateManagerFlowController)
  {
    _componentParent = componentParent;
    _stateManagerFlowController = stateManagerFlowController;
  }

  public override void Execute()
  {
    _stateManagerFlowController.AddStateController(StateNames.TUTORIAL, _componentParent.AddComponent<TutorialStateController>());
    _stateManagerFlowController.AddStateController(StateNames.TITLE, _componentParent.AddComponent<TitleStateController>());
    _stateManagerFlowController.AddStateController(StateNames.GAME, _componentParent.AddComponent<GameStateController>());
    _stateManagerFlowController.AddStateController(StateNames.RESTART, _componentParent.AddComponent<RestartStateController>());
    _stateManagerFlowController.AddStateController(StateNames.SCORE, _componentParent.AddComponent<ScoreStateController>());
    _stateManagerFlowController.AddStateController(StateNames.DEBUG, _componentParent.AddComponent<DebugStateController>());
  }
}
