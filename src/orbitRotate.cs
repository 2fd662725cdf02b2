/*
 * Spins the object about an axis and at a rate that are both picked at random once in Start, in
 * degrees per second.
 */
using UnityEngine;

public class orbitRotate : MonoBehaviour
{

	float tumble;
	public float minTumble, maxTumble;
	public float minVect, maxVect;
	private Vector3 vect;

	void Start ()
	{
		tumble = Random.Range (minTumble, maxTumble);
		vect = Random.onUnitSphere * Random.Range (minVect, maxVect);
	}

	void Update ()
	{
		transform.Rotate (vect, tumble * Time.deltaTime);
	}
}
