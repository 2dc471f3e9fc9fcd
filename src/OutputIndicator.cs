/*
 * Base for widgets that mirror a named variable: Start subscribes to the event named by
 * outputPicker.selected and calls the handler once with null, so the widget shows the current
 * value before any change arrives. Subclasses override _HandleVarChange, read the value from
 * VarManager and ignore the event argument.
 */
using UnityEngine;

public class OutputIndicator : MonoBehaviour
{
	public OutputPicker outputPicker = new OutputPicker();

	protected virtual void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(outputPicker.selected, _HandleVarChange);

        _HandleVarChange(null);
	}

    private void OnDestroy()
    {
        if (Singleton<EventManager>.exists)
        {
            Singleton<EventManager>.Instance.RemoveEventListener(outputPicker.selected, _HandleVarChange);
        }
    }

	protected virtual void _HandleVarChange(BaseEvent evt)
	{

	}
}
