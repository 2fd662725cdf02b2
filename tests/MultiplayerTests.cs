/*
 * Tests multiplayer by starting a server and extra copies of the example as `dotnet` processes,
 * scripting those copies through standard input, and driving the in-process game with the World
 * helpers. `Until` keeps running Host frames while it waits, so the in-process game keeps
 * exchanging messages with the server. The first test checks player counts, time scale and which
 * ship is locally driven as clients join. The second test runs without any server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static World;

/// <summary>Multiplayer through the Photon stand-ins: the server and a second game run as processes
/// beside the game in the test process.</summary>
public class MultiplayerTests {
	/// <summary>
	/// Standard input and output are redirected so a test can script a child and read its printed
	/// output.
	/// </summary>
	static Process Launch(string dll) => Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll)) {
		RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Path.GetTempPath() });

	/// <summary>Runs frames, 60 a second of wall-clock time, until the condition holds or 20 s pass.</summary>
	static bool Until(Func<bool> condition) {
		var clock = Stopwatch.StartNew();
		while (!condition() && clock.Elapsed.TotalSeconds < 20) {
			Host.Frame();
			Thread.Sleep(16);
		}
		// After a timeout this rechecks the condition once more, so it returns false only if the
		// condition still fails.
		return condition();
	}

	[Fact]
	public void TwoClientsMeetSpawnTheirOwnShipsAndCarryPosesAcross() {
		Process server = Launch("PhotonServer.dll"), other = null, third = null;
		var listening = new ManualResetEventSlim();
		// `Data` is null when the stream closes, hence the null-conditional check.
		server.OutputDataReceived += (_, line) => { if (line.Data?.Contains("listening") == true) listening.Set(); };
		server.BeginOutputReadLine();
		try {
			Assert.True(listening.Wait(10000));
			Commands game = Start();
			Do(game, "click Start", "click Normal", "click Multiplayer");
			Assert.True(Until(() => PhotonNetwork.playerList.Length == 1));
			Assert.Contains("Connected" + Environment.NewLine + "  1", Do(game, "wait 0.1", "show"));
			Assert.Equal(0, Time.timeScale);

			other = Launch("example.dll");
			other.StandardInput.Write("click Start\nclick Hard\nclick Multiplayer\nwait 6\nshow\nquit\n");
			// Closing input ends the child's script after `quit`.
			other.StandardInput.Close();
			Assert.True(Until(() => GameObject.Find("PLAYER_pre(Clone)/Ship")?.transform.position.z > 50));
			Assert.Contains("Connected" + Environment.NewLine + "  2", Do(game, "wait 0.1", "show"));
			Assert.Equal(1, Time.timeScale);
			// The local ship is driven by its controller and physics, while the remote copy is
			// kinematic with its controller off.
			Assert.True(Get<Player_Controller_Acel>("PLAYER_1/Ship").enabled);
			Assert.False(Get<Rigidbody>("PLAYER_1/Ship").isKinematic);
			Assert.False(Get<Player_Controller_Acel>("PLAYER_pre(Clone)/Ship").enabled);
			Assert.True(Get<Rigidbody>("PLAYER_pre(Clone)/Ship").isKinematic);

			third = Launch("example.dll");
			third.StandardInput.Write("click Start\nclick Easy\nclick Multiplayer\nwait 2\nquit\n");
			third.StandardInput.Close();
			Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<PhotonView>().Any(v => v.ownerId == 3)));
			Thread.Sleep(500);
			game.Run("wait 0.1");
			Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<PlayerActivation>().Length);
			// `ReadToEnd` blocks until this child closes its output.
			Assert.Contains("Connected" + Environment.NewLine + "  2", other.StandardOutput.ReadToEnd());
		}
		finally {
			// Children are killed only if still running, and the server is always killed and
			// awaited.
			if (other?.HasExited == false) other.Kill();
			if (third?.HasExited == false) third.Kill();
			server.Kill();
			server.WaitForExit();
		}
	}

	[Fact]
	public void WithoutAServerTheStateReadsDisconnectedAndTheGameWaitsFrozen() {
		Commands game = Start();
		string shown = Do(game, "click Start", "click Normal", "click Multiplayer", "wait 1", "show");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("Disconnected", shown);
		Assert.DoesNotContain("(Pause)", shown);
		Assert.Equal(0, Time.timeScale);
		Assert.Null(GameObject.Find("PLAYER_1"));
	}
}
