/*
 * Java class names used by the Android bridge to find the SDK's entry class, its interstitial API,
 * its listener interface and Unity's player class.
 */
namespace SDK.Android
{
	class Utils
	{
		public const string ActionClassName = "com.unity.game.Start"; 
		public const string IAdsClassName = "com.unity.game.Interstitial"; 

		public const string UnityAdsListenerClassName = "com.unity.game.OnAdsListener";
		public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";

		public Utils()
		{
		}
	}
}
