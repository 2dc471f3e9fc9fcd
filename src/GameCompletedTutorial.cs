using System.Collections.Generic;

/// <summary>
/// The surgeon's words when the last level is reached.
/// </summary>
public class GameCompletedTutorial : Tutorial
{
	public GameCompletedTutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn) : base(idIn, targetsIn, flagIn, new Step[] {
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, 2)
	})
	{
	}
}
