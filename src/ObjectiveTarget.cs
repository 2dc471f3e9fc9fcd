/// <summary>
/// Base for one condition inside an Objective. Subclasses call _TargetCompleted or _TargetFailed,
/// which set the completed flag and raise the matching event. A failure is ignored once the parent
/// objective is complete, so Initialize must run before any failure is reported. Progress is 1 when
/// completed and 0 otherwise.
/// </summary>
public class ObjectiveTarget
{
	public enum ObjectiveResult {
		NONE,
		SUCCESS,
		FAIL
	}
	
	public event System.Action<ObjectiveTarget> targetCompleted;
	public event System.Action<ObjectiveTarget> targetFailed;
	
	protected bool _isCompleted;
	protected Objective _parentObjective;

	public ObjectiveTarget(string replaceTextIn = null)
	{
	}

	public float progress
	{
		get { return _GetProgress(); }
	}

	public bool isCompleted
	{
		get { return _GetIsCompleted(); }
	}

	public virtual void Initialize (Objective parentObjectiveIn)
	{	
		_parentObjective = parentObjectiveIn;
	}

	protected void _TargetCompleted ()
	{
		_isCompleted = true;
		if (targetCompleted != null) {
			targetCompleted(this);
		}
	}
	
	protected void _TargetFailed ()
	{
		if (_parentObjective.isCompleted) {
			return;
		}

		_isCompleted = false;
		if (targetFailed != null) {
			targetFailed(this);
		}
	}

	protected virtual float _GetProgress ()
	{
		return isCompleted ? 1 : 0;
	}
	
	protected virtual bool _GetIsCompleted ()
	{
		return _isCompleted;
	}
}
