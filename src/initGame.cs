/*
 * Starts an SDK once per run, quits on Escape, and toggles a saved sound flag with a matching
 * button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class initGame : MonoBehaviour
{

		public Image imgSound;
		public Sprite soundOn;
		public Sprite soundOff;
		/// <summary>
		/// Static, so it outlives scene reloads and the SDK starts only once.
		/// </summary>
		private static int countPlay;

		static SDK.Api.SDKControl sdkControl = null;
		void Start ()
		{
				if (countPlay == 0) {
						sdkControl = new SDK.Api.SDKControl ();
						sdkControl.startSDK ("gunblood");
						countPlay++;
				}
		}

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.Quit ();
				}
		}

		public void switchSound ()
		{
				// An unset key reads as 0, so the first tap shows the off sprite.
				if (PlayerPrefs.GetInt ("sound") == 0) {
						imgSound.sprite = soundOff;
						PlayerPrefs.SetInt ("sound", 123);
				} else {
						imgSound.sprite = soundOn;
						PlayerPrefs.SetInt ("sound", 0);
				}
		}
}
