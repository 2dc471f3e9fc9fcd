/*
 * Turns game events about incorrect, possible, already-done and ABCDE-incorrect actions into
 * surgeon speech. Each handler picks a localised text, or for possible actions a scenario-specific
 * one, and _ShowFeedback dispatches it at feedback priority together with neutral-mood and
 * talk-start events. Init must run once to subscribe the handlers, and OnDestroy unsubscribes them
 * when an EventManager still exists. Every shown feedback sets _showingFeedback, and the
 * scenario-end handler clears the speech and stops the talking only while that flag is set.
 */
using UnityEngine;

/// <summary>
/// The surgeon's reaction to choices that no popup voices: a feedback text and a talking mood,
/// kept until the scenario ends.
/// </summary>
public class FeedbackManager : Singleton<FeedbackManager>
{
	//=============================================================================
	// Vars
	//=============================================================================

	bool _inited;
	bool _showingFeedback;

	//=============================================================================
	// Public Functions
	//=============================================================================

	public FeedbackManager()
	{
	}

	/// <summary>
	/// Runs before the model and vars exist, so it only subscribes.
	/// </summary>
	public void Init()
	{
		// A second call returns here, so each handler is subscribed only once however often Init
		// runs.
		if(_inited)
			return;

		_inited = true;

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_INCORRECT,		_HandleActionIncorrect);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_POSSIBLE,		_HandleActionPossible);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ACTION_ALREADY_DONE,	_HandleActionAlreadyDone);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ABCDE_INCORRECT,		_HandleABCDEIncorrect);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_SCENARIO,			_HandleScenarioEnd);
	}

	void OnDestroy()
	{
		// Removal is skipped when no EventManager exists, so OnDestroy never reaches
		// EventManager.Instance in that case.
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_INCORRECT,	_HandleActionIncorrect);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_POSSIBLE,		_HandleActionPossible);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ACTION_ALREADY_DONE,	_HandleActionAlreadyDone);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ABCDE_INCORRECT,		_HandleABCDEIncorrect);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_SCENARIO,		_HandleScenarioEnd);
		}
	}

	//=============================================================================
	// Private Functions
	//=============================================================================

	/// <summary>
	/// The feedback of the action's possibility in the current scenario, if the data has one, else
	/// the generic text.
	/// </summary>
	void _ShowPossibilityFeedback(ActionVO action, string textId)
	{
		ScenarioVO scenario = Singleton<ScenarioManager>.Instance.currentScenario;
		if(scenario != null)
		{
			// The first entry for this action that has non-empty feedback wins and ends the
			// search. If no entry has one, or there is no current scenario, the generic text for
			// textId below is used.
			foreach(ActionPossibilityVO actionPossibility in scenario.actionPossibilities)
			{
				if(actionPossibility.action == action && !string.IsNullOrEmpty(actionPossibility.feedback))
				{
					_ShowFeedback(actionPossibility.feedback);
					return;
				}
			}
		}

		_ShowFeedback(Singleton<LanguageManager>.Instance.GetById(textId));
	}

	void _ShowFeedback(string text)
	{
		// Recorded so that the scenario-end handler knows there is speech to clear.
		_showingFeedback = true;

		Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent(SurgeonSpeechEvent.SURGEON_SPEECH, SurgeonTextManager.PRIORITY_FEEDBACK, text));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SURGEON_TALK_NEUTRAL));
		// Talks again even when the text is the same as the last one.
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SURGEON_TALK_START));
	}

	//=============================================================================
	// Event Handlers
	//=============================================================================

	void _HandleActionIncorrect(BaseEvent evt)
	{
		_ShowFeedback(Singleton<LanguageManager>.Instance.GetById("FEEDBACK_ACTION_INCORRECT"));
	}

	void _HandleActionPossible(BaseEvent evt)
	{
		// evt.data is read with as, so data that is not an ActionVO arrives as null instead of
		// throwing.
		_ShowPossibilityFeedback(evt.data as ActionVO, "FEEDBACK_ACTION_POSSIBLE");
	}

	void _HandleActionAlreadyDone(BaseEvent evt)
	{
		_ShowFeedback(Singleton<LanguageManager>.Instance.GetById("FEEDBACK_ACTION_ALREADY_DONE"));
	}

	void _HandleABCDEIncorrect(BaseEvent evt)
	{
		_ShowFeedback(Singleton<LanguageManager>.Instance.GetById("FEEDBACK_ABCDE_INCORRECT"));
	}

	void _HandleScenarioEnd(BaseEvent evt)
	{
		// If no feedback was shown since the last clear, there is nothing to take back, so neither
		// the empty speech nor the talk-stop is sent.
		if(!_showingFeedback)
			return;

		_showingFeedback = false;

		// Sends an empty text at the same feedback priority that _ShowFeedback uses, then stops
		// the talking and leaves the flag cleared for the next scenario.
		Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent(SurgeonSpeechEvent.SURGEON_SPEECH, SurgeonTextManager.PRIORITY_FEEDBACK, string.Empty));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SURGEON_TALK_STOP));
	}
}
