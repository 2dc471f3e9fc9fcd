using System.Collections.Generic;

/// <summary>
/// Introduces the board, matching and the patient's time.
/// </summary>
public class GameBasicsTutorial : Tutorial
{
	public GameBasicsTutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn) : base(idIn, targetsIn, flagIn, new Step[] {
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, 2),
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_GAMEFIELD, 1),
		new Step(ResourceNames.MODAL_OVERLAY_MATCH, 2),
		new Step(ResourceNames.MODAL_OVERLAY_PATIENT_HEALTH, 1)
	})
	{
	}
}
