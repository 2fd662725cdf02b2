using UnityEngine;

public class PlayerController : MonoBehaviour
{

	public Boundary boundary;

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
	public static float forwardSpeed = 1.75f;
	
	//Throttle mechanics
	public float boostSpeed = 8f;
	public float throttleUP = 2f;
	public float throttleDown = 0.7f;
	public float normalSpeed = 1.75f;
	public float maxSpeed = 1.75f;
	public float acceleration = 0.03f;
	
	//Input Control for Boundaries
	public float tilt = 500f;
	public float yMaxRotation = 30f;
	public float fireRate = 0.2f;
	public Quaternion rotation = Quaternion.identity;
	
	private void Update ()
	{
		if (Input.GetKey(KeyCode.Space) && Time.time > nextFire)
		{
		nextFire = Time.time + fireRate;
		Instantiate (shot, shotSpawn1.position, shotSpawn1.rotation);
		Instantiate (shot, shotSpawn2.position, shotSpawn2.rotation);
		}
		
//		Shift Button = Boost
		if(Input.GetKeyDown(KeyCode.LeftShift))
		{
			maxSpeed += boostSpeed;
		}
		if(Input.GetKeyUp(KeyCode.LeftShift))
		{
			maxSpeed = normalSpeed;
		}
		
//		Throttle Control
		if(Input.GetKeyDown(KeyCode.W))
		{
			maxSpeed += throttleUP;
		}
		if(Input.GetKeyUp(KeyCode.W))
		{
			maxSpeed = normalSpeed;
		}
		
		if(Input.GetKeyDown(KeyCode.S))
		{
			maxSpeed -= throttleDown;
			//Controller Stabilization and Roll Control;
			pitchSpeed = pitchSpeed - 1f;
			rollSpeed = rollSpeed - 0.5f;
		}
		if(Input.GetKeyUp(KeyCode.S))
		{
			maxSpeed = normalSpeed;
			//Controller Stabilization and Roll Control;
			pitchSpeed = pitchSpeed + 1f;
			rollSpeed = rollSpeed + 0.5f;
		}
		
	}

//Note: FixedUpdate is the physics update, essentially fixing the cycle of input sampling from whatever the frame rate is.  So, for additional responsiveness, code the rigidbody, user sampling in FixedUpdate and update the graphics in Update.
	void FixedUpdate () {
		float Throttle = Input.GetAxis ("Throttle");
		Throttle = Mathf.Abs(Throttle);
    print(Throttle);
		
		//Jet Control
		float yaw = 0f;
		yaw = Input.GetAxis ("Yaw") * (Time.fixedDeltaTime * yawSpeed);
		float roll = Input.GetAxis ("Roll");
		float pitch = Input.GetAxis ("Pitch");
		
//		Assures forward motion
		transform.Translate (0f, 0f, forwardSpeed);
		if (forwardSpeed < maxSpeed)
		{
			forwardSpeed += acceleration;
		}
		if (forwardSpeed > maxSpeed)
		{
			forwardSpeed -= acceleration;
		}
	
		//Orientation Controls
		transform.Rotate(pitch* pitchSpeed, yaw, -roll * rollSpeed);
		
		//Aircraft bolts up as it hits the Y Max Boundary
		if (transform.position.y >= boundary.yMax - 10f)
		{
			this.transform.Rotate(Vector3.right, yMaxRotation * Time.fixedDeltaTime * 5f);
		}

		GetComponent<Rigidbody> ().position = new Vector3 (
			Mathf.Clamp (GetComponent<Rigidbody> ().position.x, boundary.xMin, boundary.xMax), 
			Mathf.Clamp (GetComponent<Rigidbody> ().position.y, boundary.yMin, boundary.yMax), 
			Mathf.Clamp (GetComponent<Rigidbody>().position.z, boundary.zMin, boundary.zMax)
			    );
	}
}
