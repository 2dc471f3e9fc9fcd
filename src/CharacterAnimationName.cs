public class CharacterAnimationName
{
    //Animation name as specified in the 'Legacy' animation export pane
    public const string IDLE = "Idle";
    /// <summary>
    /// These must match the legacy clip names exactly, including case.
    /// </summary>
    public const string TALKING = "Talking";
    public const string BLINK = "Blink";

    //Suffices defined on the surgeon objects to load an animation
    public const string MOOD_SUFFIX_NEUTRAL = "Neutral";
    /// <summary>
    /// A suffix is added to a base animation name to pick the mood variant.
    /// </summary>
    public const string MOOD_SUFFIX_HAPPY = "Happy";
    public const string MOOD_SUFFIX_ANGRY = "Angry";
}
