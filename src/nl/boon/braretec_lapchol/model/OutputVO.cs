
/// <summary>
/// Output with default, minimum and maximum values; GameModel matches it by type and gathers it
/// when fluctuation is allowed.
/// </summary>
public class OutputVO : BaseVO
{
	public int defaultValue;
	
	public int minValue;
	
	public int maxValue;
	
	public bool allowFluctuation;

	public string type;

	public OutputVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.OutputVO";
	}
	
}
