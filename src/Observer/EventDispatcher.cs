/*
 * Maps each event ID to one multicast delegate on a lazily made scene object. A post calls that
 * ID's callbacks in the order they were registered, or logs a warning when none were.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Observer
{
	/// <summary>
	/// Made on first use in the running scene, so its listeners go with that scene.
	/// </summary>
	public class EventDispatcher : MonoBehaviour
	{
		static EventDispatcher _instance;
		Dictionary<EventID, Action<Component, object>> _listeners = new Dictionary<EventID, Action<Component, object>> ();

		public static EventDispatcher Instance {
			get {
				if (_instance == null) {
					_instance = new GameObject ("EventDispatcher").AddComponent<EventDispatcher> ();
				}
				return _instance;
			}
		}

		void OnDestroy ()
		{
			if (_instance == this) {
				_instance = null;
			}
		}

		public void RegisterListener (EventID eventID, Action<Component, object> callback)
		{
			Action<Component, object> listeners;
			_listeners.TryGetValue (eventID, out listeners);
			// A missing ID leaves listeners null, and adding the callback to null gives the
			// callback alone, so the first registration needs no special case.
			_listeners [eventID] = listeners + callback;
		}

		public void PostEvent (EventID eventID, Component sender, object param)
		{
			Action<Component, object> listeners;
			if (_listeners.TryGetValue (eventID, out listeners)) {
				listeners (sender, param);
			} else {
				Common.LogWarning ("PostEvent " + eventID + ": no listener", this);
			}
		}
	}
}
