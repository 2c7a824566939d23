/*
 * Head hit box. Bullets swap the head sprite on the first and second hits and apply damage. A
 * first hit here selects the body animations.
 */
using UnityEngine;

public class headDame : MonoBehaviour {

	public centerControllEnemy center;
	public float dame;
	private int _countShot;
	public Sprite headShot;
	public Sprite headShot2;
	
	// Use this for initialization
	void Start () {
		
	}
	void OnCollisionEnter2D(Collision2D coli)
	{
		if (coli.gameObject.tag == "bullet") {
			if(center.atPos == pos.none){
				center.atPos = pos.atBody;
			}
			_countShot ++;
			if(_countShot == 1){
				GetComponent<SpriteRenderer> ().sprite = headShot;
			}
			// Third and later hits keep the second sprite.
			if(_countShot == 2){
				GetComponent<SpriteRenderer> ().sprite = headShot2;
			}
			center.receDame(dame);
		}
	}
}
