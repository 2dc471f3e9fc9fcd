/*
 * Event with only a type string and no data, using the two tutorial type constants declared here.
 */
using UnityEngine;

public class TutorialEvent : BaseEvent
{
    /*
        Events for the Tutorial Process
    */
    
    public const string SHOW_CONTINUE_BUTTON = "SHOW_CONTINUE_BUTTON";
    public const string CONTINUE_TUTORIAL = "CONTINUE_TUTORIAL";

    public TutorialEvent ( string eventType ) : base ( eventType, null )
    { 

    }
}
