/*
 * Defines the ABCDE tutorial as three fixed modal overlay steps (surgeon only, then ABCDE, then
 * patient vitals), passing its other arguments to Tutorial unchanged.
 */
using System.Collections.Generic;

/// <summary>
/// Introduces the ABCDE procedure for complications.
/// </summary>
public class ABCDEProcedureTutorial : Tutorial
{
	public ABCDEProcedureTutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn) : base(idIn, targetsIn, flagIn, new Step[] {
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, 1),
		new Step(ResourceNames.MODAL_OVERLAY_ABCDE, 2),
		new Step(ResourceNames.MODAL_OVERLAY_PATIENT_VITALS, 1)
	})
	{
	}
}
