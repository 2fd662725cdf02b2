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

	public static GameObject Box(string name, string tag, Vector3 position, float size, bool trigger) {
		var go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = trigger;
		return go;
	}
}
