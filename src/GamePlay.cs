/*
 * Drives interstitial ads in the game scene through an InterstitialAdControl created in Start.
 * Each ad slot is named by a string param. loadAds requests an ad, and the SDK later answers
 * through AdLoaded, AdError or AdDismissed with that same param. The handlers set per-slot loaded
 * flags and hide the loading overlays. The show methods display an ad only when its flag is set;
 * otherwise they fall back to the menu scene or retry the game-over slot.
 */
using UnityEngine;
using UnityEngine.UI;

using SDK.Api;

public class GamePlay : MonoBehaviour {

	public GameObject loadingTH2;
	public GameObject loadingTH3;

	private InterstitialAdControl interAdControl;
	private bool isLoadedBackToMenu;
	private bool isLoadedGameOver;

	public void loadAndShowAdsTH1() {
		interAdControl.loadAndShowAds ("play_game");
	}
	public void loadAdsTH2() {
		interAdControl.loadAds ("back_to_menu");
		loadingTH2.SetActive (true);
	}
	public void showAdsTH2() {
		if (isLoadedBackToMenu) {
			interAdControl.showAds ("back_to_menu");
			// Clearing the flag means the next show needs a fresh load and another AdLoaded.
			isLoadedBackToMenu = false;
		} else {
			Application.LoadLevel ("demo");
		}
	}

	public void loadAdsTH3() {
		interAdControl.loadAds ("game_over");
		loadingTH3.SetActive (true);
	}
	public void showAdsTH3() {
		if (isLoadedGameOver) {
			interAdControl.showAds ("game_over");
			isLoadedGameOver = false;
		} else {
			interAdControl.showTest("Show popup Game Over");
			interAdControl.loadAds ("game_over");
		}
	}

	void Start () {
		interAdControl = new InterstitialAdControl ();
		// Registers the SDK callback proxy; the three handlers below receive nothing until this
		// has run.
		interAdControl.setAdListener ();

		interAdControl.AdLoaded += HandleAdLoaded;
		interAdControl.AdError += HandleAdError;
		interAdControl.AdDismissed += HandleAdDismissed;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("demo");
		}
	}

	public void HandleAdLoaded(object sender, AdListenerEventAgr args) {
		// Params other than these two slots are only echoed through showTest.
		if (args.param == "back_to_menu") {
			isLoadedBackToMenu = true;
			loadingTH2.SetActive (false);
		} else if(args.param == "game_over") {
			isLoadedGameOver = true;
			loadingTH3.SetActive (false);
		}
		interAdControl.showTest ("HandleAdLoaded event received with param = " + args.param);
	}
	
	public void HandleAdError(object sender, AdListenerEventAgr args) {
		if (args.param == "back_to_menu") {
			Application.LoadLevel ("demo");
		} else if(args.param == "game_over") {
			interAdControl.showTest("Show popup Game Over");
			interAdControl.loadAds ("game_over");
		}
		interAdControl.showTest("HandleAdFailed event received with param = " + args.param);
	}
	
	public void HandleAdDismissed(object sender, AdListenerEventAgr args) {
		if (args.param == "back_to_menu") {
			Application.LoadLevel ("demo");
		} else if(args.param == "game_over") {
			interAdControl.showTest("Show popup Game Over");
			interAdControl.loadAds ("game_over");
		}
		interAdControl.showTest("HandleAdDismissed event received with param = " + args.param);
	}
}
