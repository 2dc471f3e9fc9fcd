/*
 * Typing label bound to a string var: it types the value on first init and again on each change
 * event for varPicker.selected.
 */
using UnityEngine;

public class UIVarTypingLabelOutput : TypingLabelOutput
{
	public VarPicker varPicker = new VarPicker();
	
	public UIVarTypingLabelOutput ()
	{
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
		
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(varPicker.selected, _HandleVarChanged);
		}
	}	
	
	protected override void _Init() {
		if(!_initialized) {
			// base._Init must run first because it sets _initialized, so ShowText, reached through
			// _HandleVarChanged, does not re-enter _Init.
			base._Init();
			
			Singleton<EventManager>.Instance.AddEventListener(varPicker.selected, _HandleVarChanged);

			_HandleVarChanged();
		}
	}		
	
	private void _HandleVarChanged( BaseEvent e = null ) {
		ShowText(Singleton<VarManager>.Instance.GetVar<string>(varPicker.selected));
	}
}
