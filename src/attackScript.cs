/*
 * Enemy fighter AI for the duel. It listens for OnReady and OnFire. OnReady starts a coroutine
 * that raises the gun arm once. OnFire fires seven shots at the assigned player, each aimed at a
 * random height within one unit of the player's position and spaced 0.2 s apart while this
 * fighter's HP is above zero. Each shot spawns a bullet and posts OnBulletEnemy with its index.
 */
using UnityEngine;
using System.Collections;
using Observer;

public class attackScript : MonoBehaviour {
	[SerializeField]
	private GameObject _pointFire;
	[SerializeField]
	private GameObject _bullet;
	[SerializeField]
	private GameObject _player;
	public GameObject player{
		get{return _player;}
		set{_player = value;}
	}
	public Transform rightHand;
	public Transform hand;
	public Transform leftHand;
	public centerControllEnemy center;
	private int sound;
	public AudioClip audiFire;
	
	private bool _isReady;
	
	// Use this for initialization
	void Start () {
		this.RegisterListener (EventID.OnReady, (sender, param) => ChayGame());
		this.RegisterListener (EventID.OnFire, (sender, param) => Chien());
		sound = PlayerPrefs.GetInt ("sound");
	}
	void OnEnable(){
		// Layer 11 marks this fighter as the enemy, and centerControllEnemy posts OnEnemyDie for
		// that layer; every child collider is moved to the layer as well.
		gameObject.layer = 11;
		Collider2D[] cols = gameObject.GetComponentsInChildren<Collider2D> ();
		foreach(var c in cols)
			c.gameObject.layer = 11;
	}
	IEnumerator ready(){
		// _isReady keeps a second OnReady from restarting the raise animation.
		if (!_isReady) {
			_isReady = true;
			hand.localEulerAngles = Vector3.zero;
			iTween.RotateTo (rightHand.gameObject, iTween.Hash ("z", 220f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (leftHand.gameObject, iTween.Hash ("z", 275f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			// Adds 2 degrees per frame until reaching 65, so starting from 0 it takes 33 frames.
			while (hand.localEulerAngles.z < 65) {
				hand.localEulerAngles = new Vector3 (0, 0, hand.localEulerAngles.z + 2);
				yield return null;
			}
		}
	}
	
	void ChayGame(){
		StartCoroutine (ready ());
	}
	
	IEnumerator Shot(){
		for (int i = 0; i < 7; i++) {
			hand.localEulerAngles = new Vector3 (0, 0, -20);
			leftHand.localEulerAngles = new Vector3 (0, 0, 250);
			Vector3 pointGoal = new Vector3 (_player.transform.position.x, Random.Range (_player.transform.position.y - 1, _player.transform.position.y + 1), 0);
			Vector3 dir = pointGoal - rightHand.position;
			rightHand.right = dir;
			GameObject bullet = (GameObject)Instantiate (_bullet, _pointFire.transform.position, Quaternion.identity);
			bullet.transform.up = dir;
			// i runs from 0 to 6 and selects the enemy bullet icon in ObseverController, so that
			// list needs seven entries.
			this.PostEvent (EventID.OnBulletEnemy, i);
			if (sound == 0) {
				AudioSource.PlayClipAtPoint (audiFire, new Vector3 (0, 0, -10));
			}
			// Once HP reaches zero the wait is skipped, so the remaining shots fire in the same
			// frame.
			if (center.myHP > 0f) {
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
	
	void Chien(){
		StartCoroutine (Shot ());
	}

}
