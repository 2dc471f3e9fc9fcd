/*
 * Responds to "var changed" events and completes the target
 * when a certain value is reached
 */
public class ObjectiveVarTarget : ObjectiveTarget
{
	protected string _varName;
	protected float _targetValue;
	protected ComparisonType _comparisonType;
	protected bool _relative;
	protected ValueDirection _valueDirection;
	/// <summary>
	/// Value of the watched variable at initialization; it holds -1 only until _InitializeVar reads
	/// it.
	/// </summary>
	protected float _startValue = -1;

	/// <summary>
	/// Defaults are GREATER_THAN_OR_EQUAL, absolute values and direction NONE, which
	/// _HandleVarChange fixes from the first differing value.
	/// </summary>
	public ObjectiveVarTarget (string varNameIn, float targetValueIn, ComparisonType comparisonTypeIn = ComparisonType.GREATER_THAN_OR_EQUAL, bool relativeIn = false, string replaceTextIn = null, ValueDirection valueDirectionIn = ValueDirection.NONE) : base (replaceTextIn)
	{
		_varName = varNameIn;
		_targetValue = targetValueIn;
		_comparisonType = comparisonTypeIn;
		_relative = relativeIn;
		_valueDirection = valueDirectionIn;
	}

	public string varName {
		// In relative mode the reported name is the baseline variable's name: the parent
		// objective's id followed by the watched name.
		get{ return _relative ? _relativeVarName : _varName; }
	}

	protected string _relativeVarName {
		get {
			return _GetRelativeVarName();
		}
	}

	protected float _relativeValue {
		// The baseline lives in VarManager under the relative name rather than in a field of this
		// target.
		get{ return Singleton<VarManager>.Instance.GetVar<float>(_relativeVarName); }
		set {
			Singleton<VarManager>.Instance.SetVar<float>(_relativeVarName, value);
		}
	}
	
	public override void Initialize (Objective parentObjectiveIn)
	{
		// Runs first because _relativeVarName and _TargetFailed both read the parent objective.
		base.Initialize(parentObjectiveIn);
		_InitializeVar();
		
		// Checks once right after setup, so a variable that already meets the target completes or
		// fails it at once.
		_HandleVarChange(null);
	}
	
