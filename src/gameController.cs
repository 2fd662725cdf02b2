/*
 * Tracks score and game-over state and handles keys. Escape pauses through PauseCode on
 * PAUSE/Pause when it allows pausing. Once GameOver sets the flag, Update shows a restart prompt
 * and the Restart button reloads the current level.
 */
using UnityEngine;

public class gameController : MonoBehaviour
{
	public GUIText scoreText;
	public GUIText restartText;
	public GUIText gameOverText;
	
	public bool gameOver;
	private bool restart;
	private int score;

	private GameObject pauseMenu;

	
	void Start ()
	{
		gameOver = false;
		restart = false;
		restartText.text = "";
		gameOverText.text = "";
		scoreText.text = "";
		score = 0;
		UpdateScore ();
		pauseMenu = GameObject.Find("PAUSE/Pause");
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && pauseMenu.GetComponent<PauseCode>().pauseable)
		{
			pauseMenu.GetComponent<PauseCode>().PausePress();
		}
		if (restart)
		{
			if (Input.GetButtonDown ("Restart"))
			{

				Application.LoadLevel(Application.loadedLevel);
			}
		}
		
		if (gameOver)
		{
			restartText.text = "Press 'R' for Restart";
			restart = true;
		}
	}
	
	/// <summary>
	/// Adds to the running total, so negative values lower it, then rewrites the score text.
	/// </summary>
	public void AddScore (int newScoreValue)
	{
		score += newScoreValue;
		UpdateScore ();
	}
	
	void UpdateScore ()
	{
		scoreText.text = "Score: " + score;
	}
	
	public void GameOver ()
	{
		gameOverText.text = "Game Over!";
		gameOver = true;
	}
}
