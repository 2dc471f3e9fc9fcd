
/// <summary>
/// Cue holding a start time, a duration (default 5), an output with an end value, and texts.
/// </summary>
public class CueVO : BaseVO
{	
	public float startTime;
		
	public float duration = 5;
	
	public OutputVO output;
	public float endValue;
	
	public string surgeonText;
	public string description;
	
	public CueVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.CueVO";
	}
}
