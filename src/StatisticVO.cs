
/// <summary>
/// Base statistic with scenario id and name, type and timestamp; subclasses add fields and extend
/// ToString.
/// </summary>
public class StatisticVO : BaseVO
{
	public int scenarioId;
	public string scenarioName;
	public string type;
	public int timestamp;
	
	public StatisticVO(){
		_explicitType = "StatisticVO";
	}
	
	public override string ToString(){
		return "StatisticVO. type: " + type + ", scenarioId: " + scenarioId + ", scenarioName: " + scenarioName;
	}
}
