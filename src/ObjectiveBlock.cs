/*
 * A block whose complete flag dims its sprite, and a holder for two integer coordinate pairs.
 */
using UnityEngine;

public class ObjectiveBlock : MonoBehaviour
{
	public bool complete{
		get{
			return _complete;
		}
		set{
			_complete = value;
			// Requires a UISprite on this object; complete blocks draw at half alpha.
			GetComponent<UISprite>().alpha = value ? .5f : 1;
		}
	}
	
	public int blockType;

	private bool _complete;
}

public class PatternStruct
{
	public int x1;
	public int y1;
	public int x2;
	public int y2;

	public PatternStruct(int x1In, int y1In, int x2In, int y2In)
	{
		x1 = x1In;
		y1 = y1In;
		x2 = x2In;
		y2 = y2In;
	}
}
