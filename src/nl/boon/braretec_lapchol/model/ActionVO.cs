using nl.boon.core.dev;
using nl.boon.core.data;
using nl.boon.core.vo;
using nl.boon.core.model;

namespace nl.boon.braretec_lapchol.model
{
public class ActionVO : BaseVO
{
	public string buttonName;
	
	public string type;
	
	public bool isCheck;
	
	public ActorPartVO actorPart;
	
	/// <summary>
	/// Set per subclass so each object reports its own concrete type name.
	/// </summary>
	public ActionVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.ActionVO";
	}
}
}
