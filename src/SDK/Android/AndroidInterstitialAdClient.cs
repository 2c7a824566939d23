/*
 * Android interstitial client. The constructor looks up Unity's current activity and the SDK's
 * Java classes once. Each ad call then becomes a static Java call that passes the slot param and
 * that activity.
 */
using UnityEngine;

using SDK.Common;

namespace SDK.Android
{
	class AndroidInterstitialAdClient : IntertitialAdClient
	{
		AndroidJavaObject activity;
		AndroidJavaClass action;
		AndroidJavaClass iAds;
		IAdListener listener;

		public AndroidInterstitialAdClient (IAdListener listener)
		{
			this.listener = listener;
			AndroidJavaClass playerClass = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			action = new AndroidJavaClass(Utils.ActionClassName);

			iAds = new AndroidJavaClass(Utils.IAdsClassName);
		}
			
		public void setAdListener()
		{
			// A new proxy wraps the stored listener; the Java side calls back into it when ad
			// state changes.
			iAds.CallStatic ("setAdsListener", new AdListener(listener));
		}

		public void loadAds(string param)
		{
			// Loading only requests the ad; readiness arrives later through the listener's
			// onLoaded.
			iAds.CallStatic ("loadAds", param, activity);
		}

		public void loadAndShowAds(string param)
		{
			iAds.CallStatic ("loadAndShowAds", param, activity);
		}

		public void showAds(string param)
		{
			iAds.CallStatic ("showAds", param, activity);
		}

		// ======================================================
		// Test	
		// ======================================================

		public void showTest(string str)
		{
			action.CallStatic ("showTest", activity, str);
		}
	}
}
