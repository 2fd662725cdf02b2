using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NetworkManager : Photon.MonoBehaviour {
	//MULTIPLAYER SCRIPT WORKS LARGELY BASED OFF OF THE PHOTON NETWORKING TUTORIAL VIDEOS, see writeup/readme for more info

	#region Variables
	[SerializeField]
	private Text connectionText; // text describes connection state
	[SerializeField]
	private Text playerCountText; // does what it says
	[SerializeField]
	private Transform[] spawnPoints; 

	[SerializeField]
	private Camera sceneCamera;

	private GameObject player;
	private GameObject cam;
	
	public int i;
	private GameObject pauseMenu;
	
	#endregion

	#region Unity Methods
		
	void Start(){
		PhotonNetwork.logLevel = PhotonLogLevel.Full;
		PhotonNetwork.ConnectUsingSettings ("0.2");
		// Time stays frozen, and the pause button hidden, until at least two players are in the
		// room; StartSpawnProcess undoes both.
		Time.timeScale = 0;
		
		pauseMenu = GameObject.Find("PAUSE/Pause");
		pauseMenu.GetComponent<PauseCode>().pauseable = false;
		pauseMenu.GetComponent<PauseCode>().Pausable();

	}
	
	void Update(){
		connectionText.text = PhotonNetwork.connectionStateDetailed.ToString();
		playerCountText.text = PhotonNetwork.playerList.Length.ToString();
	}
		
	#endregion
	
	#region Photon Callbacks

	void OnJoinedLobby(){
		// Every client asks for the same room name, so the first creates it and later ones join,
		// up to four.
		RoomOptions roomOptions = new RoomOptions () {isVisible = true, maxPlayers = 4};
		PhotonNetwork.JoinOrCreateRoom ("Space", roomOptions, TypedLobby.Default);
		// game matches up two + players in one room
	}
	
	[RPC]
	void OnJoinedRoom(){
		// Each arrival runs CheckPlayers on every client in the room, not only on the one that
		// joined.
		photonView.RPC ("CheckPlayers", PhotonTargets.All);
	}
	
	[RPC]
	void CheckPlayers(){ //when two players are connected, the game can begin
		if (PhotonNetwork.playerList.Length >= 2 && player == null) {
			StartSpawnProcess (0); // time before game begins (countdown sequence)
		} 
	}
	
	#endregion
	
	#region Private Methods

	void StartSpawnProcess(float respawnTime){ // start game
		pauseMenu.GetComponent<PauseCode>().pauseable = true;
		pauseMenu.GetComponent<PauseCode>().Pausable();
		sceneCamera.enabled = true;
		StartCoroutine ("SpawnPlayer", respawnTime);
		Time.timeScale = 1;
	}
	
	IEnumerator SpawnPlayer(float respawnTime){	// main method, spawns player into game world
		yield return new WaitForSeconds (respawnTime);
		// The int overload of Random.Range excludes the max, so index stays inside spawnPoints; an
		// empty array throws.
		int index = Random.Range (0, spawnPoints.Length);
		player = PhotonNetwork.Instantiate ("PLAYER_pre", spawnPoints [index].position, spawnPoints [index].rotation, 0);
		// Checkpoint_cs keeps respawn points only for the names PLAYER_1 and PLAYER_2.
		player.name = "PLAYER_" + PhotonNetwork.player.ID;
		sceneCamera.enabled = false;
	}

	#endregion
}
