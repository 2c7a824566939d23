/*
 * Menu scene script that starts the ad SDK once per process, quits the app on the Escape key and
 * loads the game scene from a button.
 */
using UnityEngine;
using UnityEngine.UI;

using SDK.Api;

public class DemoScript : MonoBehaviour {
	private static int countPlay;

	// Use this for initialization

	static SDK.Api.SDKControl sdkControl = null;

	void Start () {
		// countPlay is static, so returning to this scene later does not start the SDK a second
		// time.
		if(countPlay == 0)
		{
			sdkControl = new SDK.Api.SDKControl();
			sdkControl.startSDK("test_sdk");

			countPlay ++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	public void gamePlayOnclick()
	{
		Application.LoadLevel ("game");
	}
}
