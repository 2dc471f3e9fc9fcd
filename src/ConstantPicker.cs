/*
 * Serializable StringPicker with no initial selection, its own editorName and a hidden string
 * array.
 */
using System;
using UnityEngine;

[Serializable]
public class ConstantPicker : StringPicker
{
	[HideInInspector]
	public string[] availableValues = new string[]{};
	public ConstantPicker () : base(null)
	{
		editorName = "ConstantPicker";
	}
}
