// Stand-in for the Unity engine: Object, GameObject, Component, Transform and Collider, with only
// the members the game's scripts call. Plain working code written for this project, not Unity's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b))
				return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied and the rotation argument is ignored; Unity also
			// clones a component with its object and applies the rotation.
			GameObject copy = Host.Copy ((GameObject)original);
			copy.transform.position = position;
			Host.Awaken (copy);
			return copy;
		}

		public static void Destroy (Object obj, float t = 0)
		{
			// Only a GameObject is accepted here, while Unity's Destroy also removes a single
			// component.
			Host.Destroy ((GameObject)obj, t);
		}

		/// <summary>
		/// Only a GameObject is accepted; Unity also takes a component and keeps its whole object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, keep, live;
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.Created (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (ReferenceEquals (transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			Host.Refresh (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)AddComponent (typeof (T));
		}

		internal Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			if (live)
				Host.Refresh (this);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		// Active objects only, this one included.
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found) where T : Component
		{
			if (!go.active)
				return;
			foreach (Component c in go.components)
				if (c is T)
					found.Add ((T)c);
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, found);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Collider collider {
			get { return GetComponent<Collider> (); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	// No rotation: world position = parent's world position + parent's world scale x local position.
	public sealed class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return _parent; }
			set {
				if (!ReferenceEquals (_parent, null))
					_parent.children.Remove (this);
				// Reparenting keeps localPosition, so the world position moves with the new
				// parent; Unity's parent setter keeps the world position instead.
				_parent = value;
				if (!ReferenceEquals (value, null))
					value.children.Add (this);
			}
		}

		internal Vector3 lossyScale {
			get { return ReferenceEquals (_parent, null) ? localScale : Vector3.Scale (_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return ReferenceEquals (_parent, null) ? localPosition : _parent.position + Vector3.Scale (_parent.lossyScale, localPosition); }
			set { localPosition = ReferenceEquals (_parent, null) ? value : _parent.InverseTransformPoint (value); }
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 d = point - position, s = lossyScale;
			return new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
		}

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
	}
}
