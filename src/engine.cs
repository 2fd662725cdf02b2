/*
 * Drives an engine particle system from its parent ship's state. Start reads the parent's tag.
 * Each Update first checks that ship's shared on/off flag, turning emission off and returning
 * early when the flag is false. Otherwise it changes the particle start speed and publishes the
 * result in a static engineSpeed field that other scripts read. Ships tagged Player, or whose
 * grandparent is named PLAYER_1 or PLAYER_2, follow the throttle and brake axes; ships tagged
 * Ai_1, Ai_2 or Ai_3 follow their rigidbody speed.
 */
using UnityEngine;

public class engine : MonoBehaviour {
	
	public static float engineSpeedPla;
	public static float engineSpeedPla1;
	public static float engineSpeedPla2;

	public static float engineSpeedAi1;
	public static float engineSpeedAi2;
	public static float engineSpeedAi3;
	
	public float engineParticleSpeedSensitivity = 1f;
	public float AiSpeedSensitivity = 0.2f;
	string objTag;
	float aiSpeed;

	/// <summary>
	/// Static flags, one per ship. When a flag is false, that ship's emission stops and its speed
	/// update is skipped.
	/// </summary>
	public static bool engineOnPla = true;
	public static bool engineOnPla1 = true;
	public static bool engineOnPla2 = true;

	public static bool engineOnAi1 = true;
	public static bool engineOnAi2 = true;
	public static bool engineOnAi3 = true;
	void Start () {
		objTag = transform.parent.gameObject.tag;

	}
	
	void Update () {
		#region Setting Reference
		ParticleSystem EmitAndSpeed = GetComponent<ParticleSystem>();
		#endregion

		#region Setting engine turn on/off status during collision
		if (objTag == "Player") {
			if (engineOnPla == true) {
				EmitAndSpeed.enableEmission = true;
			} else {
				EmitAndSpeed.enableEmission = false;
				return;
			}
		}
		if (transform.parent.parent != null && transform.parent.parent.name == "PLAYER_1") {
			if (engineOnPla1 == true) {
				EmitAndSpeed.enableEmission = true;
			} else {
				EmitAndSpeed.enableEmission = false;
				return;
			}
		}
		if (transform.parent.parent != null && transform.parent.parent.name == "PLAYER_2") {
			if (engineOnPla2 == true) {
				EmitAndSpeed.enableEmission = true;
			} else {
				EmitAndSpeed.enableEmission = false;
				return;
			}
		}

		if (objTag == "Ai_1") {
			if (engineOnAi1 == true) {
				EmitAndSpeed.enableEmission = true;
			} else {
				EmitAndSpeed.enableEmission = false;
				return;
			}
		}
		if (objTag == "Ai_2") {
			if (engineOnAi2 == true) {
				EmitAndSpeed.enableEmission = true;
			} else {
				EmitAndSpeed.enableEmission = false;
				return;
			}
		}
		if (objTag == "Ai_3") {
			if (engineOnAi3 == true) {
				EmitAndSpeed.enableEmission = true;
			} else {
				EmitAndSpeed.enableEmission = false;
				return;
			}
		}
		#endregion

		#region Throttle & Brake related
		float thro = Input.GetAxis("Throttle");
		float brake = Mathf.Clamp(Input.GetAxis("Brake"), 0, 1); // brake seems not smooth
		// Target speed: no throttle and no brake gives 12, full throttle gives 20, and full brake
		// gives 4.
		float controllerSpeed = (thro - brake) * 8 + 12;

		float diff = controllerSpeed - EmitAndSpeed.startSpeed;
		// The step is limited to -0.5..1 per frame, so speed rises at most 1 and falls at most
		// 0.5. For example, a start speed of 5 aiming at 12 gives a step of 1.
		diff = Mathf.Clamp(diff, -0.5f, 1f);
		print ("cont: " + controllerSpeed + ", speed: " + engineSpeedPla + ", tag: " + objTag);

		// AI ships use rigidbody speed times AiSpeedSensitivity, so 50 gives 10. That value is set
		// directly rather than eased.
		aiSpeed = transform.parent.GetComponent<Rigidbody> ().velocity.magnitude * AiSpeedSensitivity;

		if (objTag == "Player") {
			engineSpeedPla += diff;
			GetComponent<ParticleSystem> ().startSpeed += diff;
		}
		if (transform.parent.parent != null && transform.parent.parent.name == "PLAYER_1") {
			engineSpeedPla1 += diff;
			GetComponent<ParticleSystem> ().startSpeed += diff;
		}
		if (transform.parent.parent != null && transform.parent.parent.name == "PLAYER_2") {
			engineSpeedPla2 += diff;
			GetComponent<ParticleSystem> ().startSpeed += diff;
		}

		if (objTag == "Ai_1") {
			engineSpeedAi1 = aiSpeed;
			GetComponent<ParticleSystem> ().startSpeed = aiSpeed;
		}
		if (objTag == "Ai_2") {
			engineSpeedAi2 = aiSpeed;
			GetComponent<ParticleSystem> ().startSpeed = aiSpeed;
		}
		if (objTag == "Ai_3") {
			engineSpeedAi3 = aiSpeed;
			GetComponent<ParticleSystem> ().startSpeed = aiSpeed;
		}

		#endregion
	}
}
