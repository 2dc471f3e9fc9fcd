/// <summary>
/// Holds the event type names for the event manager as static strings, and GameEvent instances that
/// carry one of them with optional data and an optional StatisticVO. Listeners compare the string
/// value, not the field name.
/// </summary>
public class GameEvent : BaseEvent
{
	//artifacts & global events
	public static string START_GAME = "GAME_START";
	/// <summary>
	/// START_GAME and these two hold values that differ from their field names ("GAME_START",
	/// "GAME_END", "GAME_GAME_OVER"), and listeners match on those values.
	/// </summary>
	public static string END_GAME = "GAME_END";
	public static string GAME_OVER = "GAME_GAME_OVER";
	public static string QUIT_GAME = "QUIT_GAME";
    public static string NEXT = "NEXT";
    public static string PREVIOUS = "PREVIOUS";

	public static string SHOW_TOWER = "SHOW_TOWER";
    public static string HIDE_TOWER = "HIDE_TOWER";
    public static string FINISH = "FINISH";
    public static string SHOW_TOWER_ACTOR = "SHOW_TOWER_ACTOR";
    public static string HIDE_TOWER_ACTOR = "HIDE_TOWER_ACTOR";

	public static string ACTION_SELECTED = "ACTION_SELECTED";
	public static string ACTION_NO_SCENARIO = "ACTION_NO_SCENARIO";
    public static string ACTION_ALREADY_DONE = "ACTION_ALREADY_DONE";
	public static string ACTION_CORRECT = "ACTION_CORRECT";
	public static string ACTION_POSSIBLE = "ACTION_POSSIBLE";
	public static string ACTION_CORRECT_OUT_OF_ORDER = "ACTION_CORRECT_OUT_OF_ORDER";
    public static string ACTION_POSSIBLE_OUT_OF_ORDER = "ACTION_POSSIBLE_OUT_OF_ORDER";
	public static string ACTION_INCORRECT = "ACTION_INCORRECT";

	public static string START_SCENARIO = "START_SCENARIO";
	public static string END_SCENARIO = "END_SCENARIO";
	/// <summary>
	/// Game listens for these two to count scenario outcomes and recheck the grid.
	/// </summary>
	public static string WIN_SCENARIO = "WIN_SCENARIO";
	public static string FAIL_SCENARIO = "FAIL_SCENARIO";

    public static string START_COMPLICATION = "START_COMPLICATION";
    public static string END_COMPLICATION = "END_COMPLICATION";

    /// <summary>
    /// Game dispatches MATCH_MADE with the MatchStruct as its data.
    /// </summary>
    public static string MATCH_MADE = "MATCH_MADE";
    public static string MATCH_CHECK = "MATCH_CHECK";

    public static string ABCDE_SELECTED = "ABCDE_SELECTED";
    public static string ABCDE_CORRECT = "ABCDE_CORRECT";
    public static string ABCDE_NO_SCENARIO = "ABCDE_NO_SCENARIO";
    public static string ABCDE_INCORRECT = "ABCDE_INCORRECT";

    /// <summary>
    /// Dispatched alongside MATCH_MADE with the same MatchStruct.
    /// </summary>
    public static string MINIGAME_SCORE = "MINIGAME_SCORE";

    public static string FORCE_OBJECTIVE = "FORCE_OBJECTIVE";
	public static string OBJECTIVE_STARTED = "OBJECTIVE_STARTED";
	public static string OBJECTIVE_ENDED = "OBJECTIVE_ENDED";
	public static string OBJECTIVE_UPDATED = "OBJECTIVE_UPDATED";
	public static string OBJECTIVE_FAILED = "OBJECTIVE_FAILED";
	public static string OBJECTIVE_COMPLETE = "OBJECTIVE_COMPLETE";

    public static string SURGEON_TALK_ANGRY = "SURGEON_TALK_ANGRY";
    public static string SURGEON_TALK_NEUTRAL = "SURGEON_TALK_NEUTRAL";
    public static string SURGEON_TALK_POSITIVE = "SURGEON_TALK_POSITIVE";
    public static string SURGEON_TALK_START = "SURGEON_TALK_START";
    public static string SURGEON_TALK_STOP = "SURGEON_TALK_STOP";

	public static string TUTORIAL_COMPLETE = "TUTORIAL_COMPLETE";
	public static string TUTORIAL_STARTED = "TUTORIAL_STARTED";

	public static string SHOW_GAME_TUTORIAL_OVERLAY = "SHOW_GAME_TUTORIAL_OVERLAY";
    public static string HIDE_GAME_TUTORIAL_OVERLAY = "HIDE_GAME_TUTORIAL_OVERLAY";

    public static string TOWER_OPENED = "TOWER_OPENED"; // this is different from SHOW_TOWER as it indicates tower has openned rather than popup
    public static string TOWER_CLOSED = "TOWER_CLOSED"; // different from HIDE_TOWER - this indicates tower has finished closing

    public static string ACTOR_OPENED = "ACTOR_OPENED"; // this indicates characters have opened
    public static string ACTOR_CLOSED = "ACTOR_CLOSED"; // this indicates characters have closed

    public static string PART_OPENED = "PART_OPENED"; // this indicates the human body part has opened
    public static string PART_CLOSED = "PART_CLOSED"; // this indicates the human body part has has closed


    /// <summary>
    /// Only the constructor sets it; null unless a StatisticVO is passed.
    /// </summary>
    public StatisticVO statistic
    {
        get;
        private set;
    }

	/// <summary>
	/// Data and statistic default to null, so a bare type string is enough to build an event.
	/// </summary>
	public GameEvent ( string eventTypeIn, object dataIn = null, StatisticVO statisticIn = null ) : base ( eventTypeIn, dataIn )
	{
		statistic = statisticIn;
	}

    /// <summary>
    /// Static initializers run in text order, so this array must stay below the fields it reads or
    /// its entries would be null. It copies their values once, so reassigning a field later does
    /// not change it.
    /// </summary>
    public static string[] AVAILABLE_VALUES = new string[] {
        GameEvent.NEXT,
        GameEvent.PREVIOUS,
        GameEvent.ABCDE_SELECTED,
        GameEvent.SHOW_TOWER,
        GameEvent.HIDE_TOWER,
        GameEvent.HIDE_TOWER_ACTOR
	};
}
