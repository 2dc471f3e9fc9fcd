/*
 * Tracks a set of targets as one goal. It counts as completed only when every target reports
 * completed, and its progress is the mean of the targets' progress. AddTarget attaches the
 * objective's handlers before it initializes the target, so a target that completes during
 * Initialize already notifies the objective. When a target completes and the whole set is
 * complete, handlers are detached from all targets and Completed is raised, so later target events
 * no longer reach it. A failure of any attached target raises Failed directly. The isCompleted and
 * progress setters have no effect.
 */
using System.Collections.Generic;

/**
 * An objective serving as a container to track progress for game systems
 */
public class Objective : DataItem
{
	public event System.Action<Objective> Completed;
	public event System.Action<Objective> Failed;

	private List<ObjectiveTarget> _objectiveTargets;

	public Objective(string idIn) : base(idIn)
	{
		_objectiveTargets = new List<ObjectiveTarget>();
	}

	public bool isCompleted
	{
		get { return _GetIsCompleted(); }
		set { _SetIsCompleted(value); }
	}

	public float progress
	{
		get { return _GetProgress(); }
		set { _SetProgress(value); }
	}

	public ObjectiveTarget[] targets {
		get { return _objectiveTargets.ToArray();}
	}

	public void AddTarget (ObjectiveTarget objectiveTarget)
	{
		_AddTargetEventHandlers(objectiveTarget);
		_objectiveTargets.Add(objectiveTarget);
		objectiveTarget.Initialize(this);
	}

	protected virtual void _AddTargetEventHandlers (ObjectiveTarget objectiveTarget)
	{
		objectiveTarget.targetCompleted += _HandleTargetCompleted;
		objectiveTarget.targetFailed += _HandleTargetFailed;
	}

	protected virtual void _RemoveTargetEventHandlers (ObjectiveTarget objectiveTarget)
	{
		objectiveTarget.targetCompleted -= _HandleTargetCompleted;
		objectiveTarget.targetFailed -= _HandleTargetFailed;
	}

	protected void _OnCompleted ()
	{
		if (Completed != null) {
			Completed(this);
		}
	}

	protected void _HandleTargetCompleted (ObjectiveTarget objectiveTarget)
	{
		if (isCompleted) {
			foreach (ObjectiveTarget target in _objectiveTargets) {
				_RemoveTargetEventHandlers(target);
			}
			_OnCompleted();
		}
	}

	protected void _HandleTargetFailed (ObjectiveTarget objectiveTarget)
	{
		if (Failed != null) {
			Failed(this);
		}
	}

	protected virtual bool _GetIsCompleted ()
	{
		foreach (ObjectiveTarget target in _objectiveTargets) {
			if (!target.isCompleted) {
				return false;
			}
		}
		// An objective with no targets counts as completed.
		return true;
	}

	protected virtual void _SetIsCompleted (bool val)
	{
		//ignore this
	}

	protected virtual float _GetProgress ()
	{
		float total = 0;
		foreach (ObjectiveTarget target in _objectiveTargets) {
			total += target.progress;
		}
		// Example: targets at 1, 0 and 0.5 give 1.5 / 3 = 0.5.
		return total / _objectiveTargets.Count;
	}

	protected virtual void _SetProgress (float val)
	{
		//ignore this
	}
}
