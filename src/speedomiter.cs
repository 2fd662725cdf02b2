/*
 * Shows the rigidbody's speed rounded to whole mph, where 2.237 converts m/s, so 10 m/s shows 22.
 */
using UnityEngine;

public class speedomiter : MonoBehaviour {

	public GUIText mphDisplay;
	private float mph;

	void FixedUpdate () 
	{
		mph = (GetComponent<Rigidbody>().velocity.magnitude*2.237f);
		mph = Mathf.RoundToInt (mph);
		mphDisplay.text = mph + " MPH";
	}
}
