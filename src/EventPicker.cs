/*
 * ConstantPicker whose only change is a different editorName value.
 */
using System;

[Serializable]
public class EventPicker : ConstantPicker
{
	public EventPicker ()
	{
		editorName = "Event Name";
	}
}
