/*
 * Leg hit box. A bullet shows blood and applies damage, and if this is the fighter's first hit it
 * switches the fighter to the leg animations.
 */
using UnityEngine;
using Observer;

public class legDame : MonoBehaviour {

	public GameObject blood;
	public centerControllEnemy center;
	public float dame;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnCollisionEnter2D(Collision2D coli)
	{
		if (coli.gameObject.tag == "bullet") {
			if (center.atPos == pos.none) {
				Debug.Log ("null");
				center.atPos = pos.atLeg;
			}
			blood.SetActive(true);
			center.receDame (dame);
		}
	}
}
