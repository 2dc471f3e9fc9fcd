/*
 * Root of the loaded data, holding all scenarios and actors, which GameModel takes by reference.
 */
using System.Collections.Generic;

public class MainVO : BaseVO
{
	public List<ScenarioVO> scenario = new List<ScenarioVO>();
	public List<ActorVO> actor = new List<ActorVO>();
	
	public MainVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.MainVO";
	}
}
