/*
 * Scales the object uniformly by one random factor, which lies between 50 and 500 by default.
 */
using UnityEngine;

public class rand_Scale : MonoBehaviour {

	private float scale;
	public float minScale = 50f;
	public float maxScale = 500f;

	void Start () 
	{

		scale = Random.Range (minScale, maxScale);
		transform.localScale =new Vector3(1.0f,1.0f,1.0f)* scale;
				
	}


}
