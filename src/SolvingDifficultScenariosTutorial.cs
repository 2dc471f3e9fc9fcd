using System.Collections.Generic;

/// <summary>
/// Introduces difficult problems, where the vitals give the clue.
/// </summary>
public class SolvingDifficultScenariosTutorial : Tutorial
{
	public SolvingDifficultScenariosTutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn) : base(idIn, targetsIn, flagIn, new Step[] {
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, 1),
		new Step(ResourceNames.MODAL_OVERLAY_NO_VITALS, 1),
		new Step(ResourceNames.MODAL_OVERLAY_PATIENT_VITALS, 1)
	})
	{
	}
}
