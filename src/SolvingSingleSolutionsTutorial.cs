using System.Collections.Generic;

/// <summary>
/// Introduces the patient's vitals and solving a problem at the equipment tower.
/// </summary>
public class SolvingSingleSolutionsTutorial : Tutorial
{
	public SolvingSingleSolutionsTutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn) : base(idIn, targetsIn, flagIn, new Step[] {
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, 1),
		new Step(ResourceNames.MODAL_OVERLAY_PATIENT_VITALS, 1),
		new Step(ResourceNames.MODAL_OVERLAY_TROUBLESHOOT, 2),
		new Step(ResourceNames.MODAL_OVERLAY_NO_HUD, 1)
	})
	{
	}
}
