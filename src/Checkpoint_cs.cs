using UnityEngine;

public class Checkpoint_cs : MonoBehaviour {
	public static Vector3 SpawnPoint;  // SpawnPoint for reset mehod & rocket collisions
	public static Quaternion SpawnRot; // SpawnRotation for reset method & rocket collisions
	
	public static Vector3 SpawnPointp1;
	public static Quaternion SpawnRotp1;
	
	public static Vector3 SpawnPointp2;
	public static Quaternion SpawnRotp2;
	
	public static Vector3 SpawnPointa1;
	public static Quaternion SpawnRota1;
	
	public static Vector3 SpawnPointa2;
	public static Quaternion SpawnRota2;
	
	public static Vector3 SpawnPointa3;
	public static Quaternion SpawnRota3;
	

	/// <summary>
	/// Stores this checkpoint's position but the racer's own rotation, so a respawn faces the way
	/// it entered. The checks are independent, so one collider can fill several slots.
	/// </summary>
	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			SpawnPoint = transform.position;
			SpawnRot = col.transform.rotation;
		}	
		// Network players are matched by parent name, which NetworkManager sets to PLAYER_ plus the
		// player's number in the room; other numbers get no slot here.
		if (col.transform.parent != null && col.transform.parent.name == "PLAYER_1") {
			SpawnPointp1 = transform.position;
			SpawnRotp1 = col.transform.rotation;
		}
		if (col.transform.parent != null && col.transform.parent.name == "PLAYER_2") {
			SpawnPointp2 = transform.position;
			SpawnRotp2 = col.transform.rotation;
		}
		if (col.tag == "Ai_1") {
			SpawnPointa1 = transform.position;
			SpawnRota1 = col.transform.rotation;
		}
		if (col.tag == "Ai_2") {
			SpawnPointa2 = transform.position;
			SpawnRota2 = col.transform.rotation;
		}
		if (col.tag == "Ai_3") {
			SpawnPointa3 = transform.position;
			SpawnRota3 = col.transform.rotation;
		}
	}
}
