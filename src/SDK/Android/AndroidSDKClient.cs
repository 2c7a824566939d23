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
			AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			// Same class as Utils.ActionClassName, written here as a literal.
			action = new AndroidJavaClass("com.unity.game.Start");
		}

		public void startSDK(string app_id)
		{
			// Passes the current activity and app id; the trailing "game" string is sent
			// unchanged.
			action.CallStatic ("run", activity, app_id, "game");
		}

		public void showTest(string str)
		{
			action.CallStatic ("showTest", activity, str);
		}
	}
}