	protected virtual void _InitializeVar ()
	{
		_startValue = Singleton<VarManager>.Instance.GetVarFloat(_varName);
		// Listens under the variable's own name; the handler reads the value from VarManager, not
		// from the event.
		Singleton<EventManager>.Instance.AddEventListener(_varName, _HandleVarChange);
		if (_relative) {
			// Relative mode registers the baseline variable with -1 and then sets it to the
			// current value, so later checks measure the change since initialization.
			Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>(_relativeVarName, -1));
			_relativeValue = Singleton<VarManager>.Instance.GetVarFloat(_varName);
		}
	}

	/// <summary>
	/// Maps a value to SUCCESS, FAIL or NONE from the comparison type and the direction of change.
	/// Examples with target 10: a value of 10 succeeds under GREATER_THAN_OR_EQUAL. A value of 12
	/// while ASCENDING succeeds under GREATER_THAN and fails under EQUAL. A value of 12 while
	/// DESCENDING fails under LESS_THAN. Under FREE, 12 succeeds for GREATER_THAN and fails for
	/// every other comparison. With direction NONE only exactly 10 decides, and only for inclusive
	/// or EQUAL comparisons.
	/// </summary>
	protected ObjectiveResult _CheckValue (float val)
	{
		if (val == _targetValue) {
			if (_comparisonType == ComparisonType.GREATER_THAN_OR_EQUAL || _comparisonType == ComparisonType.LESS_THAN_OR_EQUAL || _comparisonType == ComparisonType.EQUAL) {
				return ObjectiveResult.SUCCESS;
			} else if ((_valueDirection == ValueDirection.ASCENDING && _comparisonType == ComparisonType.LESS_THAN) || (_valueDirection == ValueDirection.DESCENDING && _comparisonType == ComparisonType.GREATER_THAN)) {
				return ObjectiveResult.FAIL;
			}
		} else if (val > _targetValue) {
			if (_valueDirection == ValueDirection.ASCENDING) {
				if (_comparisonType == ComparisonType.GREATER_THAN || _comparisonType == ComparisonType.GREATER_THAN_OR_EQUAL) {
					return ObjectiveResult.SUCCESS;
				} else if (_comparisonType == ComparisonType.EQUAL) {
					return ObjectiveResult.FAIL;
				}
			} else if (_valueDirection == ValueDirection.DESCENDING) {
				if (_comparisonType == ComparisonType.LESS_THAN || _comparisonType == ComparisonType.LESS_THAN_OR_EQUAL || _comparisonType == ComparisonType.EQUAL) {
					return ObjectiveResult.FAIL;
				}
			} else if (_valueDirection == ValueDirection.FREE) {
				if (_comparisonType == ComparisonType.GREATER_THAN || _comparisonType == ComparisonType.GREATER_THAN_OR_EQUAL) {
					return ObjectiveResult.SUCCESS;
				} else {
					return ObjectiveResult.FAIL;
				}
			}
		} else if (val < _targetValue) {
			if (_valueDirection == ValueDirection.DESCENDING) {
				if (_comparisonType == ComparisonType.LESS_THAN || _comparisonType == ComparisonType.LESS_THAN_OR_EQUAL) {
					return ObjectiveResult.SUCCESS;
				} else if (_comparisonType == ComparisonType.EQUAL) {
					return ObjectiveResult.FAIL;
				}
			} else if (_valueDirection == ValueDirection.ASCENDING) {
				if (_comparisonType == ComparisonType.GREATER_THAN || _comparisonType == ComparisonType.GREATER_THAN_OR_EQUAL || _comparisonType == ComparisonType.EQUAL) {
					return ObjectiveResult.FAIL;
				}
			} else if (_valueDirection == ValueDirection.FREE) {
				if (_comparisonType == ComparisonType.LESS_THAN || _comparisonType == ComparisonType.LESS_THAN_OR_EQUAL) {
					return ObjectiveResult.SUCCESS;
				} else {
					return ObjectiveResult.FAIL;
				}
			}
		} 

		return ObjectiveResult.NONE;
	}

	protected void _HandleVarChange (BaseEvent evt)
	{
		// Reads the current value from VarManager and ignores the event, which is why Initialize
		// can pass null.
		float changedValue = Singleton<VarManager>.Instance.GetVarFloat(_varName);

		// A direction given to the constructor is kept. Under NONE, start 5 then 8 gives
		// ASCENDING, and start 5 then 3 gives DESCENDING.
		if (_valueDirection == ValueDirection.NONE && changedValue != _startValue) {
			// The first value that differs from the start value fixes the direction.
			_valueDirection = _startValue < changedValue ? ValueDirection.ASCENDING : ValueDirection.DESCENDING;
		}

		if(_relative){
			// The direction is fixed from raw values before the baseline is subtracted. Example:
			// raw 55 minus baseline 40 is checked as 15.
			changedValue = changedValue-_relativeValue;
		}

		ObjectiveResult result = _CheckValue(changedValue);
		if (result == ObjectiveResult.SUCCESS) {
			_TargetCompleted();
		} else if (result == ObjectiveResult.FAIL) {
			_TargetFailed();
		}
	}
	
	/// <summary>
	/// Reads and adjusts the value the same way _HandleVarChange does.
	/// </summary>
	protected override float _GetProgress ()
	{
		float currentValue = Singleton<VarManager>.Instance.GetVarFloat(_varName);
		UnityEngine.Debug.Log(currentValue);
		UnityEngine.Debug.Log(_targetValue);
		if (_relative) {
			currentValue = currentValue-_relativeValue;
		}
		// EQUAL gives 1 only on an exact match. Other comparisons use the ratio, e.g. 30 of 40
		// gives 0.75 and 60 of 40 gives 1.
		if(_comparisonType == ComparisonType.EQUAL){
			return currentValue == _targetValue ? 1 : 0;
		} else {
			// Capped at 1. It can be negative; a target of 0 gives 1 or 0 as the target is complete.
			return _targetValue == 0 ? base._GetProgress() : UnityEngine.Mathf.Min (1, currentValue / _targetValue);
		}
	}

	protected virtual string _GetRelativeVarName ()
	{
		// Joined without a separator: objective "quest1" and variable "gold" give "quest1gold".
		return _parentObjective.id + _varName;
	}
}
