/*
 * Builds every scene the host can load from plain GameObjects and the game's own components. Start
 * resets the host, sets the platform, registers seven builders in build order (MainMenu,
 * LevelSelection, then Level1 to Level5) and loads one scene, which runs its builder. Each builder
 * creates objects through Make, Button, Walker and Dialog and fills in the components' public
 * fields. Airport builds both the menu and the levels: the menu stops after the cameras, plane and
 * control buttons, while a level adds dialogs, people, signals, a level sign and a row of zones.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds each scene from the project's own components, wired as their fields, names and tags need.
/// Art is a blank placeholder: a Sprite or AudioClip is only a name. The UI camera looks along +z
/// from 1000 units up, and its buttons stand at their screen point, 10 units in front of it.
/// </summary>
public static class Scenes {
	// Triggers first, then the solid ones; they stand in a row below the plane's path.
	static readonly string[] zones = { "showtext", "start", "end", "polySurface141", "polySurface70", "signal1", "signal2", "signal3",
		"CameraChange", "corner", "out", "outofcorner", "stop", "Rain", "Snow", "stopBarrier", "stop2" };
	/// <summary>
	/// The order sets a button's x in any dialog, 250 + 100 * index, so each name keeps its place:
	/// main is always at 350, resume at 550.
	/// </summary>
	static readonly string[] dialogButtons = { "restart", "main", "next", "resume" };
	/// <summary>
	/// Six (x, y, z) triples, one for each view point in the plane's space: view i+1 takes entries
	/// 3i to 3i+2, so view2 is (10, 5, 0).
	/// </summary>
	static readonly float[] views = { 0, 5, -10, 10, 5, 0, 0, 20, 0, 0, 8, 15, -10, 5, 0, 0, 3, -6 };

	/// <summary>A fresh run on Android with the scenes in build order, starting at index.</summary>
	public static void Start(int index) {
		// Clears the objects and scenes first, so a second Start does not append builders and the
		// build indices begin at 0 again.
		Host.NewRun();
		Application.platform = RuntimePlatform.Android;
		Host.AddScene("MainMenu", () => Airport(0));
		Host.AddScene("LevelSelection", Selection);
		for (int i = 2; i <= 6; i++) {
			// A copy for each pass, because the lambdas would otherwise share i, which is 7 once
			// the loop ends. Index 2 builds Level1 with level 2, and index 6 builds Level5.
			int level = i;
			Host.AddScene("Level" + (i - 1), () => Airport(level));
		}
		Host.Load(index);
	}

	/// <summary>
	/// The parent is set before localPosition, so the coordinates are relative to it. An inactive
	/// object also hides its children, since activeInHierarchy checks the whole parent chain.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z, bool active = true) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent ? parent.transform : null;
		o.transform.localPosition = new Vector3(x, y, z);
		o.SetActive(active);
		return o;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, bool active = true) {
		GameObject o = Make(name, parent, x, y, 10, active);
		o.AddComponent<BoxCollider>();
		return o;
	}

	/// <summary>
	/// Each walker owns a target 3 units further along x. Its Movement1 and Animator start
	/// disabled.
	/// </summary>
	static GameObject Walker(string name, float x, bool active) {
		GameObject o = Make(name, null, x, 0, 20, active);
		Movement1 walk = o.AddComponent<Movement1>();
		walk.enabled = false;
		walk.Target = Make(name + "Target", null, x + 3, 0, 20).transform;
		o.AddComponent<Animator>().enabled = false;
		return o;
	}

	/// <summary>
	/// This scene has no UICamera, so Program.ScreenPoint falls back to Camera.main, which is this
	/// camera at the origin.
	/// </summary>
	static void Selection() {
		GameObject cam = Make("Main Camera", null, 0, 0, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		LevelSelection selection = cam.AddComponent<LevelSelection>();
		selection.bsound = new AudioClip("button");
		selection.levels = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// The level buttons stand in a row at x 100, 250 and on to 700, at y 240. Each starts
			// locked, with its collider off and the lock sprite.
			selection.levels[i] = Button("Level" + (i + 1), cam, 100 + 150 * i, 240);
			selection.levels[i].GetComponent<BoxCollider>().enabled = false;
			selection.levels[i].AddComponent<SpriteRenderer>().sprite = new Sprite("lock");
		}
		selection.backBtn = Button("back", cam, 60, 420);
		selection.loading = Make("loading", cam, 400, 100, 10, false);
	}

	/// <summary>The main menu (index 0) or a level (2 to 6).</summary>
	static void Airport(int level) {
		GameObject cam = Make("Main Camera", null, 0, 5, -10);
		cam.tag = "MainCamera";
		Camera mainCamera = cam.AddComponent<Camera>();
		MissionStatement statement = cam.AddComponent<MissionStatement>();
		cam.AddComponent<TimeController>().seconds = 120;
		CameraFollow follow = cam.AddComponent<CameraFollow>();

		GameObject ui = Make("UICamera", null, 0, 1000, 0);
		ui.tag = "uicamera";
		Camera uiCamera = ui.AddComponent<Camera>();
		Missions missions = ui.AddComponent<Missions>();
		missions.enabled = false;

		GameObject plane = Make("plane", null, 0, 0, 0);
		// The Plane tag is how TimeController and Program's enter command find this object.
		plane.tag = "Plane";
		PlaneControl control = plane.AddComponent<PlaneControl>();
		// Host only tests contacts from colliders on an object with a Rigidbody, and this collider
		// starts off, so the plane has no contacts until it is enabled.
		plane.AddComponent<BoxCollider>().enabled = false;
		plane.AddComponent<Rigidbody>();
		plane.AddComponent<AudioSource>();
		GamePlay gamePlay = plane.AddComponent<GamePlay>();
		gamePlay.plane1 = Make("plane1", plane, 0, 0, 0);
		gamePlay.plane2 = Make("plane2", plane, 0, 0, 0);
		gamePlay.directionalLight = Make("Directional light", null, 0, 50, 0).AddComponent<Light>();
		// The view points are children of the plane, so they move with it. CameraFollow's SetTar
		// messages choose among them.
		follow.targets = new Transform[6];
		for (int i = 0; i < 6; i++)
			follow.targets[i] = Make("view" + (i + 1), plane, views[3 * i], views[3 * i + 1], views[3 * i + 2]).transform;
		control.r1 = Make("r1", plane, 1, 0, -1);
		control.l1 = Make("l1", plane, -1, 0, -1);
		control.innerCamera = Make("InnerCamera", plane, 0, 1, 1, false).AddComponent<Camera>();
		control.mainCamera = mainCamera;
		control.hCamera = uiCamera;
		control.MaxSpeed = 60;
		control.forward = new Sprite("forward");
		control.reverse = new Sprite("reverse");
		control.HornSound = new AudioClip("horn");
		// Empty arrays keep these fields non-null in the main menu; a level replaces both further
		// down.
		control.persons = control.destination = new GameObject[0];

		GameObject controls = Make("controls", ui, 0, 0, 0);
		GameObject[] buttons = new GameObject[6];
		string[] names = { "fly", "left", "right", "pause", "horn", "camera" };
		for (int i = 0; i < 6; i++) {
			buttons[i] = Button(names[i], controls, 100 + 120 * i, 60);
			buttons[i].AddComponent<MultiResGameObject>();
		}
		buttons[0].AddComponent<SpriteRenderer>().sprite = control.forward;
		control.btnFly = buttons[0];
		control.btnLeft = buttons[1];
		control.btnRight = buttons[2];
		control.btnPause = buttons[3];
		control.horn = buttons[4];
		control.camera = buttons[5];
		control.controls = statement.controls = controls;
		statement.train = plane;
		// Level 0 is the main menu: it gets a hidden play button and nothing more, so no
		// CameraTricks, GameDialogs, people or zones.
		if (level == 0) {
			statement.play = Button("play", ui, 400, 240, false);
			return;
		}

		cam.AddComponent<CameraTricks>();
		GameDialogs dialogs = plane.AddComponent<GameDialogs>();
		dialogs.success = Dialog("success", ui, "next", "main", "restart");
		dialogs.failed = Dialog("failed", ui, "main", "restart");
		dialogs.timesup = Dialog("timesup", ui, "main", "restart");
		dialogs.gameover = Dialog("gameover", ui, "main", "restart");
		dialogs.paused = Dialog("paused", ui, "resume", "main");
		dialogs.mission = statement.mission = Make("mission", ui, 0, 0, 0, false);
		Button("play", dialogs.mission, 400, 240);
		missions.missionText = Make("missionText", dialogs.mission, 400, 360, 10).AddComponent<TextMesh>();
		// The displayed number is the build index minus one, so index 2 reads Level 1.
		missions.statement = "Level " + (level - 1) + ": taxi to the start line, stop there, and stop at every red signal.";
		dialogs.controls = controls;
		dialogs.train = plane;
		dialogs.hdCamera = uiCamera;

		control.persons = new GameObject[3];
		for (int i = 0; i < 3; i++)
			control.persons[i] = Walker("crew" + (i + 1), 4 * i, false);
		control.destination = new[] { Make("destination1", null, -5, 0, 30, false), Make("destination2", null, 5, 0, 30, false) };
		control.human1 = Walker("human1", -20, true);
		control.human2 = Walker("human2", -25, true);
		control.human3 = Walker("human3", -30, true);
		control.person1 = Make("person1", null, 3, 0, 5, false);
		control.person2 = Make("person2", null, 4, 0, 5, false);
		control.person3 = Make("person3", null, 5, 0, 5, false);
		control.person4 = Make("person4", null, 6, 0, 5, false);
		control.person5 = Make("person5", null, 7, 0, 5, false);
		control.breakText = Make("breakText", ui, 400, 300, 10, false);
		control.stopSignal = Make("stopSignal", null, 0, 5, 40, false);
		control.goSignal = Make("goSignal", null, 0, 5, 40, false);
		control.rainStopText = Make("rainStopText", ui, 400, 330, 10, false);
		control.rainStopText.AddComponent<TextMesh>();
		control.rainGoText = Make("rainGoText", ui, 400, 330, 10, false);
		control.rain = Make("rain", null, 0, 30, 0, false);
		Movement2 walker = Make("walker", null, 10, 0, 20).AddComponent<Movement2>();
		walker.Target = Make("walkerTarget", null, 13, 0, 20).transform;

		GameObject sign = Make("levelNumber", null, 0, 10, 20);
		LevelNumber number = sign.AddComponent<LevelNumber>();
		number.levelNumber = sign;
		number.levelText = sign.AddComponent<TextMesh>();
		GameObject display = Make("LevelDisplay", ui, 400, 420, 10);
		display.AddComponent<SpriteRenderer>();
		display.AddComponent<LevelDisplay>().spr = new Sprite("Level" + (level - 1));

		// The zones stand in a row at x 10, 20 and on to 170, at y -10, each tagged with its own
		// name. The first 13, up to stop, are triggers; Rain, Snow, stopBarrier and stop2 are
		// solid.
		for (int i = 0; i < zones.Length; i++) {
			GameObject zone = Make(zones[i], null, 10 * (i + 1), -10, 0);
			zone.tag = zones[i];
			zone.AddComponent<BoxCollider>().isTrigger = i < 13;
		}
		// Level4 and Level5 cross the start line twice.
		if (level >= 5)
			Make("start", null, 10 * (zones.Length + 1), -10, 0).AddComponent<BoxCollider>().isTrigger = true;
		// These lookups must come after the loop has made the zones. They find them only because
		// the zones are active, since GameObject.Find skips hidden objects.
		control.stopBarrier = GameObject.Find("stopBarrier");
		control.stop2 = GameObject.Find("stop2");
	}

	static GameObject Dialog(string name, GameObject ui, params string[] buttons) {
		// The dialog stays hidden until shown. Its buttons take their x from dialogButtons, at y
		// 300, so success gets restart at 250, main at 350 and next at 450.
		GameObject dialog = Make(name, ui, 0, 0, 0, false);
		foreach (string button in buttons)
			Button(button, dialog, 250 + 100 * Array.IndexOf(dialogButtons, button), 300);
		return dialog;
	}
}
