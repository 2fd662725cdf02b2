/*
 * Counts laps as ships enter the finish trigger and decides the race. Each entry plays the lap
 * sound and increments that ship's counter. For the Player and the PLAYER_1 and PLAYER_2 children,
 * it also updates the lap text, records who crossed and calls CrossFinish, which compares the
 * counters with lapNum. A win or a loss shows the finish canvas, sets the static end flag and
 * freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class finish_line : Photon.MonoBehaviour

{
	// Lap timer
	public float lapPla = 0;
	public float lapPla1 = 0;
	public float lapPla2 = 0;
	public float lapAi1 = 0;
	public float lapAi2 = 0;
	public float lapAi3 = 0;
	/// <summary>
	/// Records which human racer crossed last; CrossFinish reads it.
	/// </summary>
	string plTag;

	[SerializeField]
	private UnityEngine.UI.Text lapText;
    [SerializeField]
    private UnityEngine.UI.Text winText;
	public GUIText restart;
	/// <summary>
	/// The target lap count; the counters reach it when they are &gt;= lapNum.
	/// </summary>
	public float lapNum;
    private AudioSource finAudio;
    public AudioClip lapSound;
	private GameObject finishMenu;
	public static bool end = false;
	

	// Use this for initialization
	void Start ()
	{
		winText.text = string.Empty;

		lapText.text = "lap: " + lapPla;

		finAudio = GetComponent<AudioSource>(); // finish audio
		// Found by object name; YouWin and YouLose need a FinishCode component on it.
		finishMenu = GameObject.Find("Finish Canvas");
	}

	void OnTriggerEnter (Collider col)
	{
		// Player
		if (col.tag == "Player") {
			plTag = col.tag;
			finAudio.Play ();
			++lapPla;

			lapText.text = "lap: " + lapPla;

			CrossFinish ();

		}
		// PLAYER_1
		if (col.transform.parent != null && col.transform.parent.name == "PLAYER_1") {
			// These racers are matched by parent name, so the parent name is stored as the racer
			// key.
			plTag = col.transform.parent.name;
			finAudio.Play ();
			++lapPla1;

			lapText.text = "lap: " + lapPla1;

			CrossFinish ();

		}
		// PLAYER_2
		if (col.transform.parent != null && col.transform.parent.name == "PLAYER_2") {
			plTag = col.transform.parent.name;
			finAudio.Play ();
			++lapPla2;

			lapText.text = "lap: " + lapPla2;

			CrossFinish ();

		}
		// Ai_1
		if (col.tag == "Ai_1") {
			// AI crossings only add a lap. The result is checked only when a human racer crosses.
			finAudio.Play ();
			++lapAi1;
		}
		// Ai_2
		if (col.tag == "Ai_2") {
			finAudio.Play ();
			++lapAi2;
		}
		// Ai_3
		if (col.tag == "Ai_3") {
			finAudio.Play ();
			++lapAi3;
		}
	}

	/// <summary>
	/// A win needs the crossing racer at lapNum while every other counter is still below it. With
	/// lapNum 3, if Ai_1 already has 3 when Player reaches 3, the lose branch runs instead.
	/// </summary>
	void CrossFinish() {
		// Player
		if (plTag == "Player") {
			// player win
			if (lapPla >= lapNum && lapPla1 < lapNum && lapPla2 < lapNum && lapAi1 < lapNum && lapAi2 < lapNum && lapAi3 < lapNum) {
				YouWin ();
			}
			// player win but not admit
			if (lapPla >= lapNum) {
				// player lose if others win within same lapNum
				if (lapPla1 >= lapNum || lapPla2 >= lapNum || lapAi1 >= lapNum || lapAi2 >= lapNum || lapAi3 >= lapNum) {
					YouLose ();
				}
			}
		}
		// PLAYER_1
		if (plTag == "PLAYER_1") {
			if (lapPla1 >= lapNum && lapPla2 < lapNum && lapPla < lapNum && lapAi1 < lapNum && lapAi2 < lapNum && lapAi3 < lapNum) {
				YouWin ();
			}
			if (lapPla1 >= lapNum) {
				if (lapPla2 >= lapNum || lapPla >= lapNum || lapAi1 >= lapNum || lapAi2 >= lapNum || lapAi3 >= lapNum) {
					YouLose ();
				}
			}
		}
		// PLAYER_2
		if (plTag == "PLAYER_2") {
			// player win
			if (lapPla2 >= lapNum && lapPla1 < lapNum && lapPla < lapNum && lapAi1 < lapNum && lapAi2 < lapNum && lapAi3 < lapNum) {
				YouWin ();
			}
			// player win but not admit
			if (lapPla2 >= lapNum) {
				// player lose if others win within same lapNum
				if (lapPla1 >= lapNum || lapPla >= lapNum || lapAi1 >= lapNum || lapAi2 >= lapNum || lapAi3 >= lapNum) {
					YouLose ();
				}
			}
		}
	}


	void YouWin() {

		// finishCode because we just used same code as just lose function below
		finishMenu.GetComponent<FinishCode> ().Finish ();
		finishMenu.GetComponent<FinishCode> ().Win ();


		end = true;
		// A timeScale of 0 halts physics and time-scaled updates until it is changed again.
		Time.timeScale = 0.0f;
		if (Input.GetKeyDown (KeyCode.Q) || Input.GetKeyDown (KeyCode.JoystickButton9))
			Application.LoadLevel (0);
	}

	void YouLose() {
		// using modified finish canvas instead.
		finishMenu.GetComponent<FinishCode> ().Finish ();
		finishMenu.GetComponent<FinishCode> ().Lose ();

		end = true;
		Time.timeScale = 0.0f;
		if (Input.GetKeyDown (KeyCode.Q) || Input.GetKeyDown (KeyCode.JoystickButton9))
			Application.LoadLevel (0);

	}
}
