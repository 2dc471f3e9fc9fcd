// Stand-in for the NGUI plug-in: buttons, input field, grid, table, root and camera keep the values the game sets.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
}

public class UIButton : UIButtonColor
{
	bool _isEnabled = true;

	public bool isEnabled
	{
		// This only stores a flag; NGUI's button also toggles its collider and state colour.
		get { return _isEnabled; }
		set { _isEnabled = value; }
	}
}

public class UIInput : MonoBehaviour
{
	string _value = "";

	public string value
	{
		get { return _value; }
		set { _value = value ?? ""; }
	}
}

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200;
	public float cellHeight = 200;
	public int maxPerLine = 0;
}

public class UITable : UIWidgetContainer
{
	public int columns = 0;
	bool _repositionNow;

	public bool repositionNow
	{
		get { return _repositionNow; }
		set { _repositionNow = value; }
	}
}

public class UIRoot : MonoBehaviour
{
	int _activeHeight = 768;

	public int activeHeight
	{
		get { return _activeHeight; }
		set { _activeHeight = value; }
	}
}

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
}
