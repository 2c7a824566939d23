/*
 * Android SDK client that fetches Unity's current activity once, then starts the SDK by calling
 * the Java run method with the app id and a fixed "game" argument.
 */
using UnityEngine;

using SDK.Common;

namespace SDK.Android
{
	class AndroidSDKClient : SDKClient
	{
		AndroidJavaObject activity;
		AndroidJavaClass action;

		public AndroidSDKClient ()
		{
			AndroidJavaClass playerClass = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			action = new AndroidJavaClass(Utils.ActionClassName);
		}

		public void startSDK(string app_id)
		{
			action.CallStatic ("run", activity, app_id, "game");
		}

		public void showTest(string str)
		{
			action.CallStatic ("showTest", activity, str);
		}
	}
}
