/// <summary>
/// Two state name strings, "game_tower" and "game_game", kept separate from StateNames.
/// </summary>
public class GameStateNames
{
    public static string TOWER = "game_tower";
    public static string GAME = "game_game";
}
