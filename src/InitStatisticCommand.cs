/// <summary>
/// Tells StatisticManager which game events to track, then initializes it. Events are grouped by
/// the registration method used: scenario start and end, ABCDE complication results, action
/// outcomes, tower and actor open and close, and objective lifecycle. Init is called only after
/// every registration.
/// </summary>
public class InitStatisticCommand:AbstractCommand
{
  public InitStatisticCommand()
  {
  }

  public override void Execute()
  {
    // Only the scenario start and end events use the plain RegisterStatistic; every other event
    // goes through a category-specific method.
    Singleton<StatisticManager>.Instance.RegisterStatistic(GameEvent.START_SCENARIO);
    Singleton<StatisticManager>.Instance.RegisterStatistic(GameEvent.END_SCENARIO);

    Singleton<StatisticManager>.Instance.RegisterComplicationStatistic(GameEvent.ABCDE_CORRECT);
    Singleton<StatisticManager>.Instance.RegisterComplicationStatistic(GameEvent.ABCDE_INCORRECT);
    Singleton<StatisticManager>.Instance.RegisterComplicationStatistic(GameEvent.ABCDE_NO_SCENARIO);

    Singleton<StatisticManager>.Instance.RegisterActionStatistic(GameEvent.ACTION_NO_SCENARIO);
    Singleton<StatisticManager>.Instance.RegisterActionStatistic(GameEvent.ACTION_ALREADY_DONE);
    Singleton<StatisticManager>.Instance.RegisterActionStatistic(GameEvent.ACTION_CORRECT);
    Singleton<StatisticManager>.Instance.RegisterActionStatistic(GameEvent.ACTION_POSSIBLE);
    Singleton<StatisticManager>.Instance.RegisterActionStatistic(GameEvent.ACTION_INCORRECT);

    Singleton<StatisticManager>.Instance.RegisterTowerStatistic(GameEvent.TOWER_OPENED);
    Singleton<StatisticManager>.Instance.RegisterTowerStatistic(GameEvent.TOWER_CLOSED);

    Singleton<StatisticManager>.Instance.RegisterActorStatistic(GameEvent.ACTOR_OPENED);
    Singleton<StatisticManager>.Instance.RegisterActorStatistic(GameEvent.ACTOR_CLOSED);

    Singleton<StatisticManager>.Instance.RegisterObjectiveStatistic(GameEvent.OBJECTIVE_STARTED);
    Singleton<StatisticManager>.Instance.RegisterObjectiveStatistic(GameEvent.OBJECTIVE_COMPLETE);
    Singleton<StatisticManager>.Instance.RegisterObjectiveStatistic(GameEvent.OBJECTIVE_FAILED);
    Singleton<StatisticManager>.Instance.RegisterObjectiveStatistic(GameEvent.OBJECTIVE_UPDATED);
    Singleton<StatisticManager>.Instance.RegisterObjectiveStatistic(GameEvent.OBJECTIVE_ENDED);

    // Init comes after all Register calls in this method, so new registrations belong above it.
    Singleton<StatisticManager>.Instance.Init();
  }
}
