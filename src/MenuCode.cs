/*
 * Drives the main menu. Start hides the difficulty, mode and controls canvases and sets the
 * inversion toggle from Ai_Settings.invert, which InvertPress stores as 1 or -1. Start opens the
 * difficulty canvas. Each difficulty choice writes enemy speed and turn ranges into the static
 * Ai_Settings and then opens the mode canvas. The mode choice loads scene 1 or 2, and the static
 * values carry into that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCode : MonoBehaviour {

	public Canvas DifficultyMenu; // menu displayed on start game
	public Canvas ModeMenu; // mode selection menu
	public Canvas ControlsList; // controls list for main menu
	public Button startText; // start game text
	public Button quitText; // exit game text
	public Button controlsText;
	public Toggle inverted;  // flight stick inversion

	// Use this for initialization
	void Start () {
		DifficultyMenu = DifficultyMenu.GetComponent<Canvas>(); 
		ModeMenu = ModeMenu.GetComponent<Canvas>();
		ControlsList = ControlsList.GetComponent<Canvas>();
		startText = startText.GetComponent<Button>();
		quitText = quitText.GetComponent<Button>();
		controlsText = controlsText.GetComponent<Button>();
		DifficultyMenu.enabled = false;
		ModeMenu.enabled = false;
		ControlsList.enabled = false;
		AudioListener.volume = 1;
		// keep toggle & this script in sync
		if (Ai_Settings.invert == 1) {
			inverted.isOn = true;
		}
		else {
			inverted.isOn = false;
		}	
	}
	
	public void InvertPress() {
		// switches inversion boolean based on user input
		if (inverted.isOn == true) {
			Ai_Settings.invert = 1;
		}
		else {
			Ai_Settings.invert = -1;
		}
	}
	
	public void StartPress() {
		DifficultyMenu.enabled = true;
		ModeMenu.enabled = false;
		startText.enabled = false;
		quitText.enabled = false;
	}
	
	/// <summary>
	/// Returns from the difficulty or controls canvas to the start and quit buttons.
	/// </summary>
	public void NoPress() {
		ControlsList.enabled = false;
		DifficultyMenu.enabled = false;
		ModeMenu.enabled = false;
		startText.enabled = true;
		quitText.enabled = true;
	}
	
	public void ControlsPress() { // openes/closes controls 'canvas'
		ControlsList.enabled = true;
		ModeMenu.enabled = false;
		startText.enabled = false;
		quitText.enabled = false;
	}
	
	public void StartLevelEasy() {
		DifficultyMenu.enabled = false;
		ModeMenu.enabled = true;
		startText.enabled = false;
		quitText.enabled = false;
		Ai_Settings.minSpeedDiff = 10;
		Ai_Settings.maxSpeedDiff = 20;
		Ai_Settings.minTurnDiff = 1;
		// MoveToObject copies these values in Start and every 3 seconds draws a speed from
		// Random.Range(10, 20) and a turn speed between 1 and 0.7.
		Ai_Settings.maxTurnDiff = .7f;
	}
	
	public void StartLevelNormal() {
		DifficultyMenu.enabled = false;
		ModeMenu.enabled = true;
		startText.enabled = false;
		quitText.enabled = false;
		Ai_Settings.minSpeedDiff = 20;
		Ai_Settings.maxSpeedDiff = 30;
		Ai_Settings.minTurnDiff = 1;
		Ai_Settings.maxTurnDiff = 0.7f;
	}
	
	public void StartLevelHard() {
		DifficultyMenu.enabled = false;
		ModeMenu.enabled = true;
		startText.enabled = false;
		quitText.enabled = false;
		// The speed range equals the Ai_Settings defaults, but the turn bounds are those defaults
		// swapped.
		Ai_Settings.minSpeedDiff = 30;
		Ai_Settings.maxSpeedDiff = 42;
		Ai_Settings.minTurnDiff = 1.5f;
		Ai_Settings.maxTurnDiff = 0.7f;
	}
	
	public void SinglePlayer() {
		Application.LoadLevel(1);
	}
	
	public void Multiplayer() {
		Application.LoadLevel(2);
	}
	
	public void ExitGame() {
		Application.Quit();
	}
}
