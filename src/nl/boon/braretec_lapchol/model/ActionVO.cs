
/// <summary>
/// Action with button name, type, check flag and a back-reference to its part.
/// </summary>
public class ActionVO : BaseVO
{
	public string buttonName;
	
	public string type;
	
	public bool isCheck;
	
	public ActorPartVO actorPart;
	
	public ActionVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.ActionVO";
	}
}
