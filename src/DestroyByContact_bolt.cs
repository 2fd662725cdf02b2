/*
 * Removes its own game object when it enters a trigger tagged Ground; Boundary and Enemy contacts
 * return early and other tags are ignored. Start finds the gameController component through the
 * GameController tag and logs when none exists.
 */
using UnityEngine;

public class DestroyByContact_bolt : MonoBehaviour {
	public GameObject explosion;
	public GameObject playerExplosion;
	public int scoreValue;  // unused with current scrip
	private gameController gameController; // for score keeping 
	
	void Start () {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<gameController>();
		}
		if (gameController == null) {
			Debug.Log("Cannot find 'GameController' script");
		}
	}
	
	void OnTriggerEnter(Collider other) { // on collide with bolt
		if (other.tag == "Boundary" || other.tag == "Enemy") {
			return;
		}
		if (other.tag == "Ground") {
			Destroy(gameObject);
		}
	}
}
