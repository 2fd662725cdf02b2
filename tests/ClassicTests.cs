using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The two jobs that no scene holds: the classic ship with its bolts, and slow motion.</summary>
public class ClassicTests {
	static GameObject Bolt(string name, Vector3 at, float lifetime) {
		GameObject bolt = Scenes.Box(name, at, Vector3.one, true);
		bolt.AddComponent<Rigidbody>();
		bolt.AddComponent<DestroyByTime>().lifetime = lifetime;
		bolt.AddComponent<DestroyByContact_bolt>();
		return bolt;
	}

	[Fact]
	public void ClassicShipFliesThrottlesBoostsAndFiresTwoBoltsPerFireRate() {
		PlayerController ship = null;
		World.Load(() => {
			var go = new GameObject("Ship");
			go.AddComponent<Rigidbody>();
			ship = go.AddComponent<PlayerController>();
			ship.boundary = new Boundary { xMin = -1e5f, xMax = 1e5f, yMin = -1e5f, yMax = 1e5f, zMin = -1e5f, zMax = 1e5f };
			ship.shot = Host.Prefab(Bolt("Bolt", Vector3.zero, 10));
			ship.shotSpawn1 = ship.shotSpawn2 = go.transform;
		});
		World.Run(1);
		Assert.InRange(ship.transform.position.z, 80, 95);

		Input.Press("W");
		World.Run(0.5f);
		Assert.Equal(3.75f, ship.maxSpeed);
		Assert.True(PlayerController.forwardSpeed > 2);
		Input.Release("W");
		Input.Press("S");
		World.Run(0.1f);
		Assert.Equal(1.05f, ship.maxSpeed, 3);
		Input.Release("S");
		World.Run(0.1f);
		Input.Press("LeftShift");
		World.Run(0.1f);
		Assert.Equal(9.75f, ship.maxSpeed);
		Input.Release("LeftShift");
		World.Run(0.1f);
		Assert.Equal(ship.normalSpeed, ship.maxSpeed);

		Input.Press("Space");
		World.Run(1);
		Input.Release("Space");
		int bolts = Object.FindObjectsOfType<DestroyByTime>().Length;
		Assert.InRange(bolts, 10, 12);
		Assert.Equal(0, bolts % 2);
	}

	[Fact]
	public void BoltDiesAfterItsLifetimeAndOnGroundButNotOnBoundary() {
		World.Load(() => {
			Scenes.Box("Ground", Vector3.zero, Vector3.one * 4, true).tag = "Ground";
			Scenes.Box("Boundary", new Vector3(20, 0, 0), Vector3.one * 4, true).tag = "Boundary";
			Bolt("On ground", Vector3.zero, 10);
			Bolt("On boundary", new Vector3(20, 0, 0), 10);
			Bolt("Free", new Vector3(40, 0, 0), 0.5f);
		});
		World.Run(0.2f);
		Assert.Null(GameObject.Find("On ground"));
		Assert.NotNull(GameObject.Find("On boundary"));
		Assert.NotNull(GameObject.Find("Free"));
		World.Run(0.5f);
		Assert.Null(GameObject.Find("Free"));
		Assert.NotNull(GameObject.Find("On boundary"));
	}

	[Fact]
	public void SlowMotionHoldsTheTimeScaleEvenAfterSomethingElseSetsIt() {
		World.Load(() => new GameObject("Time").AddComponent<timeSpeed>().timeRate = 0.5f);
		Assert.Equal(0.5f, Time.timeScale);
		Time.timeScale = 1;
		Host.Frame();
		Assert.Equal(0.5f, Time.timeScale);
		World.Load(() => { });
	}
}
