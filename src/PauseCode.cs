using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class PauseCode : MonoBehaviour {
		// take a note: There is a seperate, parallel, select menu in the Menu scene for obvious reasons.

	public Button PauseButton;
	public Canvas PauseMenu;
	public Canvas ControlList;
	public Button MainMenu;
	public Button Controls;
	public AudioMixerSnapshot unpausedMix; // audio snapshots (filters)
	public AudioMixerSnapshot pausedMix; //       ^
	public bool pauseable = true;
	


	// Use this for initialization
	void Start () { // 'most object anchors getComponent<>
		PauseMenu = PauseMenu.GetComponent<Canvas>();
		MainMenu = MainMenu.GetComponent<Button>();
		Controls = Controls.GetComponent<Button>();
		PauseButton = PauseButton.GetComponent<Button>();
		PauseMenu.enabled = false; // disabled text objects by default
		MainMenu.enabled = false;
		Controls.enabled = false;
		ControlList.enabled = false;
		PauseButton.enabled = true;
		AudioListener.volume = 1;
	}
	
	/// <summary>
	/// Only shows or hides the button; the pauseable flag blocks nothing else here.
	/// </summary>
	public void Pausable() {
		if (pauseable == true) { 
			PauseButton.enabled = true;
		}
		else {
			PauseButton.enabled = false;
			}
	}
	
	public void PausePress() { // opens and closes pause menu
		PauseMenu.enabled = !PauseMenu.enabled;
		MainMenu.enabled = !MainMenu.enabled;
		Controls.enabled = !Controls.enabled;
		// Volume drops to 0.1 while paused. It is compared exactly to 1, so any other value counts
		// as paused.
		if(AudioListener.volume == 1){ 
			AudioListener.volume = 0.1f;
		}
		else{
			AudioListener.volume = 1;
			}
			
		Pause();
	}
	
	public void Pause() { // stops and restarts the flow of time based on current time scale
		// This is a toggle, not a set. Every caller flips time, so calls must alternate between
		// paused and running.
		Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
		Lowpass();
	}
	
	void Lowpass() { // fades to/from pause snapshot mixer setting
		if(Time.timeScale == 0){
			pausedMix.TransitionTo(.01f);
		}
		else{ 
			unpausedMix.TransitionTo(.01f);
		}
	}
	
	public void MenuPress() { // one of two ways to return to main menu
		Application.LoadLevel(0);
		// timeScale is global and would stay 0 in the menu scene without this reset.
		Time.timeScale = 1;
	}
	
	public void ControlsPress() { // opens and closes controls 'canvas' within game  
		ControlList.enabled = true;
		MainMenu.enabled = false;
		Controls.enabled = false;
		PauseMenu.enabled = false;
		PauseButton.enabled = false;
		// The button is hidden while the controls list is open, so time cannot be toggled behind
		// it.
		pauseable = false;
	}
	
	public void XPress() { // reenables menu
		ControlList.enabled = false;
		PauseMenu.enabled = true;
		MainMenu.enabled = true;
		Controls.enabled = true;
		PauseButton.enabled = true;
		pauseable = true;
	}
	
	public void NoPress() { // quits pause menu
		PauseMenu.enabled = false;
		MainMenu.enabled = false;
		Controls.enabled = false;
		PauseButton.enabled = true;
		AudioListener.volume = 1;
		Pause ();
	}
}
