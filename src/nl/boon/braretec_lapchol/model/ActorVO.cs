/*
 * Actor with a type, its outputs and its parts; both lists start empty rather than null.
 */
using System.Collections.Generic;

public class ActorVO : BaseVO
{
	public string type;
	
	public List<OutputVO> outputs = new List<OutputVO>();
	
	public List<ActorPartVO> parts = new List<ActorPartVO>();
	
	public ActorVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.ActorVO";
	}
}
