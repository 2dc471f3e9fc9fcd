/// <summary>
/// BaseEvent subtype naming the event types for popup requests, opening, closing and yes/no
/// prompts, each a string used as the dispatch key.
/// </summary>
public class PopupEvent : BaseEvent
{
	public static string REQUEST_OPEN = "REQUEST_OPEN";
	public static string CLOSE_TOP_POPUP = "CLOSE_TOP_POPUP";
	public static string OPEN = "OPEN";
	public static string CLOSED = "CLOSED";
	public static string CLOSE = "CLOSE";

	public static string OPEN_PROMPT = "OPEN_PROMPT";
	public static string YES = "PROMPT_YES";
	public static string NO = "PROMPT_NO";
	public static string POPUP_OPENED = "POPUP_OPENED";

	public PopupEvent (string eventTypeIn, object dataIn = null) : base (eventTypeIn, dataIn)
	{
	}

}
