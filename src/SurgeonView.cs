/*
 * Types out the SURGEON_TEXT var in the feedback label, once on Start and again on each change
 * event.
 */
using UnityEngine;

public class SurgeonView : MonoBehaviour {
	TypingLabelOutput _textLabelOutput;

	// Use this for initialization
	void Start () {
		_textLabelOutput = WBTools.FindChildByName(gameObject, "FeedbackLabel").GetComponent<TypingLabelOutput>();
		// Clears the label first; the next call restarts typing from the current var value.
		_textLabelOutput.ShowText("");
		Singleton<EventManager>.Instance.AddEventListener(VarName.SURGEON_TEXT, _HandleTextChanged);
		_HandleTextChanged();
	}
	
	void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.SURGEON_TEXT, _HandleTextChanged);
		}
	}
	
	private void _HandleTextChanged( BaseEvent evt = null ) {
		_textLabelOutput.ShowText(Singleton<VarManager>.Instance.GetVar<string>(VarName.SURGEON_TEXT));
	}
}
