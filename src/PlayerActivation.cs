using UnityEngine;

public class PlayerActivation : Photon.MonoBehaviour { // used during multiplayer

	// Use this for initialization
	void Start () {
		// Only the owning client switches on input, crash handling, physics, audio and cameras;
		// other copies stay as instantiated.
		if (photonView.isMine) {	// turning on this player's own components
			GetComponentInChildren<Player_Controller_Acel>().enabled = true;
			GetComponentInChildren<playerCrash>().enabled = true;
			GetComponentInChildren<speedomiter>().enabled = true;
			GetComponentInChildren<Rigidbody>().isKinematic = false;
			GetComponentInChildren<AudioListener>().enabled = true;
			foreach (Camera cam in GetComponentsInChildren<Camera>()) {
				cam.enabled = true;
			}

		}
	}
}
