// The start's scenes and prefabs, built in code as the scene files would hold them: scene 0 the
// main menu, 1 the single-player race, 2 the multiplayer race, and the prefabs their fields and
// Resources need. There is no art: ships and explosions are bare objects with their components.
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes {
	static GameObject explosion, playerExplosion;

	/// <summary>
	/// The two explosion prefabs must exist before NetworkPlayer runs on the next lines, because it
	/// calls Pilot, which hands the explosion and playerExplosion fields to playerCrash; the scene
	/// builders registered here read the same fields.
	/// </summary>
	public static void Register() {
		explosion = Host.Prefab(Explosion("Explosion"));
		playerExplosion = Host.Prefab(Explosion("Player Explosion"));
		Host.RegisterScene(0, MainMenu);
		// PhotonNetwork's Spawn loads prefabs by name with Resources.Load, so the network ship is
		// found under its root's name, PLAYER_pre.
		Host.Prefab(NetworkPlayer(), true);
		Host.RegisterScene(1, SinglePlayer);
		Host.RegisterScene(2, Multiplayer);
	}

	/// <summary>
	/// Parent is set before localPosition, so x, y and z are relative to the parent; with no parent
	/// they are world coordinates. The tag defaults to Untagged, the value Inspect leaves out.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Passing an existing object puts the canvas on that object, as Race does for the pause and
	/// finish menus, so buttons later parented through that component become children of the
	/// canvas.
	/// </summary>
	static Canvas Canvas(string name, GameObject go = null) => (go ?? Obj(name)).AddComponent<Canvas>();

	/// <summary>
	/// The button becomes a child of the given component's object; the click command matches it by
	/// this name, and only while its nearest canvas up the hierarchy is enabled.
	/// </summary>
	static Button Button(Component canvas, string name, UnityAction onClick) {
		Button button = Obj(name, canvas.transform).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// A text left empty is skipped by the show command until something fills it.
	/// </summary>
	static Text Text(Component canvas, string name, string text = "") {
		Text t = Obj(name, canvas.transform).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static GUIText GuiText(string name, Transform parent) => Obj(name, parent).AddComponent<GUIText>();

	/// <summary>A private [SerializeField] as the scene file sets it.</summary>
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	static GameObject Explosion(string name) {
		GameObject go = Obj(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<DestroyByTime>().lifetime = 2;
		return go;
	}

	/// <summary>
	/// The main menu and the pause menu each build their own copy; show prints both lines while
	/// that canvas is enabled.
	/// </summary>
	static Canvas ControlsList(string name) {
		Canvas list = Canvas(name);
		Text(list, "Flight", "Throttle and Brake axes: speed; Pitch, Yaw and Roll axes: steer");
		Text(list, "Keys", "Space: boost; P: crash immunity; Escape: pause");
		return list;
	}

	/// <summary>
	/// Button and toggle names here are the words the click and toggle commands take, e.g. "click
	/// Start" or "click Single Player".
	/// </summary>
	static void MainMenu() {
		Obj("Ai Settings").AddComponent<Ai_Settings>();
		MenuCode menu = Obj("Menu").AddComponent<MenuCode>();
		Canvas main = Canvas("Main Menu");
		menu.startText = Button(main, "Start", menu.StartPress);
		menu.controlsText = Button(main, "Controls", menu.ControlsPress);
		menu.quitText = Button(main, "Quit", menu.ExitGame);
		// The toggle starts on, and its listener is added after it is made; the toggle command
		// flips isOn, which calls InvertPress through onValueChanged.
		menu.inverted = Obj("Inverted", main.transform).AddComponent<Toggle>();
		menu.inverted.onValueChanged.AddListener(menu.InvertPress);
		menu.DifficultyMenu = Canvas("Difficulty");
		Button(menu.DifficultyMenu, "Easy", menu.StartLevelEasy);
		Button(menu.DifficultyMenu, "Normal", menu.StartLevelNormal);
		Button(menu.DifficultyMenu, "Hard", menu.StartLevelHard);
		// Three buttons are named Back and all of them call NoPress, so whichever one the click
		// command finds first on an enabled canvas gives the same result.
		Button(menu.DifficultyMenu, "Back", menu.NoPress);
		menu.ModeMenu = Canvas("Mode");
		Button(menu.ModeMenu, "Single Player", menu.SinglePlayer);
		Button(menu.ModeMenu, "Multiplayer", menu.Multiplayer);
		Button(menu.ModeMenu, "Back", menu.NoPress);
		menu.ControlsList = ControlsList("Controls List");
		Button(menu.ControlsList, "Back", menu.NoPress);
	}

	/// <summary>What both races hold: GameController, HUD, pause and finish menus, and the course
	/// that a ship at full yaw flies round: checkpoints, finish line, an obstacle, the racing line.</summary>
	static Canvas Race() {
		GameObject controllerObject = Obj("GameController", tag: "GameController");
		gameController controller = controllerObject.AddComponent<gameController>();
		controller.scoreText = GuiText("Score", controllerObject.transform);
		controller.restartText = GuiText("Restart Text", controllerObject.transform);
		controller.gameOverText = GuiText("Game Over", controllerObject.transform);

		Canvas hud = Canvas("HUD");
		PauseCode pause = Obj("Pause", Obj("PAUSE").transform).AddComponent<PauseCode>();
		pause.PauseButton = Button(hud, "Pause", pause.PausePress);
		// The pause canvas sits on the PauseCode object itself, so Resume, Controls and Main Menu,
		// parented through pause, belong to it and are clickable only while it is enabled; the
		// Pause button itself is on the HUD.
		pause.PauseMenu = Canvas("Pause", pause.gameObject);
		Button(pause, "Resume", pause.NoPress);
		pause.Controls = Button(pause, "Controls", pause.ControlsPress);
		pause.MainMenu = Button(pause, "Main Menu", pause.MenuPress);
		pause.ControlList = ControlsList("Pause Controls");
		Button(pause.ControlList, "X", pause.XPress);
		// Named so that show can print which snapshot is current.
		pause.unpausedMix = new AudioMixerSnapshot { name = "Unpaused" };
		pause.pausedMix = new AudioMixerSnapshot { name = "Paused" };

		FinishCode finish = Obj("Finish Canvas").AddComponent<FinishCode>();
		// As with pause, the finish canvas shares the FinishCode object, so Result, Restart and
		// Main Menu become its children.
		finish.FinishCanvas = Canvas("Finish Canvas", finish.gameObject);
		finish.winLose = Text(finish, "Result");
		finish.Restart = Button(finish, "Restart", finish.RestartPress);
		finish.MainMenu = Button(finish, "Main Menu", finish.MenuPress);

		// Taking size as the full width, the box spans x -160 to 40 and z -52 to -44, which covers
		// Loop's west point at (-112, -48).
		finish_line line = Box("Finish Line", new Vector3(-60, 0, -48), new Vector3(200, 40, 8), true).AddComponent<finish_line>();
		// lapText and winText are private fields, so they go through Set; both are HUD texts, so
		// show lists them once they hold text.
		Set(line, "lapText", Text(hud, "Lap"));
		Set(line, "winText", Text(hud, "Win"));
		line.lapNum = 2;
		line.lapSound = new AudioClip { name = "Lap" };
		// The AudioSource holds the same clip object as lapSound.
		line.gameObject.AddComponent<AudioSource>().clip = line.lapSound;
		// The box spans x -80 to 20 and z -40 to 10, covering the single-player ship at (0, 0) and
		// the three AIs at x -20, -40 and -60, z -30.
		Box("Start", new Vector3(-30, 0, -15), new Vector3(100, 40, 50), true).AddComponent<Checkpoint_cs>();
		// The checkpoints sit on Loop's north, east and south points, in that order; the west
		// point holds the finish line instead.
		for (int i = 0; i < 3; i++) Box("Checkpoint " + (i + 1), Loop[i], new Vector3(60, 40, 40), true).AddComponent<Checkpoint_cs>();
		// The only box that is not a trigger, and the only object tagged colider.
		Box("Obstacle", new Vector3(131, 0, -142), new Vector3(10, 10, 10), false).tag = "colider";

		Spline spline = Obj("Racing Line").AddComponent<Spline>();
		spline.nodes = new Transform[Loop.Length];
		// The nodes follow Loop's order; Racing Line sits at the origin, so each node's local
		// position is also its world position.
		for (int i = 0; i < Loop.Length; i++) spline.nodes[i] = Obj("Node " + (i + 1), spline.transform, Loop[i].x, Loop[i].y, Loop[i].z).transform;
		return hud;
	}

	// The loop that a ship flies, clockwise, from rest at the start with the Yaw axis held at 1: its
	// north, east, south and west points. The finish line lies across the west one; the obstacle
	// sits where the second lap passes between east and south.
	static readonly Vector3[] Loop = { new Vector3(2, 0, 86), new Vector3(150, 0, -58), new Vector3(-3, 0, -182), new Vector3(-112, 0, -48) };

	/// <summary>
	/// The collider is centred on the object's position; trigger is true for the course markers and
	/// false for the obstacle.
	/// </summary>
	public static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger) {
		GameObject go = Obj(name, null, at.x, at.y, at.z);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>The parts every ship shares: body, collider, hull, engine with its glow, headlight.</summary>
	static GameObject Ship(string name, string tag, Transform parent, float x, float z, out GameObject headlight) {
		GameObject ship = Obj(name, parent, x, 0, z, tag);
		ship.AddComponent<Rigidbody>();
		// The body is 6 long on z, so the engine at z -3 and the headlight at z 3 sit at its rear
		// and front faces.
		ship.AddComponent<BoxCollider>().size = new Vector3(4, 2, 6);
		Obj("Hull", ship.transform).AddComponent<MeshRenderer>();
		GameObject engineObject = Obj("Engine", ship.transform, 0, 0, -3);
		engineObject.AddComponent<ParticleSystem>();
		engineObject.AddComponent<engine>();
		GameObject glow = Obj("Glow", engineObject.transform);
		glow.AddComponent<Light>();
		glow.AddComponent<engine_glow>();
		headlight = Obj("Headlight", ship.transform, 0, 0, 3);
		headlight.AddComponent<Light>();
		return ship;
	}

	static void Model(Transform parent) {
		GameObject model = Obj("Model", parent);
		// The Animator is added first, and that same component is handed to anim_controller_cs.
		model.AddComponent<anim_controller_cs>().animator = model.AddComponent<Animator>();
	}

	/// <summary>The player's own parts: controls, crash, speedometer, camera with its speed effects.</summary>
	static void Pilot(GameObject ship, GameObject headlight, GUIText mph) {
		Player_Controller_Acel controls = ship.AddComponent<Player_Controller_Acel>();
		// The ship is bounded to ±2000 on x and z and ±500 on y.
		controls.boundary = new Boundary { xMin = -2000, xMax = 2000, yMin = -500, yMax = 500, zMin = -2000, zMax = 2000 };
		controls.headlight = headlight;
		// As a child of the ship, 3 above and 12 behind, the camera moves with it.
		GameObject cam = Obj("Main Camera", ship.transform, 0, 3, -12);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<VignetteAndChromaticAberration>();
		cam.AddComponent<speedEffects>().mainCam = cam;
		GameObject particles = Obj("Speed Particles", cam.transform);
		particles.AddComponent<ParticleSystem>();
		speedParticles speed = particles.AddComponent<speedParticles>();
		(speed.speed, speed.rate) = (0.1f, 1);
		playerCrash crash = ship.AddComponent<playerCrash>();
		(crash.explosion, crash.playerExplosion, crash.mainCam) = (explosion, playerExplosion, cam);
		// mph is a HUD child in single player but a child of the prefab root for network ships, so
		// each network copy has its own.
		ship.AddComponent<speedomiter>().mphDisplay = mph;
	}

	static void SinglePlayer() {
		Canvas hud = Race();
		// The player is tagged Player and starts at the origin, inside the Start box.
		GameObject player = Ship("Player", "Player", null, 0, 0, out GameObject headlight);
		Model(player.transform);
		Pilot(player, headlight, GuiText("MPH", hud.transform));
		for (int i = 1; i <= 3; i++) {
			// For i from 1 to 3 the AIs start at x -20, -40 and -60, z -30, tagged Ai_1 to Ai_3,
			// and each one's MoveToObject targets the player's transform.
			GameObject ai = Ship("Ai " + i, "Ai_" + i, null, -20 * i, -30, out headlight);
			Model(ai.transform);
			ai.AddComponent<MoveToObject>().objectToMoveTowards = player.transform;
			GameObject cam = Obj("Camera", ai.transform, 0, 3, -12);
			// Each AI has its own camera, disabled, which aiCrash receives as mainCam.
			cam.AddComponent<Camera>().enabled = false;
			aiCrash crash = ai.AddComponent<aiCrash>();
			(crash.explosion, crash.playerExplosion, crash.mainCam, crash.headlight) = (explosion, playerExplosion, cam, headlight);
		}
		for (int i = 1; i <= 3; i++) {
			// The three asteroids start at x 0, 300 and 600, all at y 300 and z 600.
			GameObject rock = Obj("Asteroid " + i, null, -300 + 300 * i, 300, 600);
			orbitRotate spin = rock.AddComponent<orbitRotate>();
			(spin.minTumble, spin.maxTumble, spin.minVect, spin.maxVect) = (10, 60, 1, 2);
			// Asteroid 2 gets rand_Scale with its defaults; asteroids 1 and 3 get randScale
			// between 20 and 60.
			if (i % 2 == 0) rock.AddComponent<rand_Scale>();
			else {
				randScale scale = rock.AddComponent<randScale>();
				(scale.minScale, scale.maxScale) = (20, 60);
			}
			rock.AddComponent<Rigidbody>();
			rand_Mover mover = rock.AddComponent<rand_Mover>();
			(mover.minSpeed, mover.maxSpeed) = (0.5f, 2);
		}
		GameObject minimap = Obj("Minimap Camera");
		minimap.AddComponent<Camera>();
		// The minimap camera's mini_map targets the player.
		minimap.AddComponent<mini_map>().Target = player.transform;
	}

	/// <summary>PLAYER_pre, served by Resources: PhotonView and PlayerActivation on the root, the ship
	/// and the model as direct children. The ship's own view observes PlayerNetworkMover; its controls,
	/// crash, speedometer, camera and listener are off and its body kinematic, until PlayerActivation
	/// finds the copy is this client's own.</summary>
	static GameObject NetworkPlayer() {
		GameObject root = Obj("PLAYER_pre");
		// With this root view and the ship's own view, each copy takes two view IDs from Spawn;
		// the root's view has no observed component, so SendViews skips it.
		root.AddComponent<PhotonView>();
		root.AddComponent<PlayerActivation>();
		GameObject ship = Ship("Ship", "Untagged", root.transform, 0, 0, out GameObject headlight);
		// Because the view observes the mover, SendViews sends the owner's state, and VIEW
		// messages feed it into the other clients' copies.
		ship.AddComponent<PhotonView>().observed = ship.AddComponent<PlayerNetworkMover>();
		// Unlike in single player, the model hangs off the root, not off the ship.
		Model(root.transform);
		Pilot(ship, headlight, GuiText("MPH", root.transform));
		// Every copy starts kinematic with these parts off, including the camera and listener
		// found under the ship.
		ship.GetComponent<Rigidbody>().isKinematic = true;
		foreach (Behaviour part in new Behaviour[] { ship.GetComponent<Player_Controller_Acel>(), ship.GetComponent<playerCrash>(),
			ship.GetComponent<speedomiter>(), ship.GetComponentInChildren<Camera>(), ship.GetComponentInChildren<AudioListener>() })
			part.enabled = false;
		return root;
	}

	static void Multiplayer() {
		Canvas hud = Race();
		GameObject managerObject = Obj("Network Manager");
		// A fixed ID of 1 gives this scene view the same ID on every client, so an RPC sent to it
		// finds the matching manager. Spawned views get owner*1000 plus a counter, 1001 and up for
		// owners from 1, so they do not take 1.
		managerObject.AddComponent<PhotonView>().viewID = 1;
		NetworkManager manager = managerObject.AddComponent<NetworkManager>();
		// These are private fields of NetworkManager, so they go through Set; the two texts are on
		// the HUD.
		Set(manager, "connectionText", Text(hud, "Connection"));
		Set(manager, "playerCountText", Text(hud, "Players"));
		// Spawn 1 sits at the origin and Spawn 2 at (-20, 0, -30), both inside the Start box.
		Set(manager, "spawnPoints", new[] { Obj("Spawn 1").transform, Obj("Spawn 2", null, -20, 0, -30).transform });
		// The scene camera sits 300 above and 300 behind the origin.
		Set(manager, "sceneCamera", Obj("Scene Camera", null, 0, 300, -300).AddComponent<Camera>());
	}
}
