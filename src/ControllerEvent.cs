/// <summary>
/// A BaseEvent subtype whose ENABLE and DISABLE strings give the lowercase event types "enable" and
/// "disable".
/// </summary>
public class ControllerEvent : BaseEvent
{
    public ControllerEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
    {
    }

    public static string ENABLE = "enable";
    public static string DISABLE = "disable";
};
