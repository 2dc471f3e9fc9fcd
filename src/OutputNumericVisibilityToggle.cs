/*
 * Activates or deactivates this object from a float variable: exactly 1 shows it and any other
 * value such as 0 or 0.5 hides it, with inverse swapping the two outcomes.
 */
using UnityEngine;

public class OutputNumericVisibilityToggle : OutputIndicator
{
	public bool inverse = false;
	
	protected override void _HandleVarChange(BaseEvent evt)
	{
		if(Singleton<VarManager>.Instance.GetVar<float>(outputPicker.selected) == 1) 
		{
			if(!inverse)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			if(!inverse)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
			}
		}

	}
}
