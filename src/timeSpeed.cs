/*
 * Sets the global Time.timeScale to timeRate every frame, which affects all scaled timing.
 */
using UnityEngine;

public class timeSpeed : MonoBehaviour {
	public float timeRate = 1f;
	void Update () 
	{
		Time.timeScale = timeRate;

	}
}
