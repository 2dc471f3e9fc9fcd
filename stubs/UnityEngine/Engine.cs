// Stand-in only, no Unity counterpart: the engine's frame loop. Step runs one frame (pending
// Starts, Updates, due Invokes, coroutines, then end-of-frame destroys and a pending level load);
// Reset clears the whole scene for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Object> _toDestroy = new List<Object>();
		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
		static bool _inFrame;
		internal static string pendingLevel;
		internal static AsyncOperation pendingLoad;

		public static int frameCount { get; private set; }

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Step(float deltaTime)
		{
			_inFrame = true;
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			try
			{
				List<MonoBehaviour> behaviours = Running().ToList();
				RunStarts(behaviours);
				foreach (MonoBehaviour b in behaviours)
					if (b.started && IsRunning(b))
						Send(b, "Update", null);
				// As in Unity, a behaviour added during the frame starts within that frame; its
				// first Update comes with the next one.
				for (List<MonoBehaviour> added; (added = Running().Where(b => !b.started).ToList()).Count > 0;)
					RunStarts(added);
				foreach (MonoBehaviour b in LiveComponents().OfType<MonoBehaviour>().ToList())
					RunInvokes(b);
				foreach (Coroutine co in _coroutines.ToList())
					if (!(co.waitingFor is WaitForEndOfFrame))
						Resume(co);
				foreach (Coroutine co in _coroutines.ToList())
					if (co.waitingFor is WaitForEndOfFrame)
						Resume(co);
			}
			finally
			{
				_inFrame = false;
			}
			EndOfFrame();
		}

		/// <summary>Runs frames of 1/30 s for the given number of seconds.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += 1 / 30f)
				Step(1 / 30f);
		}

		/// <summary>Destroys every object, restarts the clock and forgets the loaded level.</summary>
		public static void Reset()
		{
			// An OnDestroy may make an object (a singleton asked for again): it goes too.
			while (_objects.Count > 0)
				foreach (GameObject go in _objects.ToList())
					DestroyNow(go);
			_coroutines.Clear();
			_toDestroy.Clear();
			Resources.Clear();
			pendingLevel = null;
			pendingLoad = null;
			Application.Reset();
			Time.time = 0;
			Time.deltaTime = 0;
			frameCount = 0;
		}

		static void RunStarts(List<MonoBehaviour> behaviours)
		{
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && IsRunning(b))
				{
					b.started = true;
					Send(b, "Start", null);
				}
		}

		static bool IsRunning(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return LiveComponents().OfType<MonoBehaviour>().Where(IsRunning);
		}

		/// <summary>The objects of the scene that have no parent.</summary>
		public static GameObject[] RootObjects()
		{
			return SceneObjects().Where(g => g.transform.parent == null).ToArray();
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return _objects.Where(g => !g.destroyed).ToList();
		}

		internal static IEnumerable<Component> LiveComponents()
		{
			return SceneObjects().SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);
		}

		internal static void Register(GameObject go)
		{
			_objects.Add(go);
		}

		static void RunInvokes(MonoBehaviour b)
		{
			foreach (MonoBehaviour.Invocation i in b.invokes.ToList())
			{
				if (b.destroyed || !b.gameObject.activeInHierarchy || i.due > Time.time + 0.0001f)
					continue;
				if (i.repeat < 0)
					b.invokes.Remove(i);
				else
					i.due += Math.Max(i.repeat, 0.0001f);
				Send(b, i.method, null);
			}
		}

		// ------------------------------------------------------------------ messages

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				MethodInfo m1 = found.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? found.FirstOrDefault();
				if (m1 != null)
					return m1;
			}
			return null;
		}

		/// <summary>Calls a message method on a component, if it has one; exceptions are logged, as Unity does.</summary>
		internal static void Send(Component c, string name, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), name, arg != null);
			if (m == null)
				return;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb)
					mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Awake(Component c)
		{
			if (c.awoken || c.destroyed)
				return;
			c.awoken = true;
			if (c is MonoBehaviour)
				Send(c, "Awake", null);
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToList())
				Awake(c);
			foreach (Transform child in go.transform)
				AwakeHierarchy(child.gameObject);
		}

		/// <summary>Whether a coroutine waits on a web request.</summary>
		public static bool waitingForWeb { get { return _coroutines.Any(co => co.waitingFor is WWW); } }

		/// <summary>Sends a message to every live behaviour of the scene (OnApplicationQuit, OnApplicationFocus, ...).</summary>
		public static void Broadcast(string name, object arg = null)
		{
			foreach (MonoBehaviour b in LiveComponents().OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
				if (!b.destroyed)
					Send(b, name, arg);
		}

		// ------------------------------------------------------------------ coroutines

		internal static void StartCoroutine(Coroutine co)
		{
			_coroutines.Add(co);
			Resume(co);
		}

		static bool IsWaiting(object wait)
		{
			switch (wait)
			{
				case AsyncOperation op: return !op.isDone;
				case Coroutine other: return !other.done;
				default: return false;
			}
		}

		static void Resume(Coroutine co)
		{
			if (co.done)
				return;
			// Only a destroyed owner ends a coroutine here. An owner whose object has been
			// deactivated keeps running its coroutines, unlike Unity, which stops them when the
			// object is deactivated.
			if (co.owner.destroyed)
			{
				Finish(co);
				return;
			}
			if (IsWaiting(co.waitingFor))
				return;
			co.waitingFor = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitingFor = y;
				return;
			}
			Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			_coroutines.Remove(co);
		}

		// ------------------------------------------------------------------ destroy

		internal static void Destroy(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			// Outside Step the object is destroyed at once, unlike Unity, whose Destroy always
			// waits for the end of the current frame; inside a frame it is queued for EndOfFrame.
			if (!_inFrame)
			{
				DestroyNow(obj);
				return;
			}
			if (!obj.destroyPending)
			{
				obj.destroyPending = true;
				_toDestroy.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList())
					DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				_objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform)
					DestroyNow(c.gameObject);
				else
				{
					DestroyComponent(c);
					c.gameObject.components.Remove(c);
				}
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			if (c.awoken && c is MonoBehaviour)
				Send(c, "OnDestroy", null);
			c.destroyed = true;
		}

		static void EndOfFrame()
		{
			while (_toDestroy.Count > 0)
			{
				Object[] batch = _toDestroy.ToArray();
				_toDestroy.Clear();
				foreach (Object o in batch)
					DestroyNow(o);
			}
			if (pendingLevel != null)
				LoadLevelNow();
		}

		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		static void LoadLevelNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList())
				DestroyNow(go);
			int index = Application.SetLoadedLevel(level);
			if (pendingLoad != null)
			{
				pendingLoad.isDone = true;
				pendingLoad = null;
			}
			Broadcast("OnLevelWasLoaded", index);
		}

		// ------------------------------------------------------------------ placeholders and clones

		/// <summary>The game class of that name, from any loaded assembly.</summary>
		internal static Type FindType(string className)
		{
			if (_types.TryGetValue(className, out Type found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic || a.FullName.StartsWith("System") || a.FullName.StartsWith("Microsoft"))
					continue;
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				found = types.FirstOrDefault(t => t.Name == className && t.Namespace == null && typeof(Component).IsAssignableFrom(t));
				if (found != null)
					break;
			}
			_types[className] = found;
			return found;
		}

		internal static bool IsConcreteComponent(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters && type != typeof(Transform);
		}

		/// <summary>
		/// A blank stand-in for an object of a scene or prefab that is not here. If a game script
		/// has the object's name, the object carries it, as the real scene or prefab does.
		/// </summary>
		internal static GameObject MakeBlank(string name, Transform parent)
		{
			bool asset = parent != null && parent.gameObject.isAsset;
			var go = new GameObject(name, asset, true);
			if (parent != null)
				go.transform.SetParent(parent);
			return WithScript(go);
		}

		internal static GameObject MakePrefab(string name)
		{
			return WithScript(new GameObject(name, true, true));
		}

		static GameObject WithScript(GameObject go)
		{
			Type script = FindType(go.name);
			if (script != null && typeof(MonoBehaviour).IsAssignableFrom(script) && !script.IsAbstract && !script.ContainsGenericParameters)
				go.AddComponent(script);
			return go;
		}

		/// <summary>
		/// A new component. As Unity's serializer does, its public array and list fields start
		/// empty rather than null.
		/// </summary>
		internal static Component Create(Type type, GameObject owner)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			c.gameObject = owner;
			c.name = owner.name;
			return c;
		}

		/// <summary>A scene copy of an object: same name with (Clone), fresh copies of its scripts and children.</summary>
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			// (Clone) is added only when no parent is given, unlike Unity's Instantiate, which
			// gives the copy the (Clone) suffix with or without a parent.
			GameObject copy = CopyTree(original, parent, original.name + (parent == null ? "(Clone)" : ""));
			if (copy.activeInHierarchy)
				AwakeHierarchy(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, string name)
		{
			var copy = new GameObject(name, false, original.isBlank);
			copy.SetActiveSilently(original.activeSelf);
			copy.transform.SetParentSilently(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			foreach (Component c in original.components.Skip(1).Where(c => !c.destroyed))
			{
				// Each copied script is a new instance of the same type with its fields at their
				// defaults, unlike Unity's Instantiate, which copies the original's serialized
				// field values.
				copy.components.Add(Create(c.GetType(), copy));
			}
			foreach (Transform child in original.transform.children.ToList())
				if (!child.destroyed)
					CopyTree(child.gameObject, copy.transform, child.gameObject.name);
			return copy;
		}
	}
}
