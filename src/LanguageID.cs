using UnityEngine;

public class LanguageID : MonoBehaviour
{
    //IDs that can be generated (with a suffix consisting of a generated number)
    /// <summary>
    /// Ids ending in an underscore are prefixes; a number is appended at runtime, for example
    /// "SURGEON_RANDOM_TEXT_" plus 1.
    /// </summary>
    public const string LEVEL_NAME_ = "LEVEL_NAME_";
    public const string SCORE_STATE_NO_FAILED_SCENARIOS_MESSAGE = "SCORE_STATE_NO_FAILED_SCENARIOS_MESSAGE";
    public const string SCORE_STATE_FEEDBACK_1 = "SCORE_STATE_FEEDBACK_1";
    public const string SCORE_STATE_FEEDBACK_2 = "SCORE_STATE_FEEDBACK_2";
    public const string SCORE_STATE_FEEDBACK_3 = "SCORE_STATE_FEEDBACK_3";
    public const string TUTORIAL_ = "TUTORIAL_";
    /// <summary>
    /// Infix rather than prefix: text is placed on both sides of "_TUTORIAL_" to form the full id.
    /// </summary>
    public const string _TUTORIAL_TEXT_ = "_TUTORIAL_";

    //textID's specified in the CSV as [UPPER_CASE_NAME] = textID
    public const string RESET_DATA_INTRO = "RESET_DATA_INTRO";
    public const string RESET_DATA_TEXT = "RESET_DATA_TEXT";
    public const string YES = "YES";
    public const string NO = "NO";

    public const string NEXT = "NEXT";

    public const string FEEDBACK_POSITIVE_INTRO = "FEEDBACK_POSITIVE_INTRO";
    public const string FEEDBACK_POSITIVE_TEXT_ABCDE = "FEEDBACK_POSITIVE_TEXT_ABCDE";
    public const string FEEDBACK_POSITIVE_TEXT = "FEEDBACK_POSITIVE_TEXT";

    public const string FEEDBACK_NEGATIVE_INTRO = "FEEDBACK_NEGATIVE_INTRO";
    public const string FEEDBACK_NEGATIVE_TEXT = "FEEDBACK_NEGATIVE_TEXT";
    public const string FEEDBACK_NEGATIVE_TEXT_ABCDE = "FEEDBACK_NEGATIVE_TEXT_ABCDE";

    public const string SURGEON_RANDOM_TEXT_ = "SURGEON_RANDOM_TEXT_";
    public const string SURGEON_PAUSE_SCENARIO_TEXT = "SURGEON_PAUSE_SCENARIO_TEXT";
    public const string SURGEON_PAUSE_NO_SCENARIO_TEXT = "SURGEON_PAUSE_NO_SCENARIO_TEXT";
    public const string OBJECTIVE_ADD_TEXT = "OBJECTIVE_ADD_TEXT";
    public const string OBJECTIVE_SUBSTRACT_TEXT = "OBJECTIVE_SUBSTRACT_TEXT";
    public const string OBJECTIVE_NEUTRAL_TEXT = "OBJECTIVE_NEUTRAL_TEXT";

    /// <summary>
    /// Spelled "LOGING_IN"; the value must stay as the language file has it.
    /// </summary>
    public const string LOGING_IN = "LOGING_IN";
    public const string LOGIN_ERROR = "LOGIN_ERROR";
}
