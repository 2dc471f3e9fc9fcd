/// <summary>
/// Initializes SaveDataManager and then registers vars with it: experience, the locked flag, high
/// score, and one selection-modifier var per scenario. That last name is built as prefix + scenario
/// id + suffix, exactly as InitVarsCommand builds it.
/// </summary>
public class InitSaveDataCommand:AbstractCommand
{
  public InitSaveDataCommand()
  {
  }

  public override void Execute()
  {
    Singleton<SaveDataManager>.Instance.Init();
    
    Singleton<SaveDataManager>.Instance.RegisterVar(VarName.EXPERIENCE); 
    Singleton<SaveDataManager>.Instance.RegisterVar(VarName.LOCKED); 
    Singleton<SaveDataManager>.Instance.RegisterVar(VarName.HIGHSCORE); 

    foreach (ScenarioVO scenario in Singleton<GameManager>.Instance.model.scenarios)
    {
      Singleton<SaveDataManager>.Instance.RegisterVar(VarName.PREFIX_SCENARIO + scenario.id + VarName.SUFFIX_SELECTION_MODIFIER);
    }

    
  }
}
