using System.Collections.Generic;

/// <summary>
/// Keeps the tutorials, one per virtual level in the order they are registered, and plays the one
/// that is waiting: the highest unlocked tutorial up to VIRTUAL_LEVEL and above TUTORIAL_LEVEL, the
/// level of the last tutorial played. A tutorial therefore plays once for its level.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
	private List<Tutorial> _tutorials = new List<Tutorial>();
	private Tutorial _currentTutorial;

	/// <summary>
	/// The tutorial's level is its place in the registration order.
	/// </summary>
	public void RegisterTutorial(Tutorial tutorial)
	{
		_tutorials.Add(tutorial);
	}

	public void UpdateCurrentTutorial()
	{
		// A tutorial still open from a game that was quit must not react to the next continue.
		if (_currentTutorial != null) {
			_currentTutorial.Finished -= _HandleTutorialFinished;
			_currentTutorial.Stop();
		}
		_currentTutorial = null;
		int playedLevel = Singleton<VarManager>.Instance.GetVar<int>(VarName.TUTORIAL_LEVEL);
		// Bounded by the virtual level too: targets stay complete after a reset of the vars sets the
		// level back.
		int virtualLevel = Singleton<VarManager>.Instance.GetVar<int>(VarName.VIRTUAL_LEVEL);
		for (int level = UnityEngine.Mathf.Min(_tutorials.Count - 1, virtualLevel); level > playedLevel; level--) {
			if (_tutorials[level].isCompleted) {
				_currentTutorial = _tutorials[level];
				break;
			}
		}
	}

	/// <summary>
	/// True from UpdateCurrentTutorial finding a tutorial until that tutorial has finished.
	/// </summary>
	public bool hasActiveTutorial
	{
		get { return _currentTutorial != null; }
	}

	public void StartTutorials()
	{
		Singleton<VarManager>.Instance.SetVar<int>(VarName.TUTORIAL_LEVEL, _tutorials.IndexOf(_currentTutorial));
		_currentTutorial.Finished += _HandleTutorialFinished;
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.TUTORIAL_STARTED));
		_currentTutorial.Play();
	}

	private void _HandleTutorialFinished(Tutorial tutorial)
	{
		tutorial.Finished -= _HandleTutorialFinished;
		// Cleared first, so the listeners of TUTORIAL_COMPLETE see no active tutorial.
		_currentTutorial = null;
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.TUTORIAL_COMPLETE));
	}
}
