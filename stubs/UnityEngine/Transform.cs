// Stand-in for UnityEngine.Transform: the hierarchy and local/world placement (translation only in world space).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each transform's parent link and its parent's child list in step when reparenting.
	/// Unlike Unity, rotation returns only the local rotation, ignoring parents, and Rotate adds
	/// Euler angles instead of composing rotations, so turning on several axes at once can differ.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == parentValue) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			gameObject.Activated(was);
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public void Rotate(float x, float y, float z) { localEulerAngles = localEulerAngles + new Vector3(x, y, z); }

		public Transform GetChild(int index) { return children[index]; }

		// A child by name, or a path of names separated by '/'; a placeholder makes the child it lacks, as its prefab had it.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null && t.gameObject.placeholder)
				{
					next = new GameObject(part) { placeholder = true, fillDepth = t.gameObject.fillDepth + 1 }.transform;
					next.SetParent(t, false);
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.SetParent(null);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
