/*
 * Java listener proxy that forwards the SDK's onLoaded, onError and onDismissed callbacks, each
 * with the ad slot's param, to a C# IAdListener.
 */
using System;
using UnityEngine;

using SDK.Common;

namespace SDK.Android
{
	class AdListener : AndroidJavaProxy
	{
		IAdListener listener;

		internal AdListener(IAdListener listener)
			:base(Utils.UnityAdsListenerClassName)
		{
			this.listener = listener;
		}

		void onLoaded(String param)
		{
			listener.onLoaded (param);
		}

		void onError(String param)
		{
			listener.onError (param);
		}

		void onDismissed(String param)
		{
			listener.onDismissed (param);
		}
	}
}
