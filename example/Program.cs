// The host's part: builds each scene as its scene file would, runs frames and takes input lines.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// The first argument names the scene to open, with the menu scene when none is given. An
	/// exception thrown while playing one line is logged, and the loop goes on with the next line.
	/// </summary>
	public static void Main (string[] args)
	{
		Start (args.Length > 0 ? args [0] : "startGame");
		string line;
		while (!Engine.quit && (line = System.Console.ReadLine ()) != null) {
			try {
				Play (line);
			} catch (System.Exception e) {
				Debug.Log (e);
			}
		}
	}

	/// <summary>
	/// Each call rewrites the same four scene keys before loading, so calling it again, as the
	/// tests do, restarts from a freshly built scene. An unknown name throws from the dictionary
	/// lookup inside Load.
	/// </summary>
	public static void Start (string scene)
	{
		Engine.scenes ["startGame"] = Menu;
		Engine.scenes ["GamePlay"] = Duel;
		Engine.scenes ["demo"] = delegate {
			new GameObject ("demo").AddComponent<DemoScript> ();
		};
		Engine.scenes ["game"] = AdGame;
		Engine.Load (scene);
		// This first frame runs the new scene's Start messages, so the first input line meets a
		// started scene.
		Engine.Frame ();
	}

	// One input line, then at least one frame.
	public static void Play (string line)
	{
		string[] words = line.Split (' ');
		int frames = 1;
		switch (words [0]) {
		case "click":
			// A UI button calls that public method of the scene's component, as its OnClick does.
			string[] target = words [1].Split ('.');
			// Click takes Type.Method and an optional int, e.g. "click selectPlayer.pickChampion
			// 3". The type is looked up by name in the assembly that holds the game scripts, and
			// the first live component of that type is found. Its public method is then called
			// with the number, or with no arguments when no number is given.
			Object c = Object.FindObjectOfType (typeof(ObseverController).Assembly.GetType (target [0]));
			c.GetType ().GetMethod (target [1]).Invoke (c, words.Length > 2 ? new object[] { int.Parse (words [2]) } : null);
			break;
		case "key":
			// The key is parsed by its enum name and seen by GetKeyDown only during the frame that
			// follows, which clears it.
			Input.keyDown = (KeyCode)System.Enum.Parse (typeof(KeyCode), words [1]);
			break;
		case "mouse":
			Input.mousePosition = new Vector3 (float.Parse (words [1]), float.Parse (words [2]), 0);
			Input.mouseDown = true;
			break;
		case "wait":
			// Seconds become frames of Engine.step, rounded and at least one: "wait 1" runs 50
			// frames, "wait 4.1" runs 205, and "wait 0" still runs one.
			frames = System.Math.Max (1, (int)System.Math.Round (float.Parse (words [1]) / Engine.step));
			break;
		case "look":
			Look ();
			break;
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame ();
		}
	}

	// The stand-in for the screen.
	static void Look ()
	{
		// Prefab hierarchies have been taken out of this list, so only scene objects print. The
		// position is the world one, the turn is the summed Euler angles, and the scale is local.
		foreach (GameObject go in Engine.objects) {
			if (!go.activeInHierarchy) continue;
			Transform t = go.transform;
			string s = go.name + " at " + t.position + " turn " + t.eulerAngles + " scale " + t.localScale;
			Text text = go.GetComponent<Text> ();
			Image image = go.GetComponent<Image> ();
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
			Animator animator = go.GetComponent<Animator> ();
			if (text != null) s += " text \"" + text.text + "\"";
			if (image != null) s += " sprite " + image.sprite.name;
			if (sprite != null) s += " sprite " + sprite.sprite.name;
			if (animator != null) s += " animation " + animator.state;
			System.Console.WriteLine (s);
		}
	}

	static void Menu ()
	{
		AddCamera ();
		initGame menu = new GameObject ("menu").AddComponent<initGame> ();
		menu.soundOn = Blank<Sprite> ("soundOn");
		menu.soundOff = Blank<Sprite> ("soundOff");
		menu.imgSound = new GameObject ("soundButton").AddComponent<Image> ();
		menu.imgSound.sprite = menu.soundOn;
		selectPlayer select = new GameObject ("select").AddComponent<selectPlayer> ();
		select.player = new List<GameObject> ();
		select.khung = new List<GameObject> ();
		select.audi = Blank<AudioClip> ("click");
		for (int i = 0; i < 10; i++) {
			select.player.Add (new GameObject ("champion" + i));
			select.khung.Add (new GameObject ("khung" + i));
			select.player [i].SetActive (i == 0);
			select.khung [i].SetActive (i == 0);
		}
	}

	/// <summary>
	/// Builds the duel. Its controller gets a countdown text starting at READY, two hidden win
	/// banners, six player and seven enemy ammo icons, and ten cowboy prefabs, whose scene copies
	/// are named "cowboyN(Clone)".
	/// </summary>
	static void Duel ()
	{
		AddCamera ();
		ObseverController game = new GameObject ("controller").AddComponent<ObseverController> ();
		game.txtTime = new GameObject ("txtTime").AddComponent<Text> ();
		game.txtTime.text = "READY";
		game.objPlayerWin = Hidden ("playerWin");
		game.objEnemyWin = Hidden ("enemyWin");
		game.bullet = Icons ("bullet", 6);
		game.bulletEnemy = Icons ("enemyBullet", 7);
		game.bulletFired = Blank<Sprite> ("bulletFired");
		game.package = "com.example.duel";
		game.audi = Blank<AudioClip> ("ready");
		// The bullet template is built like any object and then taken out of the scene, so it
		// never moves, updates or collides; only copies made from it do, with radius 0.1.
		GameObject bullet = new GameObject ("bullet");
		bullet.tag = "bullet";
		bullet.AddComponent<Rigidbody2D> ();
		bullet.AddComponent<Collider2D> ().radius = 0.1f;
		bullet.AddComponent<SpriteRenderer> ().sprite = Blank<Sprite> ("bullet");
		bullet.AddComponent<bulletController> ();
		Engine.Prefab (bullet);
		game.cowboy = new List<GameObject> ();
		for (int i = 0; i < 10; i++) {
			game.cowboy.Add (Cowboy (i, bullet));
		}
	}

	// A cowboy prefab faces +x; head, body and legs lie 1.5 units apart.
	static GameObject Cowboy (int n, GameObject bullet)
	{
		GameObject root = new GameObject ("cowboy" + n);
		centerControllEnemy center = root.AddComponent<centerControllEnemy> ();
		root.AddComponent<Animator> ();
		playerController player = root.AddComponent<playerController> ();
		attackScript enemy = root.AddComponent<attackScript> ();
		// Both scripts start disabled on the prefab. A duel copy has playerController enabled on
		// the player's side and attackScript on the enemy's, as the set-up test checks.
		player.enabled = enemy.enabled = false;
		player.hand = enemy.hand = Make ("hand", root.transform, 0, 0.8f).transform;
		player.rightHand = enemy.rightHand = Make ("rightHand", root.transform, 0, 0.8f).transform;
		player.leftHand = enemy.leftHand = Make ("leftHand", root.transform, 0, 0.8f).transform;
		// The muzzle hangs 1.5 units along the right hand's x axis, so it swings with that hand.
		GameObject pointFire = Make ("pointFire", player.rightHand, 1.5f, 0);
		player.pointFire = pointFire.transform;
		player.bullet = bullet;
		player.audiFire = enemy.audiFire = Blank<AudioClip> ("shot");
		enemy.center = center;
		Set (enemy, "_pointFire", pointFire);
		Set (enemy, "_bullet", bullet);
		// Damage per part is 40 for the head, 30 for the body and 20 for the legs, each part with
		// its own collider radius.
		headDame head = Part ("head", root, 1.5f, 0.5f).AddComponent<headDame> ();
		head.center = center;
		head.dame = 40;
		head.headShot = Blank<Sprite> ("headShot");
		head.headShot2 = Blank<Sprite> ("headShot2");
		bodyDame body = Part ("body", root, 0, 0.7f).AddComponent<bodyDame> ();
		body.center = center;
		body.dame = 30;
		body.blood = Blood (body.transform);
		body.audi = Blank<AudioClip> ("hit");
		legDame legs = Part ("legs", root, -1.5f, 0.6f).AddComponent<legDame> ();
		legs.center = center;
		legs.dame = 20;
		legs.blood = Blood (legs.transform);
		Engine.Prefab (root);
		return root;
	}

	static void AdGame ()
	{
		GamePlay game = new GameObject ("game").AddComponent<GamePlay> ();
		game.loadingTH2 = Hidden ("loadingTH2");
		game.loadingTH3 = Hidden ("loadingTH3");
	}

	static void AddCamera ()
	{
		// The camera sits at the origin, 10 units back. With size 5 over 480 pixels, one pixel is
		// 1/48 unit, so screen 688, 312 maps to world 6, 1.5.
		Make ("camera", null, 0, 0).AddComponent<Camera> ().transform.localPosition = new Vector3 (0, 0, -10);
	}

	static GameObject Make (string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	static GameObject Hidden (string name)
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	static GameObject Part (string name, GameObject root, float y, float radius)
	{
		GameObject part = Make (name, root.transform, 0, y);
		part.AddComponent<Collider2D> ().radius = radius;
		part.AddComponent<SpriteRenderer> ().sprite = Blank<Sprite> (name);
		return part;
	}

	static GameObject Blood (Transform part)
	{
		GameObject blood = Make ("blood", part, 0, 0);
		blood.AddComponent<SpriteRenderer> ().sprite = Blank<Sprite> ("blood");
		blood.SetActive (false);
		return blood;
	}

	static List<Image> Icons (string name, int count)
	{
		List<Image> icons = new List<Image> ();
		for (int i = 0; i < count; i++) {
			icons.Add (new GameObject (name + i).AddComponent<Image> ());
			icons [i].sprite = Blank<Sprite> ("bullet");
		}
		return icons;
	}

	// Blank placeholder art and sound, named for what they are.
	static T Blank<T> (string name) where T : Object, new()
	{
		T blank = new T ();
		blank.name = name;
		return blank;
	}

	// A scene sets private [SerializeField] fields too.
	static void Set (object target, string field, object value)
	{
		// Only fields declared on the object's own runtime type are found this way. A name that is
		// not found gives null, and SetValue then throws.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);
	}
}
