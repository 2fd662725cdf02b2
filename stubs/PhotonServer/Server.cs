// Stand-in for the Photon server: listens on the loopback address and port of
// PhotonServerSettings.json and relays between game clients, one tab-separated text line a message:
// rooms with a player limit that number their players from 1 and close when empty, RPCs to everyone
// in the room, instantiations (kept for later joiners) and view updates to the others. It prints a
// line per message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;

public static class Server {
	class Client {
		public int actor;
		public StreamWriter writer;
		public Room room;
	}

	class Room {
		public readonly List<Client> players = new List<Client>();
		public readonly List<(Client owner, string line)> instantiations = new List<(Client, string)>();
		public int lastActor;
	}

	static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

	public static void Main() {
		JsonElement settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PhotonServerSettings.json"))).RootElement;
		var listener = new TcpListener(IPAddress.Parse(settings.GetProperty("ServerAddress").GetString()), settings.GetProperty("ServerPort").GetInt32());
		listener.Start();
		Console.WriteLine("Photon server stand-in listening on " + listener.LocalEndpoint);
		while (true) {
			TcpClient tcp = listener.AcceptTcpClient();
			new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
		}
	}

	static void Serve(TcpClient tcp) {
		var client = new Client { writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" } };
		var reader = new StreamReader(tcp.GetStream());
		try {
			for (string line; (line = reader.ReadLine()) != null;) lock (rooms) Handle(client, line);
		}
		catch (IOException) { }
		lock (rooms) {
			Console.WriteLine(client.actor + " left");
			client.room?.players.Remove(client);
			client.room?.instantiations.RemoveAll(i => i.owner == client);
			if (client.room != null) SendPlayers(client.room);
			if (client.room?.players.Count == 0) rooms.Remove(rooms.First(r => r.Value == client.room).Key);
		}
	}

	static void Handle(Client client, string line) {
		Console.WriteLine(client.actor + ": " + line.Replace('\t', ' '));
		string[] f = line.Split('\t');
		switch (f[0]) {
			// The game version sent with HELLO is ignored here, so clients of any version meet,
			// whereas Photon keeps versions apart.
			case "HELLO":
				Send(client, "WELCOME");
				break;
			case "JOIN":
				if (!rooms.TryGetValue(f[1], out Room room)) rooms[f[1]] = room = new Room();
				// The limit checked is the one each joiner sends, whereas Photon keeps the limit
				// the room was created with.
				if (room.players.Count >= int.Parse(f[2])) {
					Send(client, "FULL\t" + f[1]);
					break;
				}
				room.players.Add(client);
				client.actor = ++room.lastActor;
				client.room = room;
				SendPlayers(room);
				Send(client, "JOINED\t" + f[1] + "\t" + client.actor);
				foreach (var i in room.instantiations) Send(client, i.line);
				break;
			case "RPC":
				foreach (Client c in client.room?.players ?? new List<Client>()) Send(c, line);
				break;
			case "INST":
				client.room?.instantiations.Add((client, line));
				goto case "VIEW";
			case "VIEW":
				foreach (Client c in client.room?.players.Where(p => p != client) ?? new Client[0]) Send(c, line);
				break;
		}
	}

	static void SendPlayers(Room room) {
		string line = "PLAYERS\t" + string.Join(",", room.players.Select(p => p.actor));
		foreach (Client c in room.players) Send(c, line);
	}

	static void Send(Client client, string line) {
		try { client.writer.WriteLine(line); }
		catch (IOException) { }
	}
}
