/*
 * Serializable holder for one selected string, plus an editor name hidden from the inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class StringPicker 
{
	public const string NONE = "NONE";
	[HideInInspector]
	public string editorName = "StringPicker";
	public string selected;
	public StringPicker (string selectedIn = null){
		selected = selectedIn;
	}
}
