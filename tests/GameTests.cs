/*
 * Each test drives the game through text commands (clicks, input axes, key presses, waits, and
 * "show", which returns what is on screen) and then checks screen text, component fields and the
 * game's static fields. A test begins with World.Start, which resets the input and several
 * statics, or with World.Race, which also clicks Start, a difficulty and Single Player. The
 * statics carry over from one test to the next, so the assembly turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static World;

/// <summary>The jobs of the menus and the single-player race, driven through the example's
/// scenes with its commands.</summary>
public class GameTests {
	[Fact]
	public void MainMenuOpensDifficultyAndControlsGoesBackAndQuits() {
		Commands game = Start();
		// Clicking Start opens the Difficulty panel, and the next "show" with no click between
		// confirms that the Start button is gone from the screen.
		Assert.Contains("[Difficulty]", Do(game, "click Start", "show"));
		Assert.DoesNotContain("(Start)", game.Run("show"));
		Assert.Contains("[Controls List]", Do(game, "click Controls", "show"));
		string menu = Do(game, "click Back", "show");
		Assert.DoesNotContain("[Controls List]", menu);
		Assert.Contains("(Quit)", menu);
		// World.Start sets Host.quit to false, so this assertion sees only the flag set by this
		// click.
		game.Run("click Quit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void DifficultySetsTheAiRangesThatOutliveTheSceneLoadAndOpensTheModeMenu() {
		Commands game = Start();
		Assert.Contains("[Mode]", Do(game, "click Start", "click Easy", "show"));
		// Easy sets the speed range to 10..20. Back and Start then lead to Hard, which replaces
		// both speed values and the turn values.
		Assert.Equal((10f, 20f), (Ai_Settings.minSpeedDiff, Ai_Settings.maxSpeedDiff));
		Do(game, "click Back", "click Start", "click Hard");
		Assert.Equal((30f, 42f, 1.5f, 0.7f), (Ai_Settings.minSpeedDiff, Ai_Settings.maxSpeedDiff, Ai_Settings.minTurnDiff, Ai_Settings.maxTurnDiff));
		game.Run("click Single Player");
		// Level 1 is the race scene, and the "Ai Settings" object is still found in it after the
		// load.
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Ai Settings"));
		// The scene's AI copies its minimum speed from the Hard value, 30.
		Assert.Equal(30, Get<MoveToObject>("Ai 1").minSpeed);
	}

	[Fact]
	public void InvertedToggleFlipsTheShipsPitch() {
		Commands game = Start();
		Do(game, "toggle Inverted");
		Assert.Equal(-1, Ai_Settings.invert);
		Do(game, "click Start", "click Normal", "click Single Player", "axis Pitch 1", "wait 0.5");
		Assert.True(GameObject.Find("Player").transform.forward.y > 0.1f);
		// Race calls Start again, and Start sets invert back to 1. The same pitch input that
		// raised the nose in the inverted race therefore lowers it here.
		game = Race();
		Assert.Equal(1, Ai_Settings.invert);
		Do(game, "axis Pitch 1", "wait 0.5");
		Assert.True(GameObject.Find("Player").transform.forward.y < -0.1f);
	}

	[Fact]
	public void ShipThrottlesBrakesTurnsBoostsAndStaysInItsBoundary() {
		Commands game = Race();
		Transform player = GameObject.Find("Player").transform;
		Do(game, "axis Throttle 1", "wait 0.5");
		// With full throttle for half a second, currentSpeed reaches 50. This matches the maxSpeed
		// checked again after the boost ends.
		Assert.Equal(50, Player_Controller_Acel.currentSpeed);
		Do(game, "axis Throttle 0", "axis Brake 1", "wait 1");
		float braked = Player_Controller_Acel.relVelocity.z;
		Do(game, "axis Brake 0", "wait 1");
		Assert.True(Player_Controller_Acel.relVelocity.z > braked);
		// x = 5000 is far outside the area. After 0.1 s the ship must be back between x 1990 and
		// 2003.
		player.position = new Vector3(5000, 495, 0);
		game.Run("wait 0.1");
		Assert.InRange(player.position.x, 1990, 2003);
		Assert.InRange(player.eulerAngles.x, 1, 90); // turned away from yMax
		Do(game, "axis Yaw 1", "axis Roll 1", "wait 0.5");
		Assert.InRange(player.eulerAngles.y, 5, 90);
		// Holding Space turns off the ship's collider and doubles maxSpeed from 50 to 100.
		// Releasing Space restores both.
		Do(game, "axis Yaw 0", "axis Roll 0", "press Space");
		Assert.False(player.GetComponent<Collider>().enabled);
		Assert.Equal(100, player.GetComponent<Player_Controller_Acel>().maxSpeed);
		game.Run("release Space");
		Assert.True(player.GetComponent<Collider>().enabled);
		Assert.Equal(50, player.GetComponent<Player_Controller_Acel>().maxSpeed);
	}

	[Fact]
	public void AiRollsSpeedAndTurnFromTheDifficultyAndChasesThePlayer() {
		Commands game = Race("Hard");
		MoveToObject ai = Get<MoveToObject>("Ai 1");
		Vector3 start = ai.transform.position;
		// Speed is 0 until the AI picks its values, which has happened by 2.1 s.
		Assert.Equal(0, ai.speed);
		game.Run("wait 2.1");
		Assert.InRange(ai.speed, 30, 42);
		// Hard sets minTurnDiff 1.5 above maxTurnDiff 0.7, so the allowed range is written from
		// low to high.
		Assert.InRange(ai.turnSpeed, 0.7f, 1.5f);
		game.Run("wait 1");
		Vector3 player = GameObject.Find("Player").transform.position;
		// One second later, the AI must be closer to the player than its own start point was.
		Assert.True((player - ai.transform.position).magnitude < (player - start).magnitude);
	}

	[Fact]
	public void CheckpointsStoreEachRacersPositionAndItsOwnRotation() {
		Commands game = Race();
		// Five seconds of full yaw takes the player past Checkpoint 2.
		Do(game, "axis Yaw 1", "wait 5");
		Assert.Equal(GameObject.Find("Checkpoint 2").transform.position.x, Checkpoint_cs.SpawnPoint.x);
		Assert.InRange(Checkpoint_cs.SpawnRot.eulerAngles.y, 150, 200);
		// SpawnPointa3 still holds the Start object's z, so it is stored apart from the player's
		// SpawnPoint.
		Assert.Equal(GameObject.Find("Start").transform.position.z, Checkpoint_cs.SpawnPointa3.z);
	}

	[Fact]
	public void CrashHidesTheShipStopsItsEngineExplodesAndRespawnsAtItsCheckpoint() {
		Commands game = Race();
		// At 14.7 s of yaw the player hits something. Every engine effect is then off and an
		// explosion clone exists.
		Do(game, "axis Yaw 1", "wait 14.7");
		Assert.False(Get<MeshRenderer>("Player/Hull").enabled);
		Assert.False(engine.engineOnPla);
		Assert.False(Get<ParticleSystem>("Player/Engine").enableEmission);
		Assert.Equal(0, Get<Light>("Player/Engine/Glow").intensity);
		Assert.Contains(Object.FindObjectsOfType<DestroyByTime>(), d => d.name == "Player Explosion(Clone)");
		game.Run("wait 1.5");
		Assert.True(Get<MeshRenderer>("Player/Hull").enabled);
		Assert.True(engine.engineOnPla);
		// Precision 0 rounds both x values to whole numbers before comparing them.
		Assert.Equal(GameObject.Find("Checkpoint 2").transform.position.x, GameObject.Find("Player").transform.position.x, 0);
	}

	[Fact]
	public void RespawnBringsTheCameraToTheShipThatCrashed() {
		Commands game = Race("Easy");
		Do(game, "axis Yaw 1", "wait 4.6");
		// The crash is caused directly by sending OnCollisionEnter with the Obstacle as the other
		// object.
		GameObject.Find("Player").SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Obstacle") });
		game.Run("wait 1.6");
		Assert.True((GameObject.Find("Player/Main Camera").transform.position - GameObject.Find("Player").transform.position).magnitude < 1);
	}

	[Fact]
	public void NoCrashWhileImmuneOrAlreadyRestarting() {
		Commands game = Race();
		GameObject player = GameObject.Find("Player"), obstacle = GameObject.Find("Obstacle");
		// One press of P makes the player immune, so the obstacle hit leaves the hull shown. A
		// second press (below) clears the immunity.
		Do(game, "press P", "release P");
		Assert.True(playerCrash.safe);
		player.SendMessage("OnCollisionEnter", new Collision { gameObject = obstacle });
		Assert.True(Get<MeshRenderer>("Player/Hull").enabled);
		Do(game, "press P", "release P");
		// Hitting Ai 1 does not crash the ship, even without immunity.
		player.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Ai 1") });
		Assert.True(Get<MeshRenderer>("Player/Hull").enabled);
		player.SendMessage("OnCollisionEnter", new Collision { gameObject = obstacle });
		// The second hit comes while the ship is already restarting, and the test requires exactly
		// 2 DestroyByTime objects.
		player.SendMessage("OnCollisionEnter", new Collision { gameObject = obstacle });
		Assert.False(Get<MeshRenderer>("Player/Hull").enabled);
		Assert.Equal(2, Object.FindObjectsOfType<DestroyByTime>().Length);
	}

	[Fact]
	public void LapsCountToAWinThatFreezesTimeThenRestartAndMainMenu() {
		Commands game = Race();
		// P keeps the ship immune, so one lap of yaw takes about 9.5 s and plays the finish-line
		// sound.
		Do(game, "press P", "axis Yaw 1", "wait 9.5");
		Assert.Contains("lap: 1", game.Run("show"));
		Assert.True(Get<AudioSource>("Finish Line").isPlaying);
		string end = Do(game, "wait 9", "show");
		Assert.Contains("You Win", end);
		Assert.Contains("(Restart)", end);
		// A win sets the time scale to 0. Restart reloads level 1 and sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("lap: 0", Do(game, "click Restart", "show"));
		Assert.Equal((1, 1f), (Application.loadedLevel, Time.timeScale));
		// The test waits the same 9.5 + 9 s as the first run before clicking the end screen's Main
		// Menu.
		Do(game, "wait 18.5", "click Main Menu");
		Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
	}

	[Fact]
	public void PlayerLosesWhenAnotherRacerReachedTheLapCountFirst() {
		Commands game = Race();
		Do(game, "press P", "axis Yaw 1", "wait 9.5");
		// Raising lapPla1 to 2 in the middle of the race puts the other racer at the lap count
		// first, so the end screen shows You Lose.
		Get<finish_line>("Finish Line").lapPla1 = 2;
		Assert.Contains("You Lose", Do(game, "wait 9", "show"));
		Assert.Equal("Paused", AudioMixerSnapshot.current.name);
		// Escape does not open the pause menu once the race has ended.
		Assert.DoesNotContain("(Pause)", Do(game, "press Escape", "show"));
	}

	[Fact]
	public void PauseFreezesTimeDucksTheVolumeAndShowsItsMenus() {
		Commands game = Race();
		// Pausing sets the time scale to 0, the volume to 0.1 and the mixer snapshot to "Paused".
		string paused = Do(game, "press Escape", "show");
		Assert.Contains("(Resume)", paused);
		Assert.Equal((0f, 0.1f, "Paused"), (Time.timeScale, AudioListener.volume, AudioMixerSnapshot.current.name));
		Assert.Contains("(X)", Do(game, "release Escape", "click Controls", "show"));
		// Escape pressed with the Controls panel open leaves that panel showing. X returns to the
		// pause menu.
		Assert.Contains("(X)", Do(game, "press Escape", "release Escape", "show"));
		Assert.Contains("(Resume)", Do(game, "click X", "show"));
		Do(game, "click Resume");
		Assert.Equal((1f, 1f, "Unpaused"), (Time.timeScale, AudioListener.volume, AudioMixerSnapshot.current.name));
		Do(game, "click Pause", "click Main Menu");
		Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
	}

	[Fact]
	public void ScoreAndGameOverShowAndRRestarts() {
		Commands game = Race();
		gameController controller = Get<gameController>("GameController");
		controller.AddScore(10);
		Assert.Contains("Score: 10", game.Run("show"));
		controller.GameOver();
		string over = Do(game, "wait 0.1", "show");
		Assert.Contains("Game Over!", over);
		Assert.Contains("Press 'R' for Restart", over);
		// Restart here is an input button, not the R key, and it resets the score to 0.
		Assert.Contains("Score: 0", Do(game, "press Restart", "release Restart", "show"));
	}

	[Fact]
	public void SpeedometerAndShipEffectsFollowTheSpeed() {
		Commands game = Race();
		game.Run("wait 3");
		Rigidbody body = Get<Rigidbody>("Player");
		string mph = game.Run("show").Split('\n').Single(l => l.EndsWith(" MPH"));
		// 2.237 converts m/s to MPH, with a tolerance of ±3. At 20 m/s, any value from 41.7 to
		// 47.7 passes.
		Assert.InRange(int.Parse(mph.Split(' ')[0]), body.velocity.magnitude * 2.237f - 3, body.velocity.magnitude * 2.237f + 3);
		Assert.Equal(engine.engineSpeedPla, Get<Animator>("Player/Model").parameters["speed"]);
		Assert.True(Get<ParticleSystem>("Player/Engine").startSpeed > 5);
		Assert.InRange(Get<Light>("Player/Engine/Glow").intensity, 0.01f, 2);
		Assert.True(Get<ParticleSystem>("Ai 1/Engine").startSpeed > 0);
		float velocity = Player_Controller_Acel.velocity;
		// At velocity 80 the vignette is 80·0.1−6 = 2. At 60 or below it is 0, and at 120 or above
		// it is capped at 6.
		Assert.Equal(Mathf.Clamp(velocity * 0.1f - 6, 0, 6), Get<VignetteAndChromaticAberration>("Player/Main Camera").intensity, 3);
		Assert.Equal(velocity, Get<ParticleSystem>("Player/Main Camera/Speed Particles").emissionRate, 3);
	}

	[Fact]
	public void MinimapFollowsThePlayerFromAbove() {
		Commands game = Race();
		Do(game, "axis Yaw 1", "wait 2");
		Transform map = GameObject.Find("Minimap Camera").transform, player = GameObject.Find("Player").transform;
		// The minimap camera sits 800 units up at the player's x and z, points straight down, and
		// turns with the player's yaw.
		Assert.Equal((player.position.x, 800f, player.position.z), (map.position.x, map.position.y, map.position.z));
		Assert.Equal(90, map.eulerAngles.x, 2);
		Assert.Equal(player.eulerAngles.y, map.eulerAngles.y, 2);
	}

	[Fact]
	public void AsteroidsScaleTumbleAndDrift() {
		Commands game = Race();
		Transform rock = GameObject.Find("Asteroid 1").transform, other = GameObject.Find("Asteroid 2").transform;
		Vector3 at = rock.position;
		Quaternion turn = rock.rotation;
		game.Run("wait 1");
		Assert.InRange(rock.localScale.x, 20, 60);
		// Equal x and y scales show that the second asteroid scales evenly.
		Assert.InRange(other.localScale.x, 50, 500);
		Assert.Equal(other.localScale.x, other.localScale.y);
		Assert.NotEqual(turn, rock.rotation);
		Assert.True((rock.position - at).magnitude > 0.1f);
	}

	[Fact]
	public void RacingLineIsAClosedLineThroughTheNodes() {
		Race();
		Transform[] nodes = Get<Spline>("Racing Line").nodes;
		for (int i = 0; i < nodes.Length; i++) {
			// Both ends are raised by one unit. The modulo joins the last node back to the first,
			// so with 4 nodes, i = 3 pairs with node 0.
			Vector3 a = nodes[i].position + Vector3.up, b = nodes[(i + 1) % nodes.Length].position + Vector3.up;
			Assert.Contains(Debug.lines, l => (l.start - a).magnitude < 1e-3f && (l.end - b).magnitude < 1e-3f);
		}
	}
}
