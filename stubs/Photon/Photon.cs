// Stand-in for the Photon PUN client: the members the game calls, talking to the server stand-in
// (stubs/PhotonServer) over loopback, one tab-separated text line per message. Incoming lines are
// queued by a reader thread and handled on the game's thread by a hidden object's Update.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using UnityEngine;

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView => GetComponent<PhotonView>();
	}
}

/// <summary>
/// An All RPC here reaches the sender only after the server relays it back, whereas PUN runs an All
/// RPC on the sender at once.
/// </summary>
public enum PhotonTargets { All }

public class PhotonPlayer {
	public readonly int ID;
	public PhotonPlayer(int id) => ID = id;
}

public class RoomOptions {
	public bool isVisible = true;
	public int maxPlayers;
}

public class TypedLobby {
	public static readonly TypedLobby Default = new TypedLobby();
}

public struct PhotonMessageInfo { }

public class PhotonStream {
	readonly Queue<object> values;
	public bool isWriting { get; }
	internal PhotonStream(bool writing, IEnumerable<object> data) { isWriting = writing; values = new Queue<object>(data); }
	internal object[] Values => values.ToArray();
	public void SendNext(object obj) => values.Enqueue(obj);
	public object ReceiveNext() => values.Dequeue();
}

public class PhotonView : UnityEngine.MonoBehaviour {
	public int viewID;
	public int ownerId;
	public Component observed;
	public bool isMine => ownerId == PhotonNetwork.localId;

	/// <summary>Goes through the server to every client in the room, this one included.</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) =>
		PhotonNetwork.Send(new object[] { "RPC", viewID, methodName }.Concat(parameters.Select(PhotonNetwork.Encode)));
}

/// <summary>Handles the server's messages during frames, so they flow while time is frozen, and
/// sends the own views' state ten times a second at 60 frames a second.</summary>
class PhotonHandler : UnityEngine.MonoBehaviour {
	int frames;
	void Update() {
		while (PhotonNetwork.inbox.TryDequeue(out string line)) PhotonNetwork.Receive(line.Split('\t'));
		// State goes out every sixth frame, so its rate follows the frame rate, whereas PUN sends
		// OnPhotonSerializeView data at a time-based rate, ten a second by default.
		if (++frames % 6 == 0) PhotonNetwork.SendViews();
	}
}

public static class PhotonNetwork {
	public static PhotonLogLevel logLevel = PhotonLogLevel.ErrorsOnly;
	public static ConnectionState connectionStateDetailed { get; private set; } = ConnectionState.Disconnected;
	public static PhotonPlayer[] playerList { get; private set; } = new PhotonPlayer[0];
	/// <summary>This client, numbered in the order of joining the room, from 1.</summary>
	public static PhotonPlayer player => new PhotonPlayer(localId);
	internal static int localId = -1;
	internal static readonly ConcurrentQueue<string> inbox = new ConcurrentQueue<string>();
	static StreamWriter writer;
	static PhotonHandler handler;
	static bool inRoom;
	static int lastViewId;

