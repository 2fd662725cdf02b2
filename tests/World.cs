using System;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the engine stand-in for the tests: loads a scene built in code, runs frames.</summary>
static class World {
	public static void Load(Action build) {
		Host.RegisterScene(99, build);
		Load(99);
	}

	public static void Load(int level) {
		Time.timeScale = 1;
		Application.LoadLevel(level);
		while (Host.Frame()) { }
		Host.Frame();
	}

	public static void Run(float seconds) {
		for (int i = 0; i < seconds * 60; i++) Host.Frame();
	}

	static bool registered;

	/// <summary>The example's start at the main menu, with the device and the game's statics as at
	/// launch.</summary>
	public static Commands Start() {
		if (!registered) Scenes.Register();
		registered = true;
		foreach (string axis in new[] { "Throttle", "Brake", "Yaw", "Roll", "Pitch" }) Input.SetAxis(axis, 0);
		foreach (string key in new[] { "Space", "Escape", "P", "R" }) Input.Release(key);
		(Time.timeScale, Host.quit, playerCrash.safe, Ai_Settings.invert, engine.engineOnPla, Player_Controller_Acel.headLightOn) = (1, false, false, 1, true, true);
		return new Commands(false);
	}

	/// <summary>The single-player race, reached through the menus.</summary>
	public static Commands Race(string difficulty = "Normal") {
		Commands game = Start();
		Do(game, "click Start", "click " + difficulty, "click Single Player");
		return game;
	}

	/// <summary>Runs the commands; returns what the last printed.</summary>
	public static string Do(Commands game, params string[] lines) {
		string output = "";
		foreach (string line in lines) output = game.Run(line);
		return output;
	}

	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
