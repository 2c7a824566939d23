// Stand-in for the Unity engine's player loop (Unity is the host and is not rebuilt): scenes,
// messages, coroutines, 2D physics and frames of a fixed step, as far as this game needs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static bool building;
		internal static string level;
		internal static List<Object> destroyed = new List<Object> ();
		static List<Routine> routines = new List<Routine> ();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
		}

		// Destroys the scene, runs the builder registered under that name, then wakes what it built.
		public static void Load (string name)
		{
			foreach (GameObject go in objects.ToArray ()) {
				Remove (go);
			}
			building = true;
			scenes [name] ();
			building = false;
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null) Wake (go);
			}
		}

		// Keeps a built hierarchy out of the scene, for Instantiate alone.
		public static void Prefab (GameObject go)
		{
			objects.Remove (go);
			go.inScene = false;
			foreach (Transform child in go.transform.children) {
				Prefab (child.gameObject);
			}
		}

		static void Remove (GameObject go)
		{
			if (!go.inScene) return;
			Prefab (go);
			foreach (Behaviour b in go.GetComponentsInChildren<Behaviour> ()) {
				if (b.awoken) Send (b, "OnDestroy");
			}
		}

		// One frame: Start where it is due, physics, Update, coroutines, then the end of the frame.
		public static void Frame ()
		{
			frame++;
			Time.deltaTime = step;
			Starts ();
			foreach (Rigidbody2D body in Components<Rigidbody2D> ()) {
				Move (body);
			}
			foreach (Behaviour b in Components<Behaviour> ()) {
				if (b.started && Live (b)) Send (b, "Update");
			}
			foreach (Routine r in routines.ToArray ()) {
				if (r.frame <= frame) Step (r);
			}
			foreach (Object o in destroyed.ToArray ()) {
				Component c = o as Component;
				if (c != null) c.gameObject.components.Remove (c);
				else Remove ((GameObject)o);
			}
			destroyed.Clear ();
			Input.keyDown = KeyCode.None;
			Input.mouseDown = false;
			if (level != null) {
				string name = level;
				level = null;
				Load (name);
				// Input reaches a new scene only after its Start, as in Unity.
				Starts ();
			}
		}

		static void Starts ()
		{
			foreach (Behaviour b in Components<Behaviour> ()) {
				if (!b.started && Live (b)) {
					b.started = true;
					Send (b, "Start");
				}
			}
		}

		static bool Live (Behaviour b)
		{
			return b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
		}

		internal static List<T> Components<T> ()
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is T) found.Add ((T)(object)c);
				}
			}
			return found;
		}

		// Messages are found by name, private ones included, as Unity sends them.
		internal static void Send (object target, string message, params object[] args)
		{
			MethodInfo m = target.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Wake (GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray ()) {
				Wake (c as Behaviour);
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Wake (child.gameObject);
			}
		}

		internal static void Wake (Behaviour b)
		{
			if (b == null || b.awoken) return;
			b.awoken = true;
			Send (b, "Awake");
			if (b.enabled) Send (b, "OnEnable");
		}

		// A coroutine runs to its first yield at once; null waits a frame, WaitForSeconds that much game time.
		internal static void Run (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine ();
			r.owner = owner;
			r.body = body;
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			// A coroutine stops with its object.
			if (r.owner != null && !r.owner.gameObject.inScene || !r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame + (wait == null ? 1 : Math.Max (1, (int)Math.Ceiling (wait.seconds / step - 0.001)));
		}

		// A body moves by its velocity. Where its path meets the collider of an object that has no
		// body of its own, nearest first, both objects get OnCollisionEnter2D.
		static void Move (Rigidbody2D body)
		{
			Vector3 from = body.transform.position, d = body.velocity * step;
			Collider2D hit = null;
			float nearest = 1;
			foreach (Collider2D c in Components<Collider2D> ()) {
				if (c.GetComponent<Rigidbody2D> () != null) continue;
				Vector3 f = from - c.transform.position;
				float a = d.x * d.x + d.y * d.y, b = f.x * d.x + f.y * d.y;
				float disc = b * b - a * (f.x * f.x + f.y * f.y - c.radius * c.radius);
				if (a == 0 || disc < 0) continue;
				float s = (-b - (float)Math.Sqrt (disc)) / a;
				if (s >= 0 && s <= nearest) {
					nearest = s;
					hit = c;
				}
			}
			body.transform.localPosition = body.transform.localPosition + d * nearest;
			if (hit != null) {
				Collide (body.gameObject, hit.gameObject);
				Collide (hit.gameObject, body.gameObject);
			}
		}

		static void Collide (GameObject go, GameObject other)
		{
			Collision2D collision = new Collision2D ();
			collision.gameObject = other;
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour) Send (c, "OnCollisionEnter2D", collision);
			}
		}
	}
}
