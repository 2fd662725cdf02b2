/*
 * When this object hits something tagged "colider", it hides the ship's child meshes, switches off
 * its engine flag, stops it and spawns explosions. After 1.5 seconds it moves the ship to the
 * checkpoint spawn chosen by its tag or parent name, then restores the engine, headlights and
 * speed. The static fields of engine, Player_Controller_Acel and Checkpoint_cs are shared with
 * other scripts. The static safe flag turns crashes off for every instance, and isRestarting stops
 * respawns from overlapping.
 */
using UnityEngine;
using System.Collections;

public class playerCrash : MonoBehaviour {

	/// <summary>
	/// Static, so a single press of P toggles crash immunity for every instance of this component
	/// at once.
	/// </summary>
	public static bool safe = false;
	public GameObject explosion;
	public GameObject playerExplosion;
	private gameController gameController;
	/// <summary>
	/// True for the whole Respawn coroutine, so collisions during that time cannot start a second
	/// respawn.
	/// </summary>
	private bool isRestarting;
	private MeshRenderer[] shipRenderer;
    public GameObject mainCam;
    /// <summary>
    /// Cached in Start, and Respawn compares it against "Player" and "Ai_1" to "Ai_3" to pick the
    /// engine flag and spawn point.
    /// </summary>
    private string objTag;

    void Start ()
	{
		// If no object is tagged GameController, gameController stays null and only a log message
		// is written.
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<gameController>();
		}
		if (gameController == null) {
			Debug.Log ("Cannot find 'GameController' script");
		}
        objTag = gameObject.tag;
    }

	void Update ()
	{
		if (Input.GetKeyDown ("p"))
        {
			safe = !safe;
		}
	}

	void OnCollisionEnter (Collision other)
	{
		// Ignores contacts with anything not tagged "colider", and all contacts while safe is on.
		if (other.gameObject.tag != "colider" || safe) {
			return;
		}
		if (other.gameObject.tag == "colider" && !safe && !isRestarting)
        {
            StartCoroutine(Respawn());
			print ("Crash");
		}
	}

    // Deactivates gameobject renderers and sets the position and rotation back to the Checkpoint, activates the engines sound, sets the speed to 30, activates headlights and then Reactivates the gameobject renderers
    IEnumerator Respawn()
    {
        Debug.Log("Before Waiting 1 second");
        isRestarting = true;
        // Collected once here and reused after the wait, so the renderers that are re-enabled are
        // the same ones that were hidden.
        shipRenderer = this.gameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mesh in shipRenderer)
        {
           // GetComponentsInChildren also returns this object's own renderer, which is skipped so
           // that only child meshes are hidden.
           if (mesh.gameObject != this.gameObject)
            {
                mesh.enabled = false;
            }
            
        }
        // The "Player" tag and the PLAYER_1 and PLAYER_2 parent names are checked independently,
        // so an object that matches more than one runs each matching block.
        if (objTag == "Player")
        {
            engine.engineOnPla = false;
            // Player_Controller_Acel fields are static, so this zeroes the speed and headlights
            // shared by every player ship.
            Player_Controller_Acel.currentSpeed = 0;
            Player_Controller_Acel.headLightOn = false;

        }
        if (transform.parent != null && transform.parent.name== "PLAYER_1")
        {
            engine.engineOnPla1 = false;
            Player_Controller_Acel.currentSpeed = 0;
            Player_Controller_Acel.headLightOn = false;

        }
        if (transform.parent != null && transform.parent.name == "PLAYER_2")
        {
            engine.engineOnPla2 = false;
            Player_Controller_Acel.currentSpeed = 0;
            Player_Controller_Acel.headLightOn = false;

        }
        if (objTag == "Ai_1")
        {
            engine.engineOnAi1 = false;

        }
        if (objTag == "Ai_2")
        {
            engine.engineOnAi2 = false;

        }
        if (objTag == "Ai_3")
        {
            engine.engineOnAi3 = false;

        }

        // Spawn explosion
        if (explosion != null && playerExplosion != null)
        {
            // Both prefabs must be assigned, and if either is missing, neither explosion spawns.
            Instantiate (playerExplosion, transform.position, transform.rotation);
            Instantiate (explosion, transform.position, transform.rotation);
        }
       

       
        // Cleared both before and after the wait, because physics keeps running during the hidden
        // period.
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

        // WaitForSeconds uses scaled time, so a Time.timeScale change (as timeSpeed makes)
        // stretches or shortens this pause.
        yield return new WaitForSeconds(1.5f);
        Debug.Log("After Waiting 1 Second");
        foreach (MeshRenderer mesh in shipRenderer)
        {
            if (mesh.gameObject != this.gameObject)
            {
                mesh.enabled = true;
            }

        }
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        if (objTag == "Player")
        {
            // Spawn position and rotation come from static Checkpoint_cs fields, with one pair for
            // each player or AI slot.
            transform.position = Checkpoint_cs.SpawnPoint;
            transform.rotation = Checkpoint_cs.SpawnRot;
            engine.engineOnPla = true;
            Player_Controller_Acel.headLightOn = true;
            
            // The ship restarts at a fixed speed of 30 rather than from rest.
            Player_Controller_Acel.currentSpeed = 30;

        }
        if (transform.parent != null && transform.parent.name == "PLAYER_1")
        {
            transform.position = Checkpoint_cs.SpawnPointp1;
            transform.rotation = Checkpoint_cs.SpawnRotp1;
            engine.engineOnPla1 = true;
            Player_Controller_Acel.headLightOn = true;
            
            Player_Controller_Acel.currentSpeed = 30;

        }
        if (transform.parent != null && transform.parent.name == "PLAYER_2")
        {
            transform.position = Checkpoint_cs.SpawnPointp2;
            transform.rotation = Checkpoint_cs.SpawnRotp2;
            engine.engineOnPla2 = true;
            Player_Controller_Acel.headLightOn = true;
            
            Player_Controller_Acel.currentSpeed = 30;

        }
        if (objTag == "Ai_1")
        {
            transform.position = Checkpoint_cs.SpawnPointa1;
            transform.rotation = Checkpoint_cs.SpawnRota1;
            engine.engineOnAi1 = true;

        }
        if (objTag == "Ai_2")
        {
            transform.position = Checkpoint_cs.SpawnPointa2;
            transform.rotation = Checkpoint_cs.SpawnRota2;
            engine.engineOnAi2 = true;

        }
        if (objTag == "Ai_3")
        {
            transform.position = Checkpoint_cs.SpawnPointa3;
            transform.rotation = Checkpoint_cs.SpawnRota3;
            engine.engineOnAi3 = true;

        }
        // After a short pause, mainCam is snapped to the new position and isRestarting is cleared
        // so the next crash can respawn.
        yield return new WaitForSeconds(0.02f);
        mainCam.transform.position = transform.position;
        isRestarting = false;
        
    }
}
