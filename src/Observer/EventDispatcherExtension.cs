/*
 * Extension methods that let any MonoBehaviour register for, or post events on, the shared
 * EventDispatcher.Instance.
 */
using UnityEngine;
using System;

using Object = UnityEngine.Object;

namespace Observer
{
	public static class EventDispatcherExtension
	{
		public static void RegisterListener(this MonoBehaviour sender, EventID eventID, Action<Component, object> callback)
		{
			// The sender is not passed on, so the registration is not tied to this component.
			EventDispatcher.Instance.RegisterListener(eventID, callback);
		}

		public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param)
		{
			// The posting component becomes the sender handed to every callback.
			EventDispatcher.Instance.PostEvent(eventID, sender, param);
		}

		public static void PostEvent(this MonoBehaviour sender, EventID eventID)
		{
			EventDispatcher.Instance.PostEvent(eventID, sender, null);
		}

		public static void LogMessage(this MonoBehaviour send, string s)
		{
			Debug.Log(s);
		}
	}
}
