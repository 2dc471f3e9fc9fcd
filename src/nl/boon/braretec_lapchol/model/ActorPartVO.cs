/*
 * Actor part holding its list of actions.
 */
using System;
using System.Collections.Generic;

public class ActorPartVO : BaseVO
{
	public string type;
	
	public List<ActionVO> actions = new List<ActionVO>();

	public ActorPartVO(){
		_explicitType = "nl.boon.braretec_lapchol.model.ActorPartVO";
	}
	
	/// <summary>
	/// Text before the first underscore, so "a_b" gives "a"; without an underscore, Substring
	/// throws.
	/// </summary>
	public string actorName {get{
		return type.Substring(0, type.IndexOf("_"));	
	}}
}
