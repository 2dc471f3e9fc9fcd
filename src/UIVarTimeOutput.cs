/*
 * Shows the var as time text on this object's UILabel, formatted by TimeUtil.FormatTime.
 */
using UnityEngine;

public class UIVarTimeOutput: UIVarOutput
{
	public UIVarTimeOutput ()
	{
	}
	
	protected override void setValue(float val) {
		UILabel label = GetComponent<UILabel>();
        label.text = TimeUtil.FormatTime(val);
	}
}
