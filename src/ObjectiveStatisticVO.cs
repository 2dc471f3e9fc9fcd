
/// <summary>
/// Statistic for an objective type, null by default; ToString appends it after the type, scenario
/// id and name.
/// </summary>
public class ObjectiveStatisticVO : StatisticVO
{
	public string objectiveType;
	

	public ObjectiveStatisticVO(string objectiveTypeIn = null){
		objectiveType = objectiveTypeIn;
		_explicitType = "ObjectiveStatisticVO";
	}
	
	public override string ToString(){
		return "ObjectiveStatisticVO. type: " + type + ", scenarioId: " + scenarioId + ", scenarioName: " + scenarioName + ", objectiveType: " + objectiveType ;
	}
}
