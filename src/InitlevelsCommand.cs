/// <summary>
/// Adds eight levels to LevelManager, with indices 0 to 7 and second values rising from 0 to 77. It
/// then calls Init once all levels are in place.
/// </summary>
public class InitlevelsCommand:AbstractCommand
{
  public InitlevelsCommand()
  {

  }

  public override void Execute()
  {
    LevelManager lm = Singleton<LevelManager>.Instance;
    //Leveltypes
    lm.AddLevel(new Level(0, 0));
    lm.AddLevel(new Level(1, 1));
    lm.AddLevel(new Level(2, 6));
    lm.AddLevel(new Level(3, 14));
    lm.AddLevel(new Level(4, 26));
    lm.AddLevel(new Level(5, 40));
    lm.AddLevel(new Level(6, 57));
    lm.AddLevel(new Level(7, 77)); // Game won
    lm.Init();
  }
}
