/*
 * Writes a var's value into every UILabel on this object, with an optional prefix and suffix; e.g.
 * "$" and 5 give "$5".
 */
using UnityEngine;

public class UIVarLabelOutput : UIVarOutput {
	protected UILabel[] _labels;
	public bool showZero = true;
	public string preFix = "";
	public string postFix = "";
	
	protected override void init() {
		// Labels are collected before base.init, which calls setValue at once.
		_labels = gameObject.GetComponents<UILabel>();
		base.init();
	}
	
	protected override void setValue(float val) {
		_UpdateLabels(val);
	}
	
	protected void _UpdateLabels(float val) {
		foreach(UILabel label in _labels) {
			if(showZero == false && val == 0) {
				// Zero is hidden by alpha only; the previous text stays on the label.
				label.alpha = 0;
			}
			else {
				label.alpha = 1;
				label.text = preFix + val.ToString() + postFix;
			}
		}
	}
}
