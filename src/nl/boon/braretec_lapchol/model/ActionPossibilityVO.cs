
public class ActionPossibilityVO : BaseVO
{
	public string feedback;
	public ActionVO action;
	
	public int relevance = 1;
	
	public ActionPossibilityVO(){
		// The explicit type string keeps the server's full class name; JsonUtil uses its last part.
		_explicitType = "nl.boon.braretec_lapchol.model.ActionPossibilityVO";
	}
}
