
public class ActionPossibilityVO : BaseVO
{
	public string feedback;
	public ActionVO action;
	
	public int relevance = 1;
	
	public ActionPossibilityVO(){
		// The explicit type string names this class's namespace, not the folder it sits in.
		_explicitType = "nl.boon.braretec_lapchol.model.ActionPossibilityVO";
	}
}
