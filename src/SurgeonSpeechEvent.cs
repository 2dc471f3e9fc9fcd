using UnityEngine;

/// <summary>
/// Carries a priority and optional subtitle text; the base event data is always null.
/// </summary>
public class SurgeonSpeechEvent : BaseEvent
{
    /*
    	Singleton Event Indicating the surgeon either starts talking, or has stopped talking.
        This Even is normally triggered from the Tower as a response (to stopping)
    */
    
    public const string SURGEON_SPEECH = "SURGEON_SPEECH";

    public int priority;
    public string text;  //so we can add a subtitle if need be

    /// <summary>
    /// The event type is passed in rather than fixed to SURGEON_SPEECH.
    /// </summary>
    public SurgeonSpeechEvent ( string eventType, int priorityIn, string textIn ) : base ( eventType, null )
    { 
        priority = priorityIn;
        this.text = textIn;
    }
}
