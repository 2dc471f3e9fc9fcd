/// <summary>
/// This command creates and registers the vars for the entire game.
/// </summary>
public class InitVarsCommand:AbstractCommand
{
  public InitVarsCommand()
  {
  }

  public override void Execute()
  {
    // LOCKED, EXPERIENCE and HIGHSCORE are also registered with SaveDataManager in
    // InitSaveDataCommand; the values here are their defaults.
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData <bool>(VarName.LOCKED, true));
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData <bool>(VarName.PAUSE, false));
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData <bool>(VarName.GAME_OVER, false));

    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.VIRTUAL_LEVEL, 0));
    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.LEVEL, 0));
    // -1 sits below every level index, which start at 0.
    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.TUTORIAL_LEVEL, -1));//Level at which the last tutorial was played

    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.EXPERIENCE, 0));
    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.EXPERIENCE_PER_SCENARIO, 1));

    // DebugStateController sets DEBUG_MODE to true when that state is enabled.
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData <bool>(VarName.DEBUG_MODE, false));
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData <bool>(VarName.DEBUG_MENU, false));
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData <bool>(VarName.DEBUG_FAST_SCENARIOS, false));
    
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData <bool>(VarName.ALLOW_RESET, false));

    // AudioCueController reads var events as VarEvent<float>, so only float vars such as SMOKE or
    // the actor outputs below fit its RegisterAudio.
    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.SMOKE, 0f));

    Singleton<VarManager>.Instance.RegisterVar<string>(new VarData <string>(VarName.SURGEON_TEXT, string.Empty));
    // Five matches the five block prefabs registered in InitResourcesCommand, but the two counts
    // are set separately.
    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.NR_OF_BLOCKS, 5));

    //Timers
    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.TIME, 0f));

    // Each timer is a pair: a running float starting at 0 and an INITIAL_ value. The initial
    // values are 60 for TIME, 15 for PATIENT_TIME and 10 for OBJECTIVE_TIME.
    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.INITIAL_TIME, 60f));

    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.PATIENT_TIME, 0f));

    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.INITIAL_PATIENT_TIME, 15f));

    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.SCORE_PATIENT_TIME, 3f));

    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.OBJECTIVE_TIME, 0f));

    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.INITIAL_OBJECTIVE_TIME, 10f));

    //**********************SCORE VARS*****************************
    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.SCENARIOS_COMPLETED, 0));

    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.SCENARIOS_FAILED, 0));

    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.OBJECTIVE_POINTS, 1000));

    // MULTIPLIER starts at 1, not 0, and its float progress starts at 0.
    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.MULTIPLIER, 1));

    Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(VarName.MULTIPLIER_PROGRESS, 0f));

    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.SCORE, 0));

    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.HIGHSCORE, 0));

    Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.NR_OF_ERRORS, 0));

    
    foreach (ActorVO actor in Singleton<GameManager>.Instance.model.actors)
    {
      foreach (OutputVO output in actor.outputs)
      {
        // Each actor output gets a float var named by its type and starting at its defaultValue
        // from the model.
        Singleton<VarManager>.Instance.RegisterVar<float>(new VarData <float>(output.type, output.defaultValue));
      }
    }

    foreach (ScenarioVO scenario in Singleton<GameManager>.Instance.model.scenarios)
    {
      // Per-scenario int var starting at 0. InitSaveDataCommand builds the same name to register
      // it for saving, so the two must change together.
      Singleton<VarManager>.Instance.RegisterVar<int>(new VarData <int>(VarName.PREFIX_SCENARIO + scenario.id + VarName.SUFFIX_SELECTION_MODIFIER, 0));
    }
  }
}
