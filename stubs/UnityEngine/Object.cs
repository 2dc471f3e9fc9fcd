// Stand-in for UnityEngine.Object: Unity's null semantics (a destroyed object equals null),
// Destroy at the end of the frame, DontDestroyOnLoad, Instantiate and FindObjectOfType.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;
		internal bool destroyPending;

		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public override string ToString()
		{
			return _name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go)
				return Engine.Clone(go, null);
			if (original is Component c)
			{
				GameObject clone = Engine.Clone(c.gameObject, null);
				return clone.GetComponent(c.GetType());
			}
			// Only game objects and components can be cloned here; Unity's Instantiate also copies
			// other objects such as materials.
			throw new ArgumentException("Instantiate: cannot clone " + original);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.LiveComponents().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

	}
}
