using UnityEngine;
using System.Collections;

/// <summary>
/// Tweens one float var over a cue's duration and shows its surgeon text; EndCue snaps the var to
/// its default and destroys this object.
/// </summary>
public class CueController : MonoBehaviour 
{
	private CueVO _cue;
	private float _startValue;
	
	public void Init(CueVO cue)
	{
		_cue = cue;
	}
	
	public void StartCue()
	{		
		// Start value is based on the current value of the variable that will be changed over the tweens duration to it's specified end value
		// This allows tweening from the current value of the var directly to whatever value  this tween specifies
		
		_startValue = Singleton<VarManager>.Instance.GetVar<float>(_cue.output.type);
				
		// Tweens a fraction 0 to 1, not the value itself, so the start value can be read when the
		// cue starts.
		Hashtable hashtable = new Hashtable();
		hashtable.Add("from", 0f);
		hashtable.Add("to", 1f);
		hashtable.Add("time", _cue.duration);
		hashtable.Add("delay", _cue.startTime);		
		hashtable.Add("easeType", "linear");
		// iTween calls these handlers by name, so renaming them silently stops the cue.
		hashtable.Add("onStart", "_HandlePercentageTweenStart");
		hashtable.Add("onUpdate", "_HandlePercentageTweenUpdate");		
		iTween.ValueTo(gameObject, hashtable);
	}

	public void EndCue()
	{			
		// Force Variable to be it's set value
		// Check exists as we may be shutting down game - causing this to reset when destroyed
		if (Singleton<VarManager>.exists)
		{
			// The var's default is applied only if the var still exists.
			if (Singleton<VarManager>.Instance.HasVar(_cue.output.type))
				Singleton<VarManager>.Instance.SetVar<float>(_cue.output.type, _cue.output.defaultValue);
				
			// Set surgeon text so that we reset back, but only if our surgeon text wasn't empty!
			if (_cue.surgeonText != null && _cue.surgeonText != string.Empty && Singleton<EventManager>.exists)
			{
				Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", WBSurgeonSpeechEventType.ADD_THEN_CLEAR, string.Empty));
			}
		}
		
		// Destroying the GameObject also stops its running tween.
		Destroy(gameObject);	
	}	
	
	private void _HandlePercentageTweenStart()
	{
		// Read again once the delay is over, so the tween goes on from the var's value now.
		_startValue = Singleton<VarManager>.Instance.GetVar<float>(_cue.output.type);

		// Show surgeon Text for tutorial on start
		if (_cue.surgeonText != null && _cue.surgeonText != string.Empty)
		{
			// Clear other text so that bubble text pops up immediatly
			Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", WBSurgeonSpeechEventType.ADD_THEN_CLEAR, _cue.surgeonText));
		}
	}
	
	private void _HandlePercentageTweenUpdate(float value)
	{	
		// Convert a percentage between 0 - 1 to a value between current value, and end value
		float cueValue = _startValue + (value * (_cue.endValue - _startValue));
	
		Singleton<VarManager>.Instance.SetVar(_cue.output.type, cueValue);
	}
}
