using nl.boon.core.dev;
using nl.boon.core.data;
using nl.boon.core.vo;
using nl.boon.core.model;

namespace nl.boon.braretec_lapchol.model
{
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
}
