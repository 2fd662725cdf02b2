using UnityEngine;

public class MoveToObject : MonoBehaviour {

	// Enemy Ai goal is to cut off true player
	public Transform objectToMoveTowards;

	public float speed;  // random based on difficulty
	public float minSpeed; // difficulty parameters 
	public float maxSpeed; // difficulty parameters
	public float turnSpeed;	// random based on difficulty
	public float maxTurn; // difficulty parameters
	public float minTurn; // difficulty parameters

	public float dragScaleValue = 50.0f;
	public static Vector3 relVelocity;
	// this emulator of player movement allows the Ai's to function in a similar manner

	// Ai to essentially move in the direction of the player, turning with minTurn > turnSpeed < MaxTurn.
	// at the maximum speed it can, again prior to added and relative drag/downforce forces.
	

	void Start () {
		// First roll comes after 2 s, then every 3 s. Until then speed and turnSpeed keep their
		// inspector values.
		InvokeRepeating ("Ai_Rand", 2.0f, 3.0f);
		minSpeed = Ai_Settings.minSpeedDiff; 
		maxSpeed = Ai_Settings.maxSpeedDiff;
		minTurn = Ai_Settings.minTurnDiff;	
		maxTurn = Ai_Settings.maxTurnDiff;
	}

	void FixedUpdate () {
		// Clamp01 keeps the slerp fraction within 0..1. For example, turnSpeed 1.5 over a 0.02 s
		// step turns 0.03 of the way.
		float step = Mathf.Clamp01 (turnSpeed*Time.deltaTime); //Limits turn speed
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (objectToMoveTowards.position - transform.position), step);
		// rotation based on distance to true player       ^
		float amount = Mathf.Clamp01 (speed*Time.deltaTime);
		// Direct nudge toward the target on top of the force below. Speed 30 over 0.02 s moves 0.6
		// units per step.
		transform.position += (objectToMoveTowards.position-transform.position).normalized * amount;
		GetComponent<Rigidbody>().AddRelativeForce (0.0f, 0.0f, speed);
		// forward movement with a max cap based on randomized speed
		relVelocity = transform.InverseTransformDirection (GetComponent<Rigidbody>().velocity);
		// Sideways and vertical velocity are damped by 50x, forward only by 0.3x, so the craft
		// keeps moving along its nose. relVelocity is static and rewritten by every enemy each
		// step.
		GetComponent<Rigidbody>().AddRelativeForce ((-relVelocity.x) * dragScaleValue * Vector3.right);
		GetComponent<Rigidbody>().AddRelativeForce ((-relVelocity.y) * dragScaleValue * Vector3.up);
		GetComponent<Rigidbody>().AddRelativeForce ((-relVelocity.z) * 0.3f * Vector3.forward);
		
		Debug.DrawLine (transform.position, objectToMoveTowards.position, Color.cyan);
		// used to easily see what the enemies are doing
	
	}
	
	void Ai_Rand() {
		// sets random speeds from min/max difficulty settings. Invoked every 3 seconds.
		 turnSpeed = UnityEngine.Random.Range(minTurn, maxTurn);
		 speed = UnityEngine.Random.Range(minSpeed, maxSpeed);		
	}
		
}
