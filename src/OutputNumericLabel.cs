using UnityEngine;

public class OutputNumericLabel : OutputIndicator
{
	UILabel _uiLabel;

	/// <summary>
	/// The label must be cached before base.Start, because base.Start calls _HandleVarChange
	/// immediately.
	/// </summary>
	protected override void Start()
	{
		_uiLabel = gameObject.GetComponent<UILabel> ();
		base.Start ();
	}

	protected override void _HandleVarChange(BaseEvent evt)
	{
		// Displays the value rounded to a whole number, so 2.6 shows as "3".
		_uiLabel.text = Mathf.Round(Singleton<VarManager>.Instance.GetVar<float>(outputPicker.selected)).ToString();
	}
}
