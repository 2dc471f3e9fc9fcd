using System.Collections.Generic;

/// <summary>
/// Introduces the problems that appear at the start of an operation.
/// </summary>
public class SolvingStartScenariosTutorial : Tutorial
{
	public SolvingStartScenariosTutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn) : base(idIn, targetsIn, flagIn, new Step[] {
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, 1),
		new Step(ResourceNames.MODAL_OVERLAY_CAMERA, 1),
		new Step(ResourceNames.MODAL_OVERLAY_VIDEOPROCESSOR, 1)
	})
	{
	}
}
