// Stand-in for UnityEngine.Transform: the hierarchy, local and world positions (translation and
// scale; rotation is kept but not applied) and Find, which makes missing children on blank objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParentSilently(Transform value)
		{
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = value;
			if (value != null)
				value.children.Add(this);
		}

		internal void SetParent(Transform value)
		{
			SetParentSilently(value);
			if (gameObject.activeInHierarchy)
				Engine.AwakeHierarchy(gameObject);
		}

		internal Transform root { get { return _parent == null ? this : _parent.root; } }

		Vector3 lossyScale
		{
			get
			{
				Vector3 s = _parent == null ? new Vector3(1, 1, 1) : _parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			return position + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, d = p - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		/// <summary>
		/// Finds a child by name or path. On a blank object the missing child is made, as the
		/// scene or prefab that held it is not part of this project.
		/// </summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (next == null)
				{
					if (!t.gameObject.isBlank)
						return null;
					next = Engine.MakeBlank(part, t).transform;
				}
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return children.Where(c => !c.destroyed).ToList().GetEnumerator();
		}
	}
}
