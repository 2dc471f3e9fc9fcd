using UnityEngine;

/// <summary>
/// One live instance of T: Instance finds it, or makes a GameObject carrying it that survives
/// scene loads. exists never creates one.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<T>();
			}
			if (_instance == null) {
				GameObject singleton = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(singleton);
				_instance = singleton.AddComponent<T>();
			}
			return _instance;
		}
	}

	public static bool exists
	{
		get { return _instance != null || FindObjectOfType<T>() != null; }
	}

	/// <summary>
	/// Releases the instance and its GameObject; the next Instance makes a new one.
	/// </summary>
	protected static void RemoveInstance()
	{
		if (_instance != null) {
			Destroy(_instance.gameObject);
		}
		_instance = null;
	}
}
