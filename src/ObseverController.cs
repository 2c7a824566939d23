/*
 * Runs the duel scene. Awake spawns the player's and the enemy's cowboy from the prefab list,
 * using indices saved in PlayerPrefs, and enables player input on one and the attack script on the
 * other. Holding the ready button counts down from 4 seconds, and reaching zero posts OnFire once.
 * Dispatcher events from the fighters mark bullet icons as fired and show the win panels. The
 * mission buttons change the saved enemy index and reload the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Observer;
using System.Collections;
using System.Collections.Generic;

public class ObseverController : MonoBehaviour {
	
	private bool _down;
	private float _countTime;
	private bool _fight;
	public Text txtTime;
	public GameObject objPlayerWin;
	public GameObject objEnemyWin;
	public List<GameObject> cowboy;
	public List<Image> bullet;
	public List<Image> bulletEnemy;
	public Sprite bulletFired;
	public string package;
	public AudioClip audi;
	
	void Awake(){
		int n = PlayerPrefs.GetInt ("character");
		// The index comes straight from PlayerPrefs (0 if unset) and must be within the cowboy
		// list.
		GameObject player = (GameObject)Instantiate(cowboy[n], new Vector3(-6,0,0), Quaternion.Euler (Vector3.zero));
		player.GetComponent<playerController> ().enabled = true;
		player.GetComponent<attackScript> ().enabled = false;
		
		int n2 = PlayerPrefs.GetInt ("enemy");
		GameObject bot = (GameObject)Instantiate(cowboy[n2], new Vector3(6,0,0), Quaternion.Euler (new Vector3(0,180,0)));
		bot.GetComponent<attackScript> ().enabled = true;
		bot.GetComponent<playerController> ().enabled = false;
		// The bot aims its shots at this spawned player.
		bot.GetComponent<attackScript> ().player = player;
	}
	
	void Start () {
		_countTime = 4;
		this.RegisterListener (EventID.OnPlayerDie, (sender, param) => enWin());
		this.RegisterListener (EventID.OnEnemyDie, (sender, param) => plWin());
		// param is unboxed as int, so posters must send the shot index, which then indexes the
		// bullet image list.
		this.RegisterListener (EventID.OnBullet, (sender, param) => FireBullet((int)param));
		this.RegisterListener (EventID.OnBulletEnemy, (sender, param) => EnemyFire((int)param));
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("startGame");
		}
		// The countdown only runs while the button is held and before the fight starts; releasing
		// the button resets it in upReady.
		if (_down && !_fight) {
			_countTime -= Time.deltaTime;
			// The cast truncates, so 3.7 s shows "3" and the final second shows "0".
			txtTime.text = string.Empty + (int)_countTime;
			if (_countTime <= 0f) {
				StartCoroutine (scaleText ());
				this.PostEvent (EventID.OnFire);
				// _fight latches, so OnFire is posted only once per scene.
				_fight = true;
			}
		}
	}
	
	void FireBullet(int n){
		bullet[n].sprite = bulletFired;
	}
	
	void EnemyFire(int n){
		bulletEnemy[n].sprite = bulletFired;
	}
	
	public void downReady(){
		this.PostEvent (EventID.OnReady);
		_down = true;
		// The clip plays only when the saved sound value is 0, the same test the fighters use.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			AudioSource.PlayClipAtPoint (audi, new Vector3(0,0,-10));
		}
	}
	
	public void upReady(){
		_down = false;
		_countTime = 4;
	}
	
	IEnumerator scaleText(){
		txtTime.text = "FIGHT";
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo (txtTime.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
	}
	
	void plWin(){
		objPlayerWin.SetActive (true);
	}
	
	void enWin(){
		objEnemyWin.SetActive (true);
	}
	
	public void Rate5Sao(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + package);
	}
	
	public void ReloadGame(){
		Application.LoadLevel ("GamePlay");
	}
	
	public void NextMission(){
		int n = PlayerPrefs.GetInt ("enemy");
		// Steps the enemy index down and clamps it to 0..9; for example 0 stays 0, and a saved 12
		// becomes 11 and then 9.
		n--;
		n = Mathf.Clamp (n, 0, 9);
		PlayerPrefs.SetInt ("enemy", n);
		ReloadGame ();
	}
	
	public void ReLoadMission(){
		// Restarts at index 9, the top of the range that NextMission walks down.
		PlayerPrefs.SetInt ("enemy", 9);
		ReloadGame ();
	}
}
