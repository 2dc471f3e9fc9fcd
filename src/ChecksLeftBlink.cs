/*
 * Flashes a label by swapping its text and effect colors for about two seconds whenever the error
 * count var changes to a nonzero value. Update counts the timer down and restores the original
 * colors once it runs out.
 */
using UnityEngine;

public class ChecksLeftBlink : MonoBehaviour {
	private UILabel _valueLabel;
	float blinkTime;
	
	//button neutral color
	private Color _textColor;
	//button neutral effect color
	private Color _effectColor;

	// Use this for initialization
	void Start () {
		_valueLabel = GetComponent<UILabel>();
		
		_textColor = _valueLabel.color;
		_effectColor = _valueLabel.effectColor;
		
		Singleton<EventManager>.Instance.AddEventListener(VarName.NR_OF_ERRORS,_HandleNrOfErrorsChanged);
		_HandleNrOfErrorsChanged(null);
	}
	
	private void OnDestroy()
	{
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.NR_OF_ERRORS,_HandleNrOfErrorsChanged);
		}
	}
	
	private void _HandleNrOfErrorsChanged(BaseEvent evt) {
		var val = Singleton<VarManager>.Instance.GetVar<int>(VarName.NR_OF_ERRORS);
		
		if (val != 0) {
			// 8π counted down at 12 units per second lasts about 2.1 s, and each 2π is one swap
			// cycle, so the label flashes four times.
			blinkTime = 8 * Mathf.PI;
		}
	}
	
	private void Update() {
		blinkTime -= Time.deltaTime * 12;
		
		if (blinkTime > 0) {
			// sin(t − π/2) is positive over half of each cycle, which shows the normal colors
			// there and the swapped ones otherwise.
			if (Mathf.Sin(blinkTime - Mathf.PI/2) > 0) {
				_valueLabel.color = _textColor;
				_valueLabel.effectColor = _effectColor;
			}
			else {
				_valueLabel.effectColor = _textColor;
				_valueLabel.color = _effectColor;
			}
		}
		else
		{
			_valueLabel.color = _textColor;
			_valueLabel.effectColor = _effectColor;
		}
	}
}
