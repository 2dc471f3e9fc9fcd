/*
 * Holds the string keys under which game, level, score, time, debug and scenario values are stored
 * in VarManager. Some keys also serve as event types: the title screen listens for LOCKED and
 * EXPERIENCE using the same strings.
 */
using UnityEngine;

public class VarName
{
    //Game variables
    public static string LOCKED = "LOCKED";
    public static string PAUSE = "PAUSE";
    public static string GAME_OVER = "GAME_OVER";

    //Level and scenario variables
    public static string VIRTUAL_LEVEL = "VIRTUAL_LEVEL";
    /// <summary>
    /// The title screen starts play only when LEVEL equals VIRTUAL_LEVEL, and the tutorial copies
    /// VIRTUAL_LEVEL into TUTORIAL_LEVEL.
    /// </summary>
    public static string LEVEL = "LEVEL";
    public static string TUTORIAL_LEVEL = "TUTORIAL_LEVEL";
    public static string SURGEON_TEXT = "SURGEON_TEXT";
    public static string SMOKE = "SMOKE";
    public static string NR_OF_BLOCKS = "NR_OF_BLOCKS";

    //Score and statistic variables
    public static string SCORE = "SCORE";
    public static string HIGHSCORE = "HIGHSCORE";
    public static string MULTIPLIER = "MULTIPLIER";
    public static string MULTIPLIER_PROGRESS = "MULTIPLIER_PROGRESS";
    public static string NR_OF_ERRORS = "NR_OF_ERRORS";

    //Time variables
    public static string TIME = "TIME";
    public static string PATIENT_TIME = "PATIENT_TIME";
    public static string INITIAL_PATIENT_TIME = "INITIAL_PATIENT_TIME";
    public static string SCORE_PATIENT_TIME = "SCORE_PATIENT_TIME";
    public static string INITIAL_TIME = "INITIAL_TIME";
    public static string OBJECTIVE_TIME = "OBJECTIVE_TIME";
    public static string INITIAL_OBJECTIVE_TIME = "INITIAL_OBJECTIVE_TIME";
    public static string OBJECTIVE_POINTS = "OBJECTIVE_POINTS";

    //Debug variables
    public static string DEBUG_MODE = "DEBUG_MODE";
    public static string DEBUG_MENU = "DEBUG_MENU";
    public static string DEBUG_FAST_SCENARIOS = "DEBUG_FAST_SCENARIOS";

    //Scenario and rating variables
    public static string PREFIX_SCENARIO = "SCENARIO_";
    public static string SUFFIX_SELECTION_MODIFIER = "_SELECTION_MODIFIER";
    public static string EXPERIENCE = "EXPERIENCE";
    public static string EXPERIENCE_PER_SCENARIO = "EXPERIENCE_PER_SCENARIO";
    public static string SCENARIOS_COMPLETED = "SCENARIOS_COMPLETED";
    public static string SCENARIOS_FAILED = "SCENARIOS_FAILED";

    //Flag for developer use
    public static string ALLOW_RESET = "ALLOW_RESET";

    /// <summary>
    /// Lists only four of the keys and must stay below them, because static initializers run in
    /// order and an earlier placement would store nulls.
    /// </summary>
    public static string[] AVAILABLE_VALUES = { SCORE, MULTIPLIER, TIME, HIGHSCORE };
}