	/// <summary>Connects to the server named in PhotonServerSettings.json; OnJoinedLobby follows
	/// once it answers. Without a server the state stays Disconnected.</summary>
	public static bool ConnectUsingSettings(string gameVersion) {
		if (connectionStateDetailed != ConnectionState.Disconnected) return false;
		TcpClient client = new TcpClient();
		try {
			// The address and port come from a JSON file beside the program, whereas PUN reads
			// them from its PhotonServerSettings asset.
			JsonElement settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PhotonServerSettings.json"))).RootElement;
			client.Connect(settings.GetProperty("ServerAddress").GetString(), settings.GetProperty("ServerPort").GetInt32());
		}
		catch (Exception e) {
			Debug.Log("Photon: connect failed: " + e.Message);
			return false;
		}
		connectionStateDetailed = ConnectionState.Connecting;
		if (handler == null) {
			handler = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
			UnityEngine.Object.DontDestroyOnLoad(handler);
		}
		writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
		var reader = new StreamReader(client.GetStream());
		new Thread(() => {
			try { for (string line; (line = reader.ReadLine()) != null;) inbox.Enqueue(line); }
			catch (IOException) { }
			inbox.Enqueue("CLOSED");
		}) { IsBackground = true }.Start();
		Send(new object[] { "HELLO", gameVersion });
		return true;
	}

	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) {
		if (connectionStateDetailed != ConnectionState.Connected) {
			Debug.Log("Photon: JoinOrCreateRoom needs a connection");
			return false;
		}
		// Only the room name and maxPlayers are sent; isVisible and the lobby argument are ignored
		// here, unlike in PUN.
		Send(new object[] { "JOIN", roomName, roomOptions.maxPlayers });
		return true;
	}

	/// <summary>Clones the prefab from Resources with views owned by this player; the server hands
	/// it to the others in the room and to later joiners.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) {
		GameObject go = Spawn(prefabName, localId, null, position, rotation);
		string ids = string.Join(",", go.GetComponentsInChildren<PhotonView>().Select(v => v.viewID));
		Send(new object[] { "INST", prefabName, localId, ids, Encode(position), Encode(rotation) });
		return go;
	}

	static GameObject Spawn(string prefabName, int owner, int[] ids, Vector3 position, Quaternion rotation) {
		GameObject go = UnityEngine.Object.Instantiate((GameObject)Resources.Load(prefabName), position, rotation);
		PhotonView[] views = go.GetComponentsInChildren<PhotonView>();
		for (int i = 0; i < views.Length; i++) {
			views[i].viewID = ids?[i] ?? owner * 1000 + ++lastViewId;
			views[i].ownerId = owner;
		}
		return go;
	}

	internal static void SendViews() {
		if (!inRoom) return;
		foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>().Where(v => v.isMine)) {
			if (!(view.observed is IPunObservable observed)) continue;
			var stream = new PhotonStream(true, new object[0]);
			observed.OnPhotonSerializeView(stream, new PhotonMessageInfo());
			Send(new object[] { "VIEW", view.viewID }.Concat(stream.Values.Select(Encode)));
		}
	}

	internal static void Send(IEnumerable<object> fields) {
		string line = string.Join("\t", fields);
		if (logLevel != PhotonLogLevel.ErrorsOnly) Debug.Log("Photon: send " + line);
		if (writer == null) {
			Debug.Log("Photon: not connected, dropped " + line);
			return;
		}
		try { writer.WriteLine(line); }
		catch (IOException e) { Debug.Log("Photon: " + e.Message); }
	}

	internal static void Receive(string[] f) {
		if (logLevel != PhotonLogLevel.ErrorsOnly) Debug.Log("Photon: received " + string.Join(" ", f));
		PhotonView View() => UnityEngine.Object.FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.viewID == int.Parse(f[1]));
		switch (f[0]) {
			case "WELCOME":
				connectionStateDetailed = ConnectionState.Connected;
				Broadcast("OnJoinedLobby");
				break;
			case "PLAYERS":
				playerList = f[1].Split(',').Select(p => new PhotonPlayer(int.Parse(p))).ToArray();
				break;
			case "JOINED":
				inRoom = true;
				localId = int.Parse(f[2]);
				Broadcast("OnJoinedRoom");
				break;
			case "FULL":
				Debug.Log("Photon: room " + f[1] + " is full");
				break;
			case "RPC":
				object[] args = f.Skip(3).Select(Decode).ToArray();
				foreach (UnityEngine.MonoBehaviour b in View()?.gameObject.GetComponents<UnityEngine.MonoBehaviour>() ?? new UnityEngine.MonoBehaviour[0]) {
					MethodInfo m = b.GetType().GetMethod(f[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					try { if (m?.GetCustomAttribute<RPC>() != null) m.Invoke(b, args); }
					catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
				}
				break;
			case "INST":
				Spawn(f[1], int.Parse(f[2]), f[3].Split(',').Select(int.Parse).ToArray(), (Vector3)Decode(f[4]), (Quaternion)Decode(f[5]));
				break;
			case "VIEW":
				if (View()?.observed is IPunObservable observed)
					observed.OnPhotonSerializeView(new PhotonStream(false, f.Skip(2).Select(Decode)), new PhotonMessageInfo());
				break;
			case "CLOSED":
				connectionStateDetailed = ConnectionState.Disconnected;
				playerList = new PhotonPlayer[0];
				inRoom = false;
				writer = null;
				break;
		}
	}

	static void Broadcast(string message) {
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) t.gameObject.SendMessage(message);
	}

	static string F(float f) => f.ToString("R", CultureInfo.InvariantCulture);
	internal static string Encode(object value) => value switch {
		Vector3 v => "V" + F(v.x) + "," + F(v.y) + "," + F(v.z),
		Quaternion q => "Q" + F(q.x) + "," + F(q.y) + "," + F(q.z) + "," + F(q.w),
		float f => "F" + F(f),
		int i => "I" + i,
		bool b => "B" + b,
		_ => "S" + value,
	};
	static object Decode(string s) {
		float[] n = s[0] == 'V' || s[0] == 'Q' || s[0] == 'F' ? s.Substring(1).Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray() : null;
		return s[0] switch {
			'V' => new Vector3(n[0], n[1], n[2]),
			'Q' => new Quaternion(n[0], n[1], n[2], n[3]),
			'F' => n[0],
			'I' => int.Parse(s.Substring(1)),
			'B' => bool.Parse(s.Substring(1)),
			_ => s.Substring(1),
		};
	}
}
