/// <summary>
/// Popup keys passed to PopupManager.openPopup. The title screen opens PROMPT for the reset
/// question, and LOCKED_POPUP_GAME or LOCKED_POPUP_MENU for locked play and code entry. Each value
/// equals its field name.
/// </summary>
public class PopupName
{
    public static string FEEDBACK = "FEEDBACK";
    public static string FEEDBACK_POSITIVE = "FEEDBACK_POSITIVE";
    public static string FEEDBACK_NEGATIVE = "FEEDBACK_NEGATIVE";
    public static string TIME_UP = "TIME_UP";
    public static string LEVEL_UP = "LEVEL_UP";
    public static string PROMPT = "PROMPT";
    public static string GAME_OVER = "GAME_OVER";
    public static string PAUSE = "PAUSE";
    public static string LOCKED_POPUP_GAME = "LOCKED_POPUP_GAME";
    public static string LOCKED_POPUP_MENU = "LOCKED_POPUP_MENU";
    public static string UNLOCK_POPUP = "UNLOCK_POPUP";
    public static string VALID_CODE_POPUP = "VALID_CODE_POPUP";
    public static string INVALID_CODE_POPUP = "INVALID_CODE_POPUP";
}
