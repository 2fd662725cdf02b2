using UnityEngine;

// by adjusting the animSpeed in the inspetor, can work properly w/ different ship prefabs
public class anim_controller_cs : MonoBehaviour {

	public Animator animator; // not the same thing, conflict with exisitng scripts!
	public float speedImput;
	string objTag;
	public float animSpeed = 1.0f; // try 2.0f
	// Use this for initialization
	void Start () {
		objTag = transform.parent.gameObject.tag;
	}

	// Update is called once per frame
	void Update () {
		// Trying to loop through all the ships and apply animation to it...
		if (objTag == "Player") {
			speedImput = engine.engineSpeedPla  * animSpeed;
		}

		if (transform.parent != null && transform.parent.name == "PLAYER_1") {
			speedImput = engine.engineSpeedPla1 * animSpeed;
		}

		if (transform.parent != null && transform.parent.name == "PLAYER_2") {
			speedImput = engine.engineSpeedPla2 * animSpeed;
		}

		if (objTag == "Ai_1") {
			speedImput = engine.engineSpeedAi1 * animSpeed;
		}

		if (objTag == "Ai_2") {
			speedImput = engine.engineSpeedAi2 * animSpeed;
		}

		if (objTag == "Ai_3") {
			speedImput = engine.engineSpeedAi3 * animSpeed;
		}

	}

	void FixedUpdate() {
		animator.SetFloat("speed", speedImput);
	}
}
