/*
 * Runs the end-of-match menu. Start hides its canvas and buttons and finds the pause object at
 * PAUSE/Pause. Finish shows them and stops the player from pausing. Win or Lose sets the banner
 * text, and the two press handlers reload a scene and turn pausing back on. Finish depends on
 * Start having found the pause object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishCode : MonoBehaviour {
	// victory/defeat menu

	public Button Restart;
	public Button MainMenu;
	public Text winLose;
	public Canvas FinishCanvas;
	
	private GameObject pauseMenu;

	void Start () {
		MainMenu = MainMenu.GetComponent<Button>();
		Restart = Restart.GetComponent<Button>();
		Restart.enabled = false;
		MainMenu.enabled = false;
		FinishCanvas.enabled = false;
		pauseMenu = GameObject.Find("PAUSE/Pause");
	}

	public void Finish() { // displays end menu
		pauseMenu.GetComponent<PauseCode>().pauseable = false;
		pauseMenu.GetComponent<PauseCode>().Pausable();
		// Pause flips Time.timeScale, so this freezes play only while time is running.
		pauseMenu.GetComponent<PauseCode>().Pause();
		Restart.enabled = true;
		MainMenu.enabled = true;
		FinishCanvas.enabled = true;
	}
	
	public void Win() {
		winLose.text = "You Win";
	}
	
	public void Lose() {
		winLose.text = "You Lose";
	}
	
	public void RestartPress() {
		Application.LoadLevel(Application.loadedLevel);
		pauseMenu.GetComponent<PauseCode>().pauseable = true;
		pauseMenu.GetComponent<PauseCode>().Pausable();
		pauseMenu.GetComponent<PauseCode>().Pause();
		Time.timeScale = 1;
	}
	
	public void MenuPress() {
		Application.LoadLevel(0);
		pauseMenu.GetComponent<PauseCode>().pauseable = true;
		pauseMenu.GetComponent<PauseCode>().Pausable();
		pauseMenu.GetComponent<PauseCode>().Pause();
	}
}
