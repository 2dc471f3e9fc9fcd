/// <summary>
/// BaseEvent subtype that adds a CLICK type constant and is otherwise identical.
/// </summary>
public class GuiEvent : BaseEvent
{
	public static string CLICK = "CLICK";

	public GuiEvent (string eventTypeIn, object dataIn = null) : base (eventTypeIn, dataIn)
	{
	}
}
