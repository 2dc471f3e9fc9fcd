/// <summary>
/// Kinds of surgeon text that keep the meta game's objectives from starting; each equals a
/// SurgeonTextManager priority.
/// </summary>
public static class SurgeonTextType
{
	// Tutorial story texts.
	public const int Story = SurgeonTextManager.PRIORITY_TUTORIAL;
	// Feedback on the outcome of the player's choices.
	public const int LevelDone = SurgeonTextManager.PRIORITY_FEEDBACK;
}
