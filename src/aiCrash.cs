using UnityEngine;
using System.Collections;

public class aiCrash : MonoBehaviour
{
	public GameObject explosion;
	public GameObject playerExplosion;

	private gameController gameController;
	private bool isRestarting;
	private MeshRenderer[] shipRenderer;
	public GameObject mainCam;
	string objTag;

	public GameObject headlight;

	void Start ()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<gameController> ();
		}
		if (gameController == null) {
			Debug.Log ("Cannot find 'GameController' script");
		}
		// assuming that each ship prefab has only 1 tag
		objTag = transform.gameObject.tag;
	}

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag != "colider") 
			return;
		
		if (other.gameObject.tag == "colider" && !isRestarting) {
			StartCoroutine (Respawn ());
			print ("Crash");
		}

	}

	IEnumerator Respawn ()
	{
		Debug.Log ("Before Waiting 1 second");
		isRestarting = true;
		shipRenderer = this.gameObject.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer mesh in shipRenderer) {
			if (mesh.gameObject != this.gameObject) {
				mesh.enabled = false;
			} // disabling the mesh of ship, the shape was not hidden w/o this step
		}

		// disable engine sound.
		// we need this check because we have 6 spawns but ony 1 spawn flow
		if (objTag == "Player") {
			engine.engineOnPla = false;
		}

		if (transform.parent != null && transform.parent.name == "PLAYER_1") {
			engine.engineOnPla1 = false;
		}

		if (transform.parent != null && transform.parent.name == "PLAYER_2") {
			engine.engineOnPla2 = false;
		}

		if (objTag == "Ai_1") {
			engine.engineOnAi1 = false;
		}

		if (objTag == "Ai_2") {
			engine.engineOnAi2 = false;
		}

		if (objTag == "Ai_3") {
			engine.engineOnAi3 = false;
		}

		headlight.SetActive (false);
		if (explosion != null && playerExplosion != null) {
			Instantiate (playerExplosion, transform.position, transform.rotation);
			Instantiate (explosion, transform.position, transform.rotation);

		}
		// Reset momentum
		GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
		yield return new WaitForSeconds (2);
		Debug.Log ("After Waiting 1 Second");

		foreach (MeshRenderer mesh in shipRenderer) {
			if (mesh.gameObject != this.gameObject) {
				mesh.enabled = true;
			}
		}
		// Reset momentum
		GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
		if (objTag == "Player") {
			// On SpawnPoint automatically load from the last tag (sp6, sp12 ... ) scene
			transform.position = Checkpoint_cs.SpawnPoint;
			transform.rotation = Checkpoint_cs.SpawnRot;
			engine.engineOnPla = true;

		}
		if (transform.parent != null && transform.parent.name == "PLAYER_1") {
			// On SpawnPoint automatically load from the last tag (sp6, sp12 ... ) scene
			transform.position = Checkpoint_cs.SpawnPointp1;
			transform.rotation = Checkpoint_cs.SpawnRotp1;
			engine.engineOnPla1 = true;

		}
		if (transform.parent != null && transform.parent.name == "PLAYER_2") {
			// On SpawnPoint automatically load from the last tag (sp6, sp12 ... ) scene
			transform.position = Checkpoint_cs.SpawnPointp2;
			transform.rotation = Checkpoint_cs.SpawnRotp2;
			engine.engineOnPla2 = true;

		}

		if (objTag == "Ai_1") {
			transform.position = Checkpoint_cs.SpawnPointa1;
			transform.rotation = Checkpoint_cs.SpawnRota1;
			engine.engineOnAi1 = true;
		}

		if (objTag == "Ai_2") {
			transform.position = Checkpoint_cs.SpawnPointa2;
			transform.rotation = Checkpoint_cs.SpawnRota2;
			engine.engineOnAi2 = true;
		}
		if (objTag == "Ai_3") {
			transform.position = Checkpoint_cs.SpawnPointa3;
			transform.rotation = Checkpoint_cs.SpawnRota3;
			engine.engineOnAi3 = true;
		}

		headlight.SetActive (true);
		yield return new WaitForSeconds (0.02f);
		mainCam.transform.position = transform.position;
		isRestarting = false;
	}
}
