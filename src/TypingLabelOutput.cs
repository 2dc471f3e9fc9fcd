/*
 * Typewriter effect on a UILabel: ShowText clears the label and reveals the text one character per
 * repeated invoke, every 0.01 seconds.
 */
using UnityEngine;

public class TypingLabelOutput : MonoBehaviour {
	protected UILabel _label;
	protected string _text;
	protected int _length;
	protected bool _initialized = false;
	
	// Use this for initialization
	protected void Start() {
		_Init();
	}
	
	protected virtual void OnDestroy() {
		CancelInvoke("_Update");
	}
	
	protected virtual void _Init() {
		if(!_initialized) {
			_initialized = true;
			_label = GetComponent<UILabel>();
			_label.text = "";
			_length = 0;
		}
	}
	
	public void ShowText(string text) {
		if(!_initialized) {
			_Init();
		}
		
		_text = text;
		_label.text = "";
		_length = 0;
		
		CancelInvoke("_Update");
		// Null or empty text leaves the label blank, with no invoke running.
		if( _text != null && _text != "" ) {
			InvokeRepeating("_Update", 0f, 0.01f);
		}
	}
	
	protected void _Update() {
		_length ++;
		// For "Hi", the calls show "H" and then "Hi", and the third call cancels the repeat.
		if( _length <= _text.Length ) {
			_label.text = _text.Substring(0, _length);
		} else {
			CancelInvoke("_Update");
		}
	}
}
