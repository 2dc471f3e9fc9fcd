using System.Collections.Generic;

/// <summary>
/// Introduces the surgeon's recipes, the patterns asked for on the board.
/// </summary>
public class SurgeonRecipesTutorial : Tutorial
{
	public SurgeonRecipesTutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn) : base(idIn, targetsIn, flagIn, new Step[] {
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_ONLY, 1),
		new Step(ResourceNames.MODAL_OVERLAY_RECIPE, 2),
		new Step(ResourceNames.MODAL_OVERLAY_SURGEON_GAMEFIELD, 1)
	})
	{
	}
}
