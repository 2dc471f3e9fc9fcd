
/// <summary>
/// Actor statistic that also names a part and an action; the constructor passes the actor to
/// ActorStatisticVO, then overwrites the explicit type it set.
/// </summary>
public class ActionStatisticVO : ActorStatisticVO
{
	public string part;
	public string action;
	
	public ActionStatisticVO(string actorIn = null, string partIn = null, string actionIn = null) : base(actorIn){
		part = partIn;
		action = actionIn;
		_explicitType = "ActionStatisticVO";
	}
	
	public override string ToString(){
		return "ActionStatisticVO. type: " + type + ", scenarioId: " + scenarioId + ", scenarioName: " + scenarioName + ", actor: " + actor + ", part: " + part + ", action: " + action;
	}
}
