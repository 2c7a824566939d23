// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Deep-copies the hierarchy; a field that points inside it points to the copy, the others stay.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> copies = new Dictionary<object, object> ();
			GameObject copy = Copy ((GameObject)original, null, copies);
			copy.name += "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localEulerAngles = rotation.eulerAngles;
			foreach (object c in copies.Values) {
				for (Type t = c.GetType (); t != typeof(Component) && t != typeof(GameObject); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (c), other;
						if (value != null && copies.TryGetValue (value, out other)) f.SetValue (c, other);
					}
				}
			}
			Engine.Wake (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<object, object> copies)
		{
			GameObject go = new GameObject (original.name);
			go.activeSelf = original.activeSelf;
			go.layer = original.layer;
			go.tag = original.tag;
			Transform t = go.transform, o = original.transform;
			t.parent = parent;
			t.localPosition = o.localPosition;
			t.localEulerAngles = o.localEulerAngles;
			t.localScale = o.localScale;
			copies [original] = go;
			copies [o] = t;
			foreach (Component c in original.components) {
				Component n = (Component)c.MemberwiseClone ();
				n.gameObject = go;
				Behaviour b = n as Behaviour;
				if (b != null) b.awoken = b.started = false;
				go.components.Add (n);
				copies [c] = n;
			}
			foreach (Transform child in o.children) {
				Copy (child.gameObject, t, copies);
			}
			return go;
		}

		// Destroyed at the end of the frame.
		public static void Destroy (Object obj)
		{
			Engine.destroyed.Add (obj);
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (Component c in Engine.Components<Component> ()) {
				if (type.IsInstanceOfType (c)) return c;
			}
			return null;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return (T)FindObjectOfType (typeof(T));
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool inScene = true;
		internal List<Component> components = new List<Component> ();

		// A new object joins the running scene.
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			// Deactivating sends no OnDisable here, and reactivating an object already awoken
			// sends no second OnEnable, unlike Unity, which sends both every time.
			if (!was && activeInHierarchy && inScene && !Engine.building) Engine.Wake (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (inScene && !Engine.building && activeInHierarchy) Engine.Wake (c as Behaviour);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		/// <summary>
		/// Inactive children and their components are included here, unlike Unity, whose default
		/// call skips inactive ones.
		/// </summary>
		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component c in components) {
				if (c is T) found.Add ((T)(object)c);
			}
			foreach (Transform child in transform.children) {
				found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			}
			return found.ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Send (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Run (this, routine);
		}
	}

	// Turns compose by adding Euler angles: exact for a turn about y above turns about z.
	public class Transform : Component
	{
		Transform _parent;
		Vector3 _euler;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return _parent; }
			// Local position, turn and scale are kept when the parent changes, unlike Unity, where
			// assigning parent keeps the world position.
			set {
				if (_parent != null) _parent.children.Remove (this);
				_parent = value;
				if (value != null) value.children.Add (this);
			}
		}

		public Vector3 localEulerAngles {
			get { return _euler; }
			set { _euler = new Vector3 ((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360); }
		}

		public Vector3 eulerAngles {
			get { return _parent == null ? _euler : _parent.eulerAngles + _euler; }
		}

		public Vector3 position {
			// Parent scale does not stretch the child's offset here, unlike Unity, where a
			// parent's scale does.
			get { return _parent == null ? localPosition : _parent.position + Turn (localPosition, _parent.eulerAngles, 1); }
		}

		public Vector3 up {
			get { return Turn (new Vector3 (0, 1, 0), eulerAngles, 1); }
			set { Aim (value, 90); }
		}

		/// <summary>
		/// Only a setter exists here, unlike Unity, where right can also be read.
		/// </summary>
		public Vector3 right {
			set { Aim (value, 0); }
		}

		// Turns about z so that the local axis at that angle points along the world direction.
		void Aim (Vector3 direction, float axis)
		{
			Vector3 d = _parent == null ? direction : Turn (direction, _parent.eulerAngles, -1);
			localEulerAngles = new Vector3 (0, 0, (float)(Math.Atan2 (d.y, d.x) * 180 / Math.PI) - axis);
		}

		// Unity turns a vector about z, then x, then y; sign -1 undoes that.
		static Vector3 Turn (Vector3 v, Vector3 e, int sign)
		{
			if (sign > 0) return Axis (Axis (Axis (v, e.z, 0, 1), e.x, 1, 2), e.y, 2, 0);
			return Axis (Axis (Axis (v, -e.y, 2, 0), -e.x, 1, 2), -e.z, 0, 1);
		}

		static Vector3 Axis (Vector3 v, float degrees, int i, int j)
		{
			double a = degrees * Math.PI / 180, cos = Math.Cos (a), sin = Math.Sin (a);
			float[] p = { v.x, v.y, v.z };
			float pi = p [i];
			p [i] = (float)(pi * cos - p [j] * sin);
			p [j] = (float)(pi * sin + p [j] * cos);
			return new Vector3 (p [0], p [1], p [2]);
		}
	}
}
