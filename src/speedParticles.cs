/*
 * Scales particle start speed and emission rate with player velocity, and emits nothing below a
 * velocity of 10.
 */
using UnityEngine;

public class speedParticles : MonoBehaviour {

	public float speed;
	public float rate;

	void Update () 
	{
		GetComponent<ParticleSystem>().startSpeed = Player_Controller_Acel.velocity* speed;
		// At exactly 10, neither branch runs, so the previous emission rate stays.
		if (Player_Controller_Acel.velocity< 10)
			GetComponent<ParticleSystem>().emissionRate = 0;
		if (Player_Controller_Acel.velocity> 10)
			GetComponent<ParticleSystem>().emissionRate = Player_Controller_Acel.velocity * rate;
	}
}
