/// <summary>
/// Turns state changes into events. Enable dispatches a ControllerEvent named by the state
/// machine's current state plus ControllerEvent.ENABLE. Disable dispatches one named by
/// prevStateName plus ControllerEvent.DISABLE. Both events carry the current state. Both methods
/// need stateFlowController to be a StateMachineFlowController, and they dispatch nothing when no
/// EventManager exists.
/// </summary>
public class GameController : StateController
{

  public GameController()
  {
  }

  public override void Enable(string prevStateName, object data = null)
  {
    StateMachineFlowController stateMachineFlowController = stateFlowController as StateMachineFlowController;
    if (Singleton<EventManager>.exists)
    {
      Singleton<EventManager>.Instance.DispatchEvent(new ControllerEvent(stateMachineFlowController.stateMachine.state + ControllerEvent.ENABLE, stateMachineFlowController.stateMachine.state));
    }
  }

  public override void Disable(string prevStateName)
  {
    StateMachineFlowController stateMachineFlowController = stateFlowController as StateMachineFlowController;
    if (Singleton<EventManager>.exists)
    {
      Singleton<EventManager>.Instance.DispatchEvent(new ControllerEvent(prevStateName + ControllerEvent.DISABLE, stateMachineFlowController.stateMachine.state));
    }
  }
}
