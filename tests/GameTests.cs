/*
 * Plays the game through the example's host inside the test process, and checks the objects,
 * PlayerPrefs and printed lines that each input sequence leaves. Engine, input and PlayerPrefs are
 * static and shared by all tests, so parallel runs are off and tests set prefs before loading a
 * scene. All console output goes to one StringWriter that is never cleared, and Play returns only
 * what was printed since its own start. One test instead starts the built example as a separate
 * process, so that it begins with nothing set.
 */
using System.Linq;
using System.Diagnostics;
using System.IO;
using Observer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	static StringWriter output = new StringWriter ();

	static GameTests ()
	{
		// This is set once for the whole run, so every test's output lands in the same buffer.
		System.Console.SetOut (output);
	}

	// Starts a scene (or goes on in the one loaded) as the example does, plays the input lines and
	// returns what was printed meanwhile.
	static string Play (string scene, params string[] lines)
	{
		int from = output.GetStringBuilder ().Length;
		if (scene != null) {
			// The flag is cleared so that a test that later checks quit sees only its own Escape.
			Engine.quit = false;
			Program.Start (scene);
		}
		foreach (string line in lines) {
			Program.Play (line);
		}
		return output.ToString ().Substring (from);
	}

	// The example in a run of its own, as a user starts it.
	static string Run (string scene, params string[] lines)
	{
		// Runs example.dll from the test's own output folder, with the scene as its argument.
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", "example.dll " + scene);
		start.WorkingDirectory = System.AppContext.BaseDirectory;
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		using (Process p = Process.Start (start)) {
			p.StandardInput.Write (string.Join ("\n", lines) + "\n");
			// Closing input makes the example's ReadLine return null after the last line, so its
			// loop ends and ReadToEnd can finish.
			p.StandardInput.Close ();
			return p.StandardOutput.ReadToEnd ();
		}
	}

	static int Count (string text, string part)
	{
		// Splitting on the text gives one more piece than there are non-overlapping matches:
		// "a-b-a" split on "a" gives three pieces, so the count is two.
		return text.Split (part).Length - 1;
	}

	static GameObject Named (string name)
	{
		// Prefab objects are not in Engine.objects, so a name like cowboy3 finds nothing; scene
		// copies are named with "(Clone)".
		return Engine.objects.Find (go => go.name == name);
	}

	static Sprite Icon (string name)
	{
		return Named (name).GetComponent<Image> ().sprite;
	}

	static GameObject Cowboy (int layer)
	{
		// The player's cowboy copy is on layer 8 and the enemy's on layer 11, as the set-up test
		// checks.
		return Engine.objects.Find (go => go.layer == layer && go.GetComponent<centerControllEnemy> () != null);
	}

	static GameObject Part (int layer, string name)
	{
		return Cowboy (layer).GetComponentsInChildren<Collider2D> ().First (c => c.gameObject.name == name).gameObject;
	}

	// Holds ready through the countdown of a new duel: FIGHT has just been shown.
	static void Fight ()
	{
		PlayerPrefs.SetInt ("character", 1);
		PlayerPrefs.SetInt ("enemy", 9);
		// "wait 4.1" runs 205 frames of 0.02 s, long enough for the countdown from 3 to end on
		// FIGHT.
		Play ("GamePlay", "click ObseverController.downReady", "wait 4.1");
		Assert.Equal ("FIGHT", Named ("txtTime").GetComponent<Text> ().text);
	}

	[Fact]
	public void Menu_StartsTheKitOnce_SwitchesSound_EscapeQuits ()
	{
		PlayerPrefs.SetInt ("sound", 0);
		Play ("startGame", "click initGame.switchSound");
		// From sound 0, one switch stores 123 and shows the off sprite; a second switch goes back
		// to 0 and the on sprite.
		Assert.Equal (123, PlayerPrefs.GetInt ("sound"));
		Assert.Equal ("soundOff", Icon ("soundButton").name);
		Play (null, "click initGame.switchSound");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.Equal ("soundOn", Icon ("soundButton").name);
		Play (null, "click selectPlayer.VaoGame", "key Escape", "key Escape");
		Assert.True (Engine.quit);
		// The count runs over everything printed so far in the run, not only this test's part.
		Assert.Equal (1, Count (output.ToString (), "ad kit started: app id gunblood"));
	}

	[Fact]
	public void ChampionSelect_ShowsOnlyThePick_AndEntersTheDuel ()
	{
		PlayerPrefs.SetInt ("sound", 0);
		string said = Play ("startGame", "click selectPlayer.pickChampion 3");
		for (int i = 0; i < 10; i++) {
			Assert.Equal (i == 3, Named ("champion" + i).activeSelf);
			Assert.Equal (i == 3, Named ("khung" + i).activeSelf);
		}
		Assert.Contains ("sound: click", said);
		Play (null, "click selectPlayer.VaoGame");
		Assert.Equal (3, PlayerPrefs.GetInt ("character"));
		Assert.Equal (9, PlayerPrefs.GetInt ("enemy"));
		Assert.NotNull (Named ("cowboy3(Clone)"));
	}

	[Fact]
	public void DuelSetUp_PlacesThePlayerAndTheEnemy ()
	{
		PlayerPrefs.SetInt ("character", 2);
		PlayerPrefs.SetInt ("enemy", 7);
		Play ("GamePlay");
		GameObject player = Named ("cowboy2(Clone)"), enemy = Named ("cowboy7(Clone)");
		Assert.Equal (-6, player.transform.position.x);
		Assert.True (player.GetComponent<playerController> ().enabled);
		Assert.False (player.GetComponent<attackScript> ().enabled);
		Assert.All (player.GetComponentsInChildren<Collider2D> (), c => Assert.Equal (8, c.gameObject.layer));
		Assert.Equal (6, enemy.transform.position.x);
		// The enemy copy is turned 180 about y, so from x 6 it faces the player at x -6.
		Assert.Equal (180, enemy.transform.eulerAngles.y);
		Assert.True (enemy.GetComponent<attackScript> ().enabled);
		Assert.False (enemy.GetComponent<playerController> ().enabled);
		Assert.All (enemy.GetComponentsInChildren<Collider2D> (), c => Assert.Equal (11, c.gameObject.layer));
		Assert.Same (player, enemy.GetComponent<attackScript> ().player);
	}

	[Fact]
	public void Ready_RaisesTheArms_CountsDown_ThenFight ()
	{
		PlayerPrefs.SetInt ("sound", 0);
		// "wait 1" is 50 frames, one second into the countdown, which then reads 2.
		string said = Play ("GamePlay", "click ObseverController.downReady", "wait 1");
		Text time = Named ("txtTime").GetComponent<Text> ();
		Assert.Contains ("sound: ready", said);
		Assert.Equal ("2", time.text);
		foreach (int layer in new int[] { 8, 11 }) {
			attackScript cowboy = Cowboy (layer).GetComponent<attackScript> ();
			Assert.True (cowboy.hand.localEulerAngles.z >= 65);
			Assert.Equal (220, cowboy.rightHand.localEulerAngles.z);
			Assert.Equal (275, cowboy.leftHand.localEulerAngles.z);
		}
		// Releasing and pressing again starts the countdown over at 3.
		Play (null, "click ObseverController.upReady", "wait 1", "click ObseverController.downReady");
		Assert.Equal ("3", time.text);
		said = Play (null, "wait 5.5");
		Assert.Equal ("FIGHT", time.text);
		Assert.Equal (0, time.transform.localScale.x);
		Assert.Equal (0, time.transform.localScale.y);
		// OnFire once: the enemy fires its seven shots once.
		Assert.Equal (7, Count (said, "sound: shot"));
	}

	[Fact]
	public void PlayerFire_ShootsTowardsThePointer ()
	{
		PlayerPrefs.SetInt ("sound", 0);
		Fight ();
		// Screen 688, 240 is world x 6, y 0, at the enemy's body. The first ammo icon is spent and
		// one shot sounds.
		string said = Play (null, "mouse 688 240");
		Assert.Equal ("bulletFired", Icon ("bullet0").name);
		Assert.Equal ("bullet", Icon ("bullet1").name);
		Assert.Equal (1, Count (said, "sound: shot"));
		Play (null, "wait 0.3");
		// Index 1 is the blood mark: the body's own renderer comes first, then its child's, which
		// the stub lists even while it is hidden.
		Assert.True (Part (11, "body").GetComponentsInChildren<SpriteRenderer> () [1].gameObject.activeSelf);
		// This is one body hit of damage 30.
		Assert.Equal (70, Cowboy (11).GetComponent<centerControllEnemy> ().myHP);
	}

	[Fact]
	public void EnemyFire_SevenShotsAtThePlayer ()
	{
		Fight ();
		Assert.Equal ("bulletFired", Icon ("enemyBullet0").name);
		Assert.Equal ("bullet", Icon ("enemyBullet1").name);
		Transform shot = Named ("bullet(Clone)").transform;
		Vector3 at = shot.position, up = shot.up;
		// Follows the shot's up direction from where it is to x -6, the player's x, and expects
		// the line to cross within about one unit of y 0.
		Assert.InRange (at.y + (-6 - at.x) * up.y / up.x, -1.001f, 1.001f);
		Play (null, "wait 0.2");
		Assert.Equal ("bulletFired", Icon ("enemyBullet1").name);
		Assert.Equal ("bullet", Icon ("enemyBullet2").name);
		Play (null, "wait 1.1");
		for (int i = 0; i < 7; i++) {
			Assert.Equal ("bulletFired", Icon ("enemyBullet" + i).name);
		}
	}

	[Fact]
	public void Hits_ThreeHeadShotsKillTheEnemy_AndEndTheDuel ()
	{
		Fight ();
		// Screen y 312 is world y 1.5, the head's height, and each of the three head shots does 40
		// damage.
		Play (null, "mouse 688 312", "mouse 688 312", "mouse 688 312", "wait 0.4");
		centerControllEnemy enemy = Cowboy (11).GetComponent<centerControllEnemy> ();
		Assert.Equal ("headShot2", Part (11, "head").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.True (enemy.myHP <= 0);
		Assert.Equal ("DieNamNgua", enemy.GetComponent<Animator> ().state);
		Assert.True (Named ("playerWin").activeSelf);
		// No bullet heading toward +x, the player's way, is left once the duel has ended.
		Assert.DoesNotContain (Engine.objects, go => go.name == "bullet(Clone)" && go.transform.up.x > 0);
		Play (null, "mouse 688 312");
		// After the win a click no longer fires, so the fourth icon stays unspent.
		Assert.Equal ("bullet", Icon ("bullet3").name);
	}

	[Fact]
	public void AfterTheDuel_NextMissionReloadRateAndEscape ()
	{
		PlayerPrefs.SetInt ("enemy", 1);
		Play ("GamePlay", "click ObseverController.NextMission");
		// With the enemy pref at 1, NextMission stores 0 and loads a duel with cowboy 0. At 0 it
		// stays 0, and ReLoadMission then stores 9.
		Assert.Equal (0, PlayerPrefs.GetInt ("enemy"));
		Assert.NotNull (Named ("cowboy0(Clone)"));
		Play (null, "click ObseverController.NextMission");
		Assert.Equal (0, PlayerPrefs.GetInt ("enemy"));
		Play (null, "click ObseverController.ReLoadMission");
		Assert.Equal (9, PlayerPrefs.GetInt ("enemy"));
		Assert.NotNull (Named ("cowboy9(Clone)"));
		ObseverController before = Object.FindObjectOfType<ObseverController> ();
		string said = Play (null, "click ObseverController.Rate5Sao", "click ObseverController.ReloadGame");
		Assert.Contains ("open URL: https://play.google.com/store/apps/details?id=com.example.duel", said);
		// ReloadGame loads the scene afresh, so a new controller instance is found.
		Assert.NotSame (before, Object.FindObjectOfType<ObseverController> ());
		Play (null, "key Escape");
		Assert.NotNull (Object.FindObjectOfType<initGame> ());
	}

	[Fact]
	public void AdDemo_StartsTheKit_AndShowsEachAd ()
	{
		Play ("demo", "key Escape");
		Assert.True (Engine.quit);
		Assert.Equal (1, Count (output.ToString (), "ad kit started: app id test_sdk"));
		// The ad stub answers after 0.5 s, so one second covers both the load and the show.
		string said = Play (null, "click DemoScript.gamePlayOnclick", "click GamePlay.loadAndShowAdsTH1", "wait 1");
		Assert.Contains ("test message: HandleAdLoaded event received with param = play_game", said);
		Assert.Contains ("ad shown: play_game", said);
		Assert.Contains ("test message: HandleAdDismissed event received with param = play_game", said);
		Play (null, "click GamePlay.loadAdsTH2");
		Assert.True (Named ("loadingTH2").activeSelf);
		// 0.5 s is 25 frames, the same as the stub's delay of ceil(0.5 / 0.02 - 0.001) = 25
		// frames, so the answer arrives within this wait.
		Play (null, "wait 0.5");
		Assert.False (Named ("loadingTH2").activeSelf);
		said = Play (null, "click GamePlay.showAdsTH2", "wait 0.5");
		Assert.Contains ("ad shown: back_to_menu", said);
		Assert.NotNull (Object.FindObjectOfType<DemoScript> ());
		said = Play (null, "click DemoScript.gamePlayOnclick", "click GamePlay.loadAdsTH3", "wait 0.5", "click GamePlay.showAdsTH3", "wait 1");
		Assert.Contains ("ad shown: game_over", said);
		Assert.Contains ("test message: Show popup Game Over", said);
		// The load answer for game_over is printed twice in this sequence.
		Assert.Equal (2, Count (said, "HandleAdLoaded event received with param = game_over"));
		Play (null, "key Escape");
		Assert.NotNull (Object.FindObjectOfType<DemoScript> ());
	}

	[Fact]
	public void Events_ReachTheLoadedScene_AndCommonLogsAndAsserts ()
	{
		Play ("demo");
		DemoScript demo = Object.FindObjectOfType<DemoScript> ();
		Component sender = null;
		object param = null;
		demo.RegisterListener (EventID.OnReady, (s, p) => {
			sender = s;
			param = p;
		});
		demo.PostEvent (EventID.OnReady, 5);
		Assert.Same (demo, sender);
		Assert.Equal (5, param);
		// Leaving and reloading the demo scene destroys the old dispatcher along with its
		// listener. The next post therefore finds no listener, and param keeps 5.
		Play (null, "click DemoScript.gamePlayOnclick", "key Escape");
		int from = output.GetStringBuilder ().Length;
		Object.FindObjectOfType<DemoScript> ().PostEvent (EventID.OnReady, 6);
		Common.Log ("logged");
		Common.Warning (false, "warned");
		string said = output.ToString ().Substring (from);
		Assert.Equal (5, param);
		Assert.Contains ("warning: PostEvent OnReady: no listener", said);
		Assert.Contains ("logged", said);
		Assert.Contains ("warning: warned", said);
		Assert.Throws<UnityException> (() => Common.Assert (false));
	}

	[Fact]
	public void ReceDame_LegAndBodySteps_DeathOnceByLayer ()
	{
		PlayerPrefs.SetInt ("character", 0);
		Play ("GamePlay");
		centerControllEnemy enemy = Cowboy (11).GetComponent<centerControllEnemy> ();
		Animator animator = enemy.GetComponent<Animator> ();
		enemy.atPos = pos.atLeg;
		enemy.receDame (20);
		// Leg hits of 20 move the animator's change value to 2, then to 5. The third hit plays
		// HitNamSap and the fifth plays DieNamSap.
		Assert.Equal (2, animator.GetInteger ("change"));
		enemy.receDame (20);
		Assert.Equal (5, animator.GetInteger ("change"));
		enemy.receDame (20);
		Assert.Equal ("HitNamSap", animator.state);
		enemy.receDame (20);
		enemy.receDame (20);
		Assert.Equal ("DieNamSap", animator.state);
		Assert.True (Named ("playerWin").activeSelf);
		Assert.False (Named ("enemyWin").activeSelf);
		// A hit after death leaves myHP at 0.
		enemy.receDame (20);
		Assert.Equal (0, enemy.myHP);
		centerControllEnemy player = Cowboy (8).GetComponent<centerControllEnemy> ();
		animator = player.GetComponent<Animator> ();
		player.atPos = pos.atBody;
		player.receDame (30);
		Assert.Equal (1, animator.GetInteger ("change"));
		player.receDame (30);
		Assert.Equal (2, animator.GetInteger ("change"));
		player.receDame (30);
		Assert.Equal ("HitNamNgua", animator.state);
		player.receDame (30);
		Assert.Equal ("DieNamNgua", animator.state);
		Assert.True (Named ("enemyWin").activeSelf);
		// A hit that takes all HP kills at once, before the steps run out.
		Play ("GamePlay");
		enemy = Cowboy (11).GetComponent<centerControllEnemy> ();
		enemy.atPos = pos.atLeg;
		enemy.receDame (100);
		Assert.Equal ("DieNamSap", enemy.GetComponent<Animator> ().state);
		player = Cowboy (8).GetComponent<centerControllEnemy> ();
		player.atPos = pos.atBody;
		player.receDame (100);
		Assert.Equal ("DieNamNgua", player.GetComponent<Animator> ().state);
		Assert.True (Named ("playerWin").activeSelf && Named ("enemyWin").activeSelf);
	}

	[Fact]
	public void HeadShot_ChangesTheSpriteOnTheFirstAndSecondHit ()
	{
		Fight ();
		SpriteRenderer head = Part (11, "head").GetComponent<SpriteRenderer> ();
		// "wait 0.22" is 11 frames, enough for the shot to reach the head.
		Play (null, "mouse 688 312", "wait 0.22");
		Assert.Equal ("headShot", head.sprite.name);
		Assert.Equal (pos.atBody, Cowboy (11).GetComponent<centerControllEnemy> ().atPos);
		Play (null, "mouse 688 312", "wait 0.22");
		Assert.Equal ("headShot2", head.sprite.name);
	}

	[Fact]
	public void PlayerFire_NoneBeforeFight_AtMostSix ()
	{
		// A click fires nothing before the countdown ends.
		Play ("GamePlay", "mouse 700 460");
		Assert.Null (Named ("bullet(Clone)"));
		Fight ();
		// Seven clicks after FIGHT leave six player bullets, because the last click finds no ammo.
		Play (null, "mouse 700 460", "mouse 700 460", "mouse 700 460", "mouse 700 460", "mouse 700 460", "mouse 700 460", "mouse 700 460");
		Assert.Equal (6, Engine.objects.Count (go => go.name == "bullet(Clone)" && go.transform.up.x > 0));
		Assert.Equal ("bulletFired", Icon ("bullet5").name);
	}

	[Fact]
	public void AdDemo_NoAdLoaded_AndAdErrorsBeforeTheKitStarts ()
	{
		// Starts the ad scene directly in a fresh process, where no earlier scene has run. No ad
		// is shown, and the demo object is printed twice over the two look lines; the leading
		// newline in the count matches only line starts.
		string said = Run ("game", "click GamePlay.showAdsTH3", "wait 0.6", "click GamePlay.loadAdsTH2", "wait 0.6", "look",
			"click DemoScript.gamePlayOnclick", "click GamePlay.showAdsTH2", "look");
		Assert.Contains ("test message: Show popup Game Over", said);
		Assert.Contains ("test message: HandleAdFailed event received with param = game_over", said);
		Assert.Contains ("test message: HandleAdFailed event received with param = back_to_menu", said);
		Assert.DoesNotContain ("ad shown", said);
		Assert.Equal (2, Count (said, "\ndemo at"));
	}
}
