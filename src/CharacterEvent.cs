/// <summary>
/// An event with a type string and optional data, both passed straight to BaseEvent.
/// </summary>
public class CharacterEvent : BaseEvent
{
    public CharacterEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
    { 
    }
};
