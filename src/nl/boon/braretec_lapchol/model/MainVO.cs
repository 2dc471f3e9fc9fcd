using System.Collections.Generic;
using nl.boon.core.dev;
using nl.boon.core.data;
using nl.boon.core.vo;
using nl.boon.core.model;

namespace nl.boon.braretec_lapchol.model
{
public class MainVO : BaseVO
{
	public List<ScenarioVO> scenario = new List<ScenarioVO>();
	public List<ActorVO> actor = new List<ActorVO>();
	
	/// <summary>
	/// Lists start empty so a load with no scenarios or actors still yields a usable model.
	/// </summary>
	public MainVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.MainVO";
	}
}
}
