using System.Collections.Generic;

/// <summary>
/// Introduces problems that have more than one solution.
/// </summary>
public class SolvingMutlipleScenariosTutorial : Tutorial
{
	public SolvingMutlipleScenariosTutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn) : base(idIn, targetsIn, flagIn, new Step[] {
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, 1),
		new Step(ResourceNames.MODAL_OVERLAY_TROUBLESHOOT, 1),
		new Step(ResourceNames.MODAL_OVERLAY_NO_HUD_BLOCKING, 1)
	})
	{
	}
}
