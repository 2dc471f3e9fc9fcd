// Stand-in for the NGUI plug-in: NGUITools.AddChild and the AddMissingComponent extension.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates the prefab as a child of parent, at the parent's origin with unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localScale = new Vector3(1, 1, 1);
		}
		return go;
	}

	/// <summary>Returns the component of type T on go, adding one when there is none.</summary>
	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		return comp;
	}
}
