// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: messages, Invoke and coroutines
// run by the frames of Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject
		{
			get { return _gameObject; }
			internal set { _gameObject = value; }
		}

		public Transform transform { get { return _gameObject.transform; } }
		public AudioSource audio { get { return _gameObject.audio; } }
		public Camera camera { get { return _gameObject.camera; } }
		public Renderer renderer { get { return _gameObject.renderer; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it calls no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Invocation
		{
			public string method;
			public float due;
			public float repeat = -1;
		}

		internal readonly List<Invocation> invokes = new List<Invocation>();

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new Invocation { method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Invocation { method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke()
		{
			invokes.Clear();
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return invokes.Exists(i => i.method == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			Engine.StartCoroutine(co);
			return co;
		}

	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class HideInInspector : Attribute { }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
