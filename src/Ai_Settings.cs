using UnityEngine;

public class Ai_Settings : MonoBehaviour {

	public static float minSpeedDiff = 30;  // enemy ai difficulty
	public static float maxSpeedDiff = 42; // enemy ai difficulty
	public static float minTurnDiff = 0.7f;   // enemy ai difficulty
	public static float maxTurnDiff = 1.5f; // enemy ai difficulty
	/// <summary>
	/// Stick direction multiplier: 1 when MenuCode's inverted toggle is on, -1 when off.
	/// </summary>
	public static float invert = 1;
	void Awake() {
		// let this object persist outside scenes
		DontDestroyOnLoad(transform.gameObject);
	}
}
