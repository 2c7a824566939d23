/*
 * Creates the platform clients; both methods always return the Android implementations, whatever
 * platform is running.
 */
using UnityEngine;
using SDK.Common;

namespace SDK
{
	class SDKClientFactory
	{
		public SDKClientFactory()
		{
		}

		internal static SDKClient GetISDKClient()
		{
			return new SDK.Android.AndroidSDKClient ();
		}

		internal static IntertitialAdClient GetIAdClient(IAdListener listener)
		{
			return new SDK.Android.AndroidInterstitialAdClient (listener);
		}
	}
}
