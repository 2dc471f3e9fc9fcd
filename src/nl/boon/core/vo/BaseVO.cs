/*
 * Base value object with id, names and update time; subclasses set the read-only explicitType.
 */
using System;

public class BaseVO : IObject
{
	protected string _explicitType;
	
	public int id;
	
	public string name;
	
	public string displayName;
	
	public DateTime updatedAt;
	
	public BaseVO(){
	}
	
	public string explicitType {get{
		return _explicitType;
	}}
}
