/*
 * Time label that blinks by swapping its text and outline colours while the shown var is below 10.
 * Showing the tower stops the blink and restores the original colours; hiding the tower resumes
 * it.
 */
using UnityEngine;

public class TimeLabel : UIVarTimeOutput {
	Color _borderColor;
	Color _textColor;
	UILabel _uiLabel;
	bool _doBlink;
	
	// Use this for initialization
	protected override void Start() {
		base.Start();
		_uiLabel = GetComponent<UILabel>();
		_borderColor = _uiLabel.effectColor;
		_textColor = _uiLabel.color;
		_doBlink = true;
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.SHOW_TOWER, _HandleShowTower);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.HIDE_TOWER, _HandleHideTower);
	}
	
	/// <summary>
	/// Removes this class's listeners, then lets the base remove the var listener.
	/// </summary>
	protected override void cleanup() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.SHOW_TOWER, _HandleShowTower);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.HIDE_TOWER, _HandleHideTower);
		}
		
		base.cleanup();
	}
	
	// Update is called once per frame
	void Update () {
		if(_doBlink && val < 10) {
			// Rounding turns the sine into a hard 0/1 toggle with a full cycle of about 0.63
			// seconds, so the colours swap instead of fading.
			float percent = Mathf.Round((Mathf.Sin(Time.time * 10) + 1) / 2);
			_uiLabel.color = Color.Lerp(_borderColor, _textColor, percent);
			_uiLabel.effectColor = Color.Lerp(_textColor, _borderColor, percent);
		}
	}
	
	private void _HandleShowTower(BaseEvent evt) {
		_doBlink = false;
		_uiLabel.color = _textColor;
		_uiLabel.effectColor = _borderColor;
	}
	
	private void _HandleHideTower(BaseEvent evt) {
		_doBlink = true;
	}
}
