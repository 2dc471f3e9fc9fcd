using UnityEngine;

/// <summary>
/// Base state that loads a scene named after the state and calls _OnStateLoaded when it is ready.
/// </summary>
public class LapCholStateController : StateController
{
	protected string _stateName;

	public override void Enable(string prevStateName, object data = null)
	{
		// _stateName must be set by the subclass before Enable, or the load and the name check
		// both fail.
		Application.LoadLevel(_stateName);
		
		base.Enable(prevStateName);
	}
	
	// Called once all the state level has been loaded
	protected virtual void _OnStateLoaded()
	{

	}
	
	// Called once Unity has loaded our scene, this is IMPORTANT as it allows scripts to execute properly that deal with runtime objects
	private void OnLevelWasLoaded(int levelIndex) 
	{			
		// Other scene loads also call this handler, so only the matching scene triggers
		// _OnStateLoaded.
		if (Application.loadedLevelName.ToLower() == _stateName.ToLower())
		{
			_OnStateLoaded();
		}
	}		

}
