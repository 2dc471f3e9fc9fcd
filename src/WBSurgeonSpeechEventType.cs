/// <summary>
/// Surgeon speech slots named by how their senders use them; each equals a SurgeonTextManager
/// priority. A sender sets its text and later clears it with the same slot.
/// </summary>
public static class WBSurgeonSpeechEventType
{
	// Cue texts: set when a cue starts, cleared when it ends.
	public const int ADD_THEN_CLEAR = SurgeonTextManager.PRIORITY_CUE;
	// The pause text shown while the tower is open, cleared when it closes.
	public const int ADD_NEXT_AND_CLEAR = SurgeonTextManager.PRIORITY_PAUSE;
}
