/*
 * On click, dispatches an event whose type is the picker's selected string, either directly or
 * after a yes/no prompt. With promptToConfirm it listens for both answers and dispatches
 * OPEN_PROMPT with promptId. Either answer removes both listeners, closes the top popup and
 * consumes the answer event so later listeners skip it. Only a yes dispatches the chosen event.
 */
using UnityEngine;

public class UIEventButton : MonoBehaviour
{
	public bool promptToConfirm;
	public string promptId;
	public EventPicker eventPicker = new EventPicker ();

	private void OnClick()
	{	
		if (promptToConfirm) {
			// AddEventListener rejects duplicates, so repeated clicks before an answer still leave
			// one listener per answer.
			Singleton<EventManager>.Instance.AddEventListener(PopupEvent.YES, _HandlePromtConfirm);
			Singleton<EventManager>.Instance.AddEventListener(PopupEvent.NO, _HandlePromtDeny);
			Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.OPEN_PROMPT, promptId));
		} else {
			_Execute();
		}
	}

	private void _Execute() 
	{
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(eventPicker.selected));
	}

	private void _HandlePromtConfirm (BaseEvent evt)
	{
		_RemoveListeners();
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.CLOSE_TOP_POPUP));
		_Execute();
		evt.Consume();
	}

	private void _HandlePromtDeny (BaseEvent evt)
	{
		_RemoveListeners();
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.CLOSE_TOP_POPUP));
		evt.Consume();
	}

	private void _RemoveListeners ()
	{
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.YES, _HandlePromtConfirm);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.NO, _HandlePromtDeny);
		}
	}

	private void OnDestroy ()
	{
		_RemoveListeners();
	}
}
