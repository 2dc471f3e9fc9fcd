/*
 * A serializable ConstantPicker whose constructor sets editorName to "Var Name".
 */
using UnityEngine;

[System.Serializable]
public class VarPicker : ConstantPicker
{ 
	public VarPicker()
	{
		editorName = "Var Name";
	}
}
