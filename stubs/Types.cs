// Stand-in for the Unity engine: values, input, settings, components and the Android bridge.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float f)
		{
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity {
			get { return new Quaternion (); }
		}

		public static Quaternion Euler (Vector3 euler)
		{
			Quaternion q = new Quaternion ();
			q.eulerAngles = euler;
			return q;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	// The host sets the input; it is held for one frame.
	public static class Input
	{
		public static KeyCode keyDown;
		public static bool mouseDown;
		public static Vector3 mousePosition;

		public static bool GetKeyDown (KeyCode key)
		{
			return key == keyDown;
		}

		public static bool GetMouseButtonDown (int button)
		{
			// Only button 0 can be pressed here, unlike Unity, which also reports the other mouse
			// buttons.
			return button == 0 && mouseDown;
		}
	}

	public static class Application
	{
		// The scene changes at the end of the frame.
		public static void LoadLevel (string name)
		{
			Engine.level = name;
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}

		// No browser is opened: the address is printed.
		public static void OpenURL (string url)
		{
			Debug.Log ("open URL: " + url);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only int values are kept, in memory and for one process. Unity also stores floats and
		/// strings and keeps them between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			ints.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine ("warning: " + message);
		}

		public static void LogWarning (object message, Object context)
		{
			LogWarning (message);
		}
	}

	public class UnityException : Exception
	{
		public UnityException ()
		{
		}

		public UnityException (string message) : base (message)
		{
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static int Clamp (int value, int min, int max)
		{
			return Math.Min (Math.Max (value, min), max);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static float Range (float min, float max)
		{
			// The max itself is never returned here, while Unity's float Range can return it.
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class Animator : Component
	{
		public string state;
		Dictionary<string, int> ints;

		public void Play (string stateName)
		{
			state = stateName;
		}

		public void SetInteger (string name, int value)
		{
			if (ints == null) ints = new Dictionary<string, int> ();
			ints [name] = value;
		}

		public int GetInteger (string name)
		{
			int value = 0;
			if (ints != null) ints.TryGetValue (name, out value);
			return value;
		}
	}

	// A circle whose radius the scene sets.
	public class Collider2D : Component
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Rigidbody2D : Component
	{
		public Vector3 velocity;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		// The speaker is a device: the clip's name is printed.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			Debug.Log ("sound: " + clip.name);
		}
	}

	// Orthographic, on a fixed screen of 800 x 480 pixels, origin at the bottom left.
	public class Camera : Component
	{
		public const int screenWidth = 800, screenHeight = 480;
		public float orthographicSize = 5;

		public static Camera main {
			get {
				// Any camera counts, the first one found, unlike Unity, which returns the first
				// enabled camera tagged MainCamera.
				List<Camera> cameras = Engine.Components<Camera> ();
				return cameras.Count > 0 ? cameras [0] : null;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 point)
		{
			float unit = orthographicSize * 2 / screenHeight;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (point.x - screenWidth / 2) * unit, c.y + (point.y - screenHeight / 2) * unit, c.z + point.z);
		}
	}

	public class AndroidJavaObject
	{
	}

	// Binds to the stand-in class whose full name is the Java class name.
	public class AndroidJavaClass : AndroidJavaObject
	{
		Type type;

		public AndroidJavaClass (string className)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType (className, true);
		}

		public T GetStatic<T> (string fieldName)
		{
			return (T)type.GetField (fieldName).GetValue (null);
		}

		public void CallStatic (string methodName, params object[] args)
		{
			type.GetMethod (methodName).Invoke (null, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy (string javaInterface)
		{
		}

		// Calls the proxy's own method of that name, private ones included.
		public virtual AndroidJavaObject Invoke (string methodName, object[] args)
		{
			Engine.Send (this, methodName, args);
			return null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
