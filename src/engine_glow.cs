using UnityEngine;

// Source: Canvas Finish Code + Engine.cs Particle
public class engine_glow: MonoBehaviour {

	float engineGlowIntencity = 0.4f;
	float maxEngineGlowIntencity = 0.4f;
	public float glowChangeRate = 0.05f;
	float glowRange = 0.7f;
	float maxGlowRange = 0.7f;
	public float engineGlowIntencitySensitivity = 0.02f;
	public float engineGlowRangeSensitivity = 0.02f;
	string objTag;


	// Use this for initialization
	void Start () {
		objTag = transform.parent.parent.gameObject.tag;
	}

	void FixedUpdate () {
		if (transform.parent.GetComponent<ParticleSystem> ().enableEmission == false) {
			GetComponent<Light> ().intensity = 0f;
			return; // Does NOT do anything below.
		}

		// Update sensitivity values based off the spacecraft. (e.g. If Player then have the maxEngineGlowIntencity relate to Player's engine SPEED)
		if (objTag == "Player") {
			maxEngineGlowIntencity = engine.engineSpeedPla * engineGlowIntencitySensitivity;
			maxGlowRange = engine.engineSpeedPla * engineGlowRangeSensitivity;
		}

		if (transform.parent.parent.parent != null && transform.parent.parent.parent.name == "PLAYER_1") {
			maxEngineGlowIntencity = engine.engineSpeedPla1 * engineGlowIntencitySensitivity;
			maxGlowRange = engine.engineSpeedPla1 * engineGlowRangeSensitivity;
		}

		if (transform.parent.parent.parent != null && transform.parent.parent.parent.name == "PLAYER_2") {
			maxEngineGlowIntencity = engine.engineSpeedPla2 * engineGlowIntencitySensitivity;
			maxGlowRange = engine.engineSpeedPla2 * engineGlowRangeSensitivity;
		}

		if (objTag == "Ai_1") {
			maxEngineGlowIntencity = engine.engineSpeedAi1 * engineGlowIntencitySensitivity;
			maxGlowRange = engine.engineSpeedAi1 * engineGlowRangeSensitivity;
		} 

		if (objTag == "Ai_2") {
			maxEngineGlowIntencity = engine.engineSpeedAi2 * engineGlowIntencitySensitivity;
			maxGlowRange = engine.engineSpeedAi2 * engineGlowRangeSensitivity;
		} 

		if (objTag == "Ai_3") {
			maxEngineGlowIntencity = engine.engineSpeedAi3 * engineGlowIntencitySensitivity;
			maxGlowRange = engine.engineSpeedAi3 * engineGlowRangeSensitivity;
		}


		// Assign yellow light to its own variable
		GetComponent<Light>().intensity = engineGlowIntencity;
		GetComponent<Light>().range = glowRange;

		// ESTABLISH MAX VALUE FOR ENGINE GLOW (critical for rate of change as well!!)
		maxGlowRange = Mathf.Clamp01(maxGlowRange);
		maxEngineGlowIntencity = Mathf.Clamp(maxEngineGlowIntencity, 0f, 2f);

		// From finish code
		if (engineGlowIntencity < maxEngineGlowIntencity)
		{
			engineGlowIntencity += glowChangeRate;
		}
		
		if (engineGlowIntencity > maxEngineGlowIntencity)
		{
			engineGlowIntencity -= glowChangeRate;
		}

		// From finish code
		if (glowRange < maxGlowRange)
		{
			glowRange += glowChangeRate;
		}
		
		if (glowRange > maxGlowRange)
		{
			glowRange -= glowChangeRate;
		}
	}
}
