/*
 * Launches the bullet along its up axis at 50 units per second and destroys it on its first
 * collision of any kind.
 */
using UnityEngine;

public class bulletController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D> ().velocity = transform.up * 50;
	}

	void OnCollisionEnter2D(Collision2D coli){
		Destroy (gameObject);
	}
}
