/*
 * Flies a rigidbody aircraft with physics forces. FixedUpdate turns the throttle axis into clamped
 * forward thrust, damps local velocity as drag, rotates by pitch, yaw and roll, and clamps
 * position inside a boundary box. Update resets thrust when W or S is released, handles the
 * space-key boost and mirrors the headlight flag onto its object. Speed, velocity and headlight
 * values are static, so every instance shares them and other scripts can read them.
 */
using UnityEngine;

[System.Serializable]
public class Boundary_Acel
{
	/// <summary>
	/// Serializable, so the limits appear in the Inspector; each axis defaults to -10000..10000.
	/// </summary>
	public float xMin = -10000f, xMax = 10000f, yMin = -10000f, yMax = 10000f, zMin= -10000f, zMax = 10000f;
}


public class Player_Controller_Acel : MonoBehaviour
{

	public Boundary boundary;

	/// <summary>
	/// The signed sum of the three local velocity components, rewritten each physics step.
	/// </summary>
	public static float velocity;
	public static Vector3 relVelocity;
	public static float forwardSpeed = 5f;
	
	public GameObject headlight;
	
	public GameObject shot;
	public Transform shotSpawn1;
	public Transform shotSpawn2;
	private float nextFire;
	public float bottomTrust;
	public float maxBottomTrust;

	//Orientation
	public float pitchSpeed = 2f;
	public float rollSpeed = 3f;
	public float yawSpeed = 40f;
	
	//Throttle mechanics
	public static float currentSpeed = 30f;
	public float boostSpeed = 100f;
	public float throttleUP = 1.5f;
	public float throttleDown = 0.7f;
	public float normalSpeed = 30f;
	public float minSpeed = 15f;
	public float maxSpeed = 50f;
	public float throttleRate = 15f;
	public float acceleration = 0.02f;
	
	//Airplane stabilization
	public float airBrake = 1f;
	public float dragScaleValue = 50f;
	
	//Input Control for Boundaries
	public float tilt = 500f;
	public float yMaxRotation = 30f;
	public float fireRate = 0.2f;
	public Quaternion rotation = Quaternion.identity;
	public static bool headLightOn = true;

	/// <summary>
	/// currentSpeed is static and shared, so each Start puts it back to normalSpeed (30).
	/// </summary>
	void Start(){
		currentSpeed = normalSpeed;
}
	void Update ()
	{

		if(Input.GetKeyUp(KeyCode.W))
		{
			currentSpeed = normalSpeed;
		}
		if(Input.GetKeyUp(KeyCode.S))
		{
			currentSpeed = normalSpeed;

		}
		
		//Boost
		if(Input.GetKeyDown(KeyCode.Space))
		{	
			// Raising the cap to boostSpeed (100) lets the clamp in FixedUpdate pass more thrust.
			// The collider stays off until Space is released, which restores a cap of 50.
			maxSpeed = boostSpeed;
			
			gameObject.GetComponent<Collider>().enabled = false;
			
		}
		if(Input.GetKeyUp(KeyCode.Space))
		{	maxSpeed = 50;
			
			gameObject.GetComponent<Collider>().enabled = true;
		}
		
		// The static flag is applied to the headlight object every frame, so any script can switch
		// the light.
		if (headLightOn == true) {
			headlight.SetActive(true);
		}
		if (headLightOn == false) {
			headlight.SetActive(false);
		}
		
	}

	void FixedUpdate () {
		// The throttle axis adds up to throttleRate per step, and the clamp keeps thrust in
		// minSpeed..maxSpeed. For example, 30 + 1 * 15 = 45, and on the next step 60 is clamped to
		// 50.
		currentSpeed += Input.GetAxis("Throttle") * throttleRate;
		currentSpeed = Mathf.Clamp(currentSpeed, minSpeed, maxSpeed);
		
		float yaw = 0f;
		yaw = Input.GetAxis ("Yaw") * (Time.fixedDeltaTime * yawSpeed);
		float roll = Input.GetAxis ("Roll");
		float pitch = Input.GetAxis ("Pitch") * Ai_Settings.invert;

		
		//New movement solution??
		GetComponent<Rigidbody>().AddRelativeForce(0f, 0f, currentSpeed);
		// Converting to local axes makes x the sideways slip, y the vertical slip and z the
		// forward speed, so each drag force below opposes one of them.
		relVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
	
		//Aerodynamics            // wind resistance
		GetComponent<Rigidbody>().AddRelativeForce(-relVelocity.x * dragScaleValue * Vector3.right);
		GetComponent<Rigidbody>().AddRelativeForce(-relVelocity.y * dragScaleValue * Vector3.up);
		
		//Give it a little more forward drag then the others, we want forward+ not forward++
		GetComponent<Rigidbody>().AddRelativeForce(-relVelocity.z * 0.3f * Vector3.forward);
		
		velocity = relVelocity.x + relVelocity.y + relVelocity.z;
	
		//Brake, for looping
		if (Input.GetAxis("Brake") > 0.1f)
		{
			// Only when the Brake axis is above 0.1 is an extra force applied against forward
			// motion, scaled by airBrake.
			GetComponent<Rigidbody>().AddRelativeForce(-relVelocity.z * airBrake * Vector3.forward);
		}
		
		// Steps forwardSpeed by acceleration toward maxSpeed; going from 5 to 50 at 0.02 takes
		// 2250 steps.
		if (forwardSpeed < maxSpeed)
		{
			forwardSpeed+= acceleration;
		}
		if (forwardSpeed > maxSpeed)
		{
			forwardSpeed-= acceleration;
		}
	
		//Orientation Controls
		transform.Rotate(pitch* pitchSpeed, yaw, -roll * rollSpeed);
		
		//Aircraft bolts up as it hits the Y Max Boundary
		if (transform.position.y >= boundary.yMax - 10f)
		{
			// Within 10 units of yMax, the aircraft pitches about its local right axis each step.
			this.transform.Rotate(Vector3.right, yMaxRotation * Time.fixedDeltaTime * 5f);
		}

		// Clamping the rigidbody position keeps the aircraft inside the boundary box on every
		// axis.
		GetComponent<Rigidbody> ().position = new Vector3 (
			Mathf.Clamp (GetComponent<Rigidbody> ().position.x, boundary.xMin, boundary.xMax), 
			Mathf.Clamp (GetComponent<Rigidbody> ().position.y, boundary.yMin, boundary.yMax), 
			Mathf.Clamp (GetComponent<Rigidbody> ().position.z, boundary.zMin, boundary.zMax)
		);
	}
}
