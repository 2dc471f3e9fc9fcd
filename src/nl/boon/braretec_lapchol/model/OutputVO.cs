using nl.boon.core.dev;
using nl.boon.core.data;
using nl.boon.core.vo;
using nl.boon.core.model;

namespace nl.boon.braretec_lapchol.model
{
public class OutputVO : BaseVO
{
	public int defaultValue;
	
	public int minValue;
	
	public int maxValue;
	
	/// <summary>
	/// Outputs with this set are gathered into GameModel.fluctuatingOutputs.
	/// </summary>
	public bool allowFluctuation;

	public string type;

	public OutputVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.OutputVO";
	}
	
}
}
