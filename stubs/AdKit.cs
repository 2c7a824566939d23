// Stand-in for the Java side of the Android ad plug-in, an ad service that is not rebuilt here:
// the classes that AndroidJavaClass binds to by their Java names. Ads are only said to be shown.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject ();
	}
}

namespace com.unity.game
{
	public class Start
	{
		internal static string appId;

		public static void run (AndroidJavaObject activity, string app_id, string kind)
		{
			appId = app_id;
			Debug.Log ("ad kit started: app id " + app_id);
		}

		public static void showTest (AndroidJavaObject activity, string text)
		{
			Debug.Log ("test message: " + text);
		}
	}

	public class Interstitial
	{
		static AndroidJavaProxy listener;
		static HashSet<string> loaded = new HashSet<string> ();

		public static void setAdsListener (AndroidJavaProxy proxy)
		{
			listener = proxy;
		}

		public static void loadAds (string param, AndroidJavaObject activity)
		{
			Engine.Run (null, Answer (param, true, false));
		}

		public static void showAds (string param, AndroidJavaObject activity)
		{
			Engine.Run (null, Answer (param, false, true));
		}

		public static void loadAndShowAds (string param, AndroidJavaObject activity)
		{
			Engine.Run (null, Answer (param, true, true));
		}

		// The listener is answered half a second later, never inside the call that asked.
		static IEnumerator Answer (string param, bool load, bool show)
		{
			yield return new WaitForSeconds (0.5f);
			if (load && Start.appId == null) {
				Call ("onError", param);
				yield break;
			}
			if (load) {
				loaded.Add (param);
				Call ("onLoaded", param);
			}
			if (show && loaded.Remove (param)) {
				Debug.Log ("ad shown: " + param);
				Call ("onDismissed", param);
			} else if (show) {
				Call ("onError", param);
			}
		}

		static void Call (string method, string param)
		{
			listener.Invoke (method, new object[] { param });
		}
	}
}
