/*
 * Interstitial client that only writes each call to the Unity console. It never calls back into
 * its listener, so no ad events are ever raised through it.
 */
using UnityEngine;

namespace SDK.Common
{
	class DummyAdClient : IntertitialAdClient
	{
		IAdListener listener;

		public DummyAdClient (IAdListener listener)
		{
			this.listener = listener;
			Debug.Log ("Created DummyAdClient");
		}

		// ======================================================
		// Common	
		// ======================================================
		public void setAdListener()
		{
			Debug.Log ("Dummy set ads listener");
		}

		public void loadAds(string param)
		{
			// With no onLoaded following, GamePlay's loaded flags stay false under this client.
			Debug.Log ("Dummy load ad with activity, param = " + param);
		}

		public void loadAndShowAds(string param)
		{
			Debug.Log ("Dummy load & show ad with activity, param = " + param);
		}

		public void showAds(string param)
		{
			Debug.Log ("Dummy show ad with activity, param = " + param);
		}

		// ======================================================
		// Test	
		// ======================================================
		public void showTest(string str)
		{
			Debug.Log ("Dummy " + str);
		}
	}
}
