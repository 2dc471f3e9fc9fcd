/*
 * Loads save.wb, logging only when Load returns true. A failed load is passed over without a
 * message. It then registers five save events with SaveDataManager: the win and fail scenario game
 * events and the three saved vars.
 */
using UnityEngine;

public class LoadSaveDataCommand:AbstractCommand
{
  public LoadSaveDataCommand()
  {
  }

  public override void Execute()
  {
    if (Singleton<SaveDataManager>.Instance.Load("save.wb"))
    {
      UnityEngine.Debug.Log("Savedata loaded!");
    }

    Singleton<SaveDataManager>.Instance.RegisterSaveEvent(GameEvent.WIN_SCENARIO); 
    Singleton<SaveDataManager>.Instance.RegisterSaveEvent(GameEvent.FAIL_SCENARIO); 

    Singleton<SaveDataManager>.Instance.RegisterSaveEvent(VarName.EXPERIENCE); 
    Singleton<SaveDataManager>.Instance.RegisterSaveEvent(VarName.LOCKED); 
    Singleton<SaveDataManager>.Instance.RegisterSaveEvent(VarName.HIGHSCORE); 
  }
}
