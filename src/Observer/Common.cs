/*
 * Static logging and assertion helpers that wrap UnityEngine.Debug. The Log and Warning overloads
 * are marked Conditional("DEBUG") and the Assert overloads Conditional("ASSERT"). In builds that
 * do not define the symbol, every call to them is removed, including the evaluation of its
 * arguments.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using String = System.String;
using Type = System.Type;
using Debug = UnityEngine.Debug;
using System.Diagnostics;

namespace Observer
{
	/// <summary>
	/// Editor debug tools.
	/// </summary>
	public class Common{

		[Conditional("DEBUG")]
		public static void Log( object message)
		{
			Debug.Log(message);
		}
		
		[Conditional("DEBUG")]
		public static void Log(string format, params object[] args)
		{
			// string.Format throws FormatException if format refers to an index beyond args.
			Debug.Log(string.Format(format,args));
		}
		
		[Conditional("DEBUG")]
		public static void LogWarning(object message, Object context)
		{
			Debug.LogWarning(message,context);
		}

		[Conditional("DEBUG")]
		public static void LogWarning(Object context, string format, params object[] args)
		{
			Debug.LogWarning(string.Format(format, args), context);
		}
		
		[Conditional("DEBUG")]
		public static void Warning( bool condition, object message)
		{
			// Warning logs only when the condition is false, so the condition states what is
			// expected to hold.
			if (!condition)
			{
				Debug.LogWarning( message);
			}
		}
		
		[Conditional("DEBUG")]
		public static void Warning( bool condition, object message, Object context)
		{
			if (!condition)
			{
				Debug.LogWarning(message, context);
			}
		}
		
		[Conditional("DEBUG")]
		public static void Warning( bool condition, Object context, string format, params object[] args)
		{
			if (!condition)
			{
				Debug.LogWarning(string.Format(format, args), context);
			}
		}

		[Conditional("ASSERT")]
		public static void Assert(bool condition)
		{
			if (!condition)
			{
				// A failed assertion throws UnityException, which aborts the caller instead of
				// only logging.
				throw new UnityException();
			}
		}
		
		[Conditional("ASSERT")]
		public static void Assert(bool condition, string message)
		{
			if (!condition)
			{
				throw new UnityException(message);
			}
		}
		
		[Conditional("ASSERT")]
		public static void Assert(bool condition, string format, params object[] args)
		{
			if (!condition)
			{
				throw new UnityException(string.Format(format,args));
			}
		}
	}
}
