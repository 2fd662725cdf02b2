/*
 * Pushes the object forward every physics step with a force whose strength is chosen at random
 * once in Start.
 */
using UnityEngine;

public class rand_Mover : MonoBehaviour {

	private float speed;
	public float minSpeed = 50f;
	public float maxSpeed = 500f;

	void Start () 
	{
			speed = UnityEngine.Random.Range (minSpeed, maxSpeed);
	}

	void FixedUpdate () 
	{
			
		gameObject.GetComponent<Rigidbody>().AddForce (transform.forward * speed);
				
	}
}
