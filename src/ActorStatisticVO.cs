
/// <summary>
/// Statistic tied to an actor; ToString adds the actor after the base type, scenario id and name.
/// </summary>
public class ActorStatisticVO : StatisticVO
{
	public string actor;
	
	public ActorStatisticVO(string actorIn = null){
		actor = actorIn;
		_explicitType = "ActorStatisticVO";
	}
	
	public override string ToString(){
		return "ActorStatisticVO. type: " + type + ", scenarioId: " + scenarioId + ", scenarioName: " + scenarioName + ", actor: " + actor;
	}
}
