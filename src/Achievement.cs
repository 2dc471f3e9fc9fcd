/// <summary>
/// An objective that keeps the progress and completion it is given, so that saved progress can be
/// restored.
/// </summary>
public class Achievement : Objective
{
	private float _progress;
	private bool _isCompleted;

	public Achievement(string idIn) : base(idIn)
	{
	}

	protected override bool _GetIsCompleted()
	{
		return _isCompleted;
	}

	protected override void _SetIsCompleted(bool val)
	{
		_isCompleted = val;
	}

	protected override float _GetProgress()
	{
		return _progress;
	}

	protected override void _SetProgress(float val)
	{
		_progress = val;
	}
}
