// Stand-in for UnityEngine.GameObject: components, activation, SendMessage and Find, with the
// placeholder rules for the scenes and prefabs that are not part of this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _activeSelf = true;
		// A prefab asset: kept outside the scene, its scripts get no messages.
		internal bool isAsset;
		// A blank placeholder for an object of a scene or prefab that is not here.
		internal bool isBlank;
		internal bool dontDestroyOnLoad;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false, false) { }

		internal GameObject(string name, bool asset, bool blank)
		{
			this.name = name;
			isAsset = asset;
			isBlank = blank;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!asset)
				Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return _activeSelf && !isAsset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			_activeSelf = value;
			if (activeInHierarchy)
				Engine.AwakeHierarchy(this);
		}

		internal void SetActiveSilently(bool value)
		{
			_activeSelf = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = Engine.Create(componentType, this);
			components.Add(c);
			if (activeInHierarchy)
				Engine.Awake(c);
			return c;
		}

		public Component AddComponent(string className)
		{
			Type type = Engine.FindType(className);
			if (type == null)
				throw new ArgumentException("AddComponent: no class named " + className);
			return AddComponent(type);
		}

		public Component GetComponent(Type type)
		{
			Component found = components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
			if (found == null && isBlank && Engine.IsConcreteComponent(type))
				found = AddComponent(type);
			return found;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponentsInChildren<T>().FirstOrDefault();
			if (found == null && isBlank && Engine.IsConcreteComponent(typeof(T)))
				found = (T)(object)AddComponent(typeof(T));
			return found;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeSelf)
				return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform)
				Collect(child.gameObject, list, includeInactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Send(c, methodName, value);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Finds an active object of the scene by name or path; when none is there, makes a blank
		/// one at that path, as the scene that held it is not part of this project.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			IEnumerable<GameObject> roots = Engine.SceneObjects().Where(g => g.transform.parent == null && g.activeInHierarchy);
			if (parts.Length == 1)
			{
				GameObject any = Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
				if (any != null)
					return any;
			}
			GameObject root = roots.FirstOrDefault(g => g.name == parts[0]) ?? Engine.MakeBlank(parts[0], null);
			Transform found = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
			return found == null ? null : found.gameObject;
		}
	}
}
