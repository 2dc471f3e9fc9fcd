using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps resource keys to paths in the Resources folder and instantiates the prefabs behind them.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
	private Dictionary<string, string> _resources = new Dictionary<string, string>();

	public void RegisterResource(string name, string resourcePath)
	{
		_resources[name] = resourcePath;
	}

	public string GetResourceByName(string name)
	{
		string resourcePath;
		if (!_resources.TryGetValue(name, out resourcePath)) {
			Debug.LogWarning("ResourceManager: Unknown resource name: " + name);
		}
		return resourcePath;
	}

	/// <summary>
	/// Instantiates the prefab of the key under parent (if any), at the given world position.
	/// </summary>
	public GameObject InstantiateByName(string name, Vector3 position, GameObject parent)
	{
		GameObject instance = (GameObject)Instantiate(Resources.Load(GetResourceByName(name), typeof(GameObject)));
		if (parent != null) {
			instance.transform.parent = parent.transform;
		}
		instance.transform.position = position;
		return instance;
	}

	/// <summary>
	/// Adds the prefab of the key as an NGUI child of parent.
	/// </summary>
	public GameObject InstantiageNGUIByName(GameObject parent, string name)
	{
		return NGUITools.AddChild(parent, (GameObject)Resources.Load(GetResourceByName(name), typeof(GameObject)));
	}
}
