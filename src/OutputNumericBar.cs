/*
 * Scales this transform on the chosen axes in proportion to a float variable, leaving the other
 * axes unchanged; with valueToScaleFactor 0.5 and a value of 3, the axis scale becomes 1.5.
 */
using UnityEngine;

public class OutputNumericBar : OutputIndicator
{
	public bool scaleX = true;
	public bool scaleY = false;
	public float valueToScaleFactor = 1;

	protected override void _HandleVarChange(BaseEvent evt)
	{
		Vector3 newScale = transform.localScale;
		if(scaleX)
		{
			newScale.x = valueToScaleFactor * Singleton<VarManager>.Instance.GetVar<float>(outputPicker.selected);
		}
		if(scaleY)
		{
			newScale.y = valueToScaleFactor * Singleton<VarManager>.Instance.GetVar<float>(outputPicker.selected);
		}
		transform.localScale = newScale;
	}
}
