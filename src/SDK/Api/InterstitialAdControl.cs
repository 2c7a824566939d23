/*
 * Public ad facade. The constructor gets a platform client from SDKClientFactory and passes itself
 * as that client's IAdListener. The public methods forward straight to the client. Callbacks that
 * arrive through the explicit IAdListener methods are wrapped in AdListenerEventAgr with the slot
 * param and raised as the AdLoaded, AdError and AdDismissed events.
 */
using System;

using SDK.Common;
using UnityEngine;

namespace SDK.Api
{
	public class InterstitialAdControl : IAdListener
	{
		private IntertitialAdClient client;

		/// <summary>
		/// Each event starts with an empty delegate, so raising it with no subscribers cannot throw
		/// NullReferenceException.
		/// </summary>
		public event EventHandler<AdListenerEventAgr> AdLoaded = delegate {};
		public event EventHandler<AdListenerEventAgr> AdError = delegate {};
		public event EventHandler<AdListenerEventAgr> AdDismissed = delegate {};

		public InterstitialAdControl ()
		{
			client = SDKClientFactory.GetIAdClient (this);
		}

		void SDK.Common.IAdListener.onLoaded(string param1){
			AdListenerEventAgr arg = new AdListenerEventAgr () {
				adsType = string.Empty,
				param = param1,
				error = string.Empty,
			};
			AdLoaded(this, arg);
		}
		void SDK.Common.IAdListener.onError(string param1){
			
			AdListenerEventAgr arg = new AdListenerEventAgr () {
				adsType = string.Empty,
				param = param1,
				error = string.Empty,
			};
			AdError(this, arg);
		}
		void SDK.Common.IAdListener.onDismissed(string param1){
			
			AdListenerEventAgr arg = new AdListenerEventAgr () {
				adsType = string.Empty,
				param = param1,
				error = string.Empty,
			};

			AdDismissed(this, arg);
		}

		// ======================================================
		// Common	
		// ======================================================

		public void setAdListener()
		{
			// Only this call registers the Java-side proxy, so none of the three events fire until
			// it has been made.
			client.setAdListener ();
		}

		public void loadAds(string param)
		{
			client.loadAds (param);
		}

		public void loadAndShowAds(string param)
		{
			client.loadAndShowAds (param);
		}

		public void showAds(string param)
		{
			client.showAds (param);
		}

		// ======================================================
		// Test
		// ======================================================

		public void showTest(string str)
		{
			client.showTest (str);
		}
	}
}
