/*
 * Body hit box. A collision with a bullet-tagged object shows blood, plays a sound if enabled and
 * applies dame to the shared centerControllEnemy.
 */
using UnityEngine;
using Observer;
public class bodyDame : MonoBehaviour {

	public GameObject blood;
	public centerControllEnemy center;
	public float dame;
	public AudioClip audi;

	// Use this for initialization
	void Start () {
	}
	void OnCollisionEnter2D(Collision2D coli)
	{
		if (coli.gameObject.tag == "bullet") {
			// Only the first hit sets the position, which picks the fighter's hit and death
			// animation set.
			if (center.atPos == pos.none) {
				center.atPos = pos.atBody;
			}
			blood.SetActive(true);
			center.receDame (dame);
			if (PlayerPrefs.GetInt ("sound") == 0) {
				AudioSource.PlayClipAtPoint (audi, new Vector3(0,0,-10));
			}
		}
	}
}
