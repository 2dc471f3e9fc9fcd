using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tutorial is an objective that unlocks when its targets are complete. Playing it walks through
/// its steps: each step shows a modal overlay and one or more surgeon texts, and every text waits
/// for CONTINUE_TUTORIAL from the continue button. The texts are numbered across all steps, so the
/// third text of GAME_BASICS has the language id "GAME_BASICS_TUTORIAL_3".
/// </summary>
public class Tutorial : Objective
{
	/// <summary>
	/// One screen of a tutorial: the key of its MODAL_OVERLAY_* resource and how many texts are
	/// shown over it.
	/// </summary>
	public class Step
	{
		public string overlay;
		public int texts;

		public Step(string overlayIn, int textsIn)
		{
			overlay = overlayIn;
			texts = textsIn;
		}
	}

	/// <summary>
	/// Raised after the last text has been continued and the overlay is gone.
	/// </summary>
	public event System.Action<Tutorial> Finished;

	private Step[] _steps;
	private int _stepIndex;
	private int _textInStep;
	private int _textNr;
	private GameObject _overlay;

	/// <summary>
	/// The targets unlock the tutorial; the steps are played in order. flagIn is not used.
	/// </summary>
	public Tutorial(string idIn, List<ObjectiveTarget> targetsIn, bool flagIn, Step[] stepsIn) : base(idIn)
	{
		_steps = stepsIn;
		foreach (ObjectiveTarget target in targetsIn) {
			AddTarget(target);
		}
	}

	public void Play()
	{
		_stepIndex = 0;
		_textInStep = 0;
		_textNr = 0;
		Singleton<EventManager>.Instance.AddEventListener(TutorialEvent.CONTINUE_TUTORIAL, _HandleContinue);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_GAME_TUTORIAL_OVERLAY));
		_ShowOverlay();
		_ShowNextText();
	}

	/// <summary>
	/// Ends play without finishing, for a tutorial left open when its game was quit.
	/// </summary>
	public void Stop()
	{
		Singleton<EventManager>.Instance.RemoveEventListener(TutorialEvent.CONTINUE_TUTORIAL, _HandleContinue);
		_RemoveOverlay();
	}

	private void _ShowOverlay()
	{
		_overlay = Singleton<ResourceManager>.Instance.InstantiageNGUIByName(GameObject.Find("UI Root"), _steps[_stepIndex].overlay);
	}

	private void _RemoveOverlay()
	{
		if (_overlay != null) {
			Object.Destroy(_overlay);
		}
		_overlay = null;
	}

	private void _ShowNextText()
	{
		_textInStep++;
		_textNr++;
		_Say(Singleton<LanguageManager>.Instance.GetById(id + LanguageID._TUTORIAL_TEXT_ + _textNr));
		Singleton<EventManager>.Instance.DispatchEvent(new TutorialEvent(TutorialEvent.SHOW_CONTINUE_BUTTON));
	}

	private void _Say(string text)
	{
		Singleton<EventManager>.Instance.DispatchEvent(new SurgeonSpeechEvent("SURGEON_SPEECH", SurgeonTextManager.PRIORITY_TUTORIAL, text));
	}

	private void _HandleContinue(BaseEvent evt)
	{
		if (_textInStep < _steps[_stepIndex].texts) {
			_ShowNextText();
			return;
		}

		// The step is done: its overlay goes before the next step's overlay comes.
		_RemoveOverlay();
		_stepIndex++;
		_textInStep = 0;
		if (_stepIndex < _steps.Length) {
			_ShowOverlay();
			_ShowNextText();
			return;
		}

		Singleton<EventManager>.Instance.RemoveEventListener(TutorialEvent.CONTINUE_TUTORIAL, _HandleContinue);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.HIDE_GAME_TUTORIAL_OVERLAY));
		// An empty text clears the tutorial slot, so lower priority texts show again.
		_Say(string.Empty);
		if (Finished != null) {
			Finished(this);
		}
	}
}
