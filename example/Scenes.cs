// The three scenes of the game, built in code where Unity would load them from scene files. The
// objects are the ones the scripts look up; textures and clips are placeholders with only a name.
using System;
using UnityEngine;

public static class Scenes {
	// Hands the scenes to the engine in build order.
	public static void Install() {
		// This order sets the indexes that LoadLevel uses: 0 is MainMenu, 1 is LevelSelection and
		// 2 is TheCity.
		Application.levels = new[] { "MainMenu", "LevelSelection", "TheCity" };
		Application.build = level => {
			// Any index other than 0 or 1 builds TheCity.
			if (level == 0) MainMenuScene();
			else if (level == 1) LevelSelectionScene();
			else TheCityScene();
		};
	}

	public static void MainMenuScene() {
		// 3D objects take world coordinates. A GUITexture's position is a screen fraction instead,
		// because its screenRect multiplies x by 800 and y by 480.
		GameObject root = Make("MainMenu", 0, 0, 0);
		root.AddComponent<AudioSource>();
		MainMenu menu = root.AddComponent<MainMenu>();
		menu.playSelectors = Textures("play", "play_pressed");
		menu.musicSelectors = Textures("music_on", "music_off");
		menu.soundSelectors = Textures("sound_on", "sound_off");
		// Play sits at the centre. Its rect is (400 − 80, 240 − 30, 160, 60) = (320, 210, 160,
		// 60), so tap 400 240 hits it.
		menu.play = Button("Play", 0.5f, 0.5f, 160, 60, menu.playSelectors[0]);
		menu.music = Button("Music", 0.1f, 0.1f, 60, 60, menu.musicSelectors[0]);
		menu.sound = Button("Sound", 0.2f, 0.1f, 60, 60, menu.soundSelectors[0]);
		menu.button_click = new AudioClip { name = "button_click" };
		menu.exitPanel = Make("ExitPanel", 0.5f, 0.5f, 0);
		// Hidden from the start, so GameObject.Find skips it. Program.Find still reaches it
		// through the full object list.
		menu.exitPanel.active = false;
	}

	public static void LevelSelectionScene() {
		GameObject root = Make("LevelSelection", 0, 0, 0);
		root.AddComponent<AudioSource>();
		SelectLevel select = root.AddComponent<SelectLevel>();
		select.backSecelctor = Textures("back", "back_pressed");
		select.back = Button("Back", 0.1f, 0.9f, 80, 60, select.backSecelctor[0]);
		// An 800 by 480 inset at the centre covers the whole screen.
		select.laoding = Button("Loading", 0.5f, 0.5f, 800, 480, Textures("loading")[0]);
		select.normalTexutre = Textures("level1", "level2", "level3", "level4", "level5");
		select.levelSecelctor = Textures("level1_pressed", "level2_pressed", "level3_pressed", "level4_pressed", "level5_pressed");
		select.levels = new GUITexture[5];
		select.lockedImg = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// The buttons step by 0.2 of the width, so Level1 centres at pixel x 80 and Level5 at
			// 720, all at y 240.
			select.levels[i] = Button("Level" + (i + 1), 0.1f + 0.2f * i, 0.5f, 100, 100, select.normalTexutre[i]);
			// Built hidden, so GameObject.Find and the frame loop skip them until they are set
			// active.
			select.levels[i].active = false;
			// Each Locked object carries only a Transform and sits at its button's position.
			select.lockedImg[i] = Make("Locked" + (i + 1), 0.1f + 0.2f * i, 0.5f, 0);
		}
		select.button_click = new AudioClip { name = "button_click" };
	}

	public static void TheCityScene() {
		// One clip object, shared by the win, fail and pause panels.
		AudioClip click = new AudioClip { name = "button_click" };
		GameManager game = Make("GameManager", 0, 0, 0).AddComponent<GameManager>();
		// Mission m gets checkpoints[m] checkpoints, so mission 0 has 2 and mission 4 has 7.
		int[] checkpoints = { 2, 3, 5, 6, 7 };
		game.missions = new GameObject[5];
		game.Inst = new GUIText[5];
		for (int m = 0; m < 5; m++) {
			game.missions[m] = Make("Mission" + m, 0, 0, 0);
			// All missions start hidden, and their checkpoints with them, because
			// activeInHierarchy checks every parent.
			game.missions[m].active = false;
			for (int c = 1; c <= checkpoints[m]; c++) {
				// Checkpoint c of mission m is a 10×4×10 trigger at (50 + 30c, 2, 100m), so
				// mission 1 checkpoint 2 is at (110, 2, 100). Names repeat across missions, so
				// Program.Find returns the first active match, or else the one from mission 0.
				GameObject point = Box(Make("Checkpoint" + c, 50 + 30 * c, 2, 100 * m, game.missions[m]), 10, 4, 10, true);
				GameObject arrow = Make("Arrow", 0, 4, 0, point);
				// The arrow sits 4 units above its checkpoint and has its clip set playing at
				// build time. The Trigger on the checkpoint is handed this arrow.
				arrow.AddComponent<Animation>().Play("arrow_bounce");
				point.AddComponent<Trigger>().child = arrow;
			}
			// The instructions are not children of the missions, so all five start active.
			game.Inst[m] = Make("Instruction" + m, 0.5f, 0.7f, 0).AddComponent<GUIText>();
			game.Inst[m].text = "Mission " + (m + 1) + ": drive the bus through " + checkpoints[m] + " checkpoints in time";
		}
		game.timer = Make("Timer", 0.5f, 0.95f, 0).AddComponent<GUIText>();
		game.tapTexture = Button("TapToStart", 0.5f, 0.5f, 300, 80, Textures("tap_to_start")[0]);
		game.tapTexture.active = false;

		game.taskComp = Make("TaskComplete", 0, 0, 0);
		game.taskComp.AddComponent<AudioSource>();
		Win1 win = game.taskComp.AddComponent<Win1>();
		win.rePlaySelectors = Textures("replay", "replay_pressed");
		win.nextSelectors = Textures("next", "next_pressed");
		// The win buttons are children of a panel at the origin, so their fractions stay screen
		// fractions. The single active flag set below hides them all.
		win.rePlay = Button("WinReplay", 0.4f, 0.3f, 80, 50, win.rePlaySelectors[0], game.taskComp);
		win.next = Button("WinNext", 0.6f, 0.3f, 80, 50, win.nextSelectors[0], game.taskComp);
		win.button_click = click;
		game.taskComp.active = false;

		game.taskFail = Make("TaskFailed", 0, 0, 0);
		game.taskFail.AddComponent<AudioSource>();
		GameOver fail = game.taskFail.AddComponent<GameOver>();
		fail.rePlaySelectors = Textures("replay", "replay_pressed");
		fail.quitSelectors = Textures("quit", "quit_pressed");
		fail.rePlay = Button("FailReplay", 0.4f, 0.3f, 80, 50, fail.rePlaySelectors[0], game.taskFail);
		fail.quit = Button("FailQuit", 0.6f, 0.3f, 80, 50, fail.quitSelectors[0], game.taskFail);
		fail.button_click = click;
		game.taskFail.active = false;

		GameObject pauseRoot = Make("Pause", 0, 0, 0);
		pauseRoot.AddComponent<AudioSource>();
		Pause pause = pauseRoot.AddComponent<Pause>();
		pause.pauseSelectors = Textures("pause", "pause_pressed");
		pause.resumeSelectors = Textures("resume", "resume_pressed");
		pause.quitSelectors = Textures("quit", "quit_pressed");
		pause.replaySelectors = Textures("replay", "replay_pressed");
		pause.pause = Button("PauseButton", 0.95f, 0.9f, 60, 60, pause.pauseSelectors[0]);
		// The window sits at y 1.5, above the 480-pixel screen. Resume lands at pixel (340, 748)
		// with a 120 by 40 rect, so it is off screen until the window moves.
		pause.pasuseWindow = Make("PauseWindow", 0.5f, 1.5f, 0);
		pause.resume = Button("Resume", 0, 0.1f, 120, 40, pause.resumeSelectors[0], pause.pasuseWindow);
		pause.quit = Button("PauseQuit", 0, -0.1f, 120, 40, pause.quitSelectors[0], pause.pasuseWindow);
		pause.rePlay = Button("PauseReplay", 0, -0.3f, 120, 40, pause.replaySelectors[0], pause.pasuseWindow);
		pause.button_click = click;

		Make("HeyzapAds", 0, 0, 0).AddComponent<ShowAds>();
		GameObject music = Make("Music", 0, 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<Sound>();
		Task task = Make("Task", 0, 0, 0).AddComponent<Task>();
		task.replay = Button("TaskReplay", 0.05f, 0.05f, 60, 40, Textures("task_replay")[0]);
		task.next = Button("TaskNext", 0.15f, 0.05f, 60, 40, Textures("task_next")[0]);

		// The ground spans y −1 to 0, so its top is at 0.
		Box(Make("Ground", 0, -0.5f, 0), 2000, 1, 2000);
		// The bus box spans y 0.5 to 2.5, so it does not overlap the ground at start, and no
		// collision message is sent for that pair.
		GameObject bus = Box(Make("Bus", 0, 1.5f, 0), 3, 2, 10);
		bus.tag = "Bus";
		// With a Rigidbody on the bus, the bus and its child colliders count as one body. Pairs
		// among them are skipped, and their messages go to the bus.
		bus.AddComponent<Rigidbody>();
		Box(Make("FL_Collider", -1, 0, 5, bus), 1, 1, 1);
		WheelCollider busWheel = Make("BusWheel", -1.2f, -0.8f, 3, bus).AddComponent<WheelCollider>();
		busWheel.radius = 0.5f;
		// The wheel sits at world (−1.2, 0.7, 3). GetGroundHit casts 0.3 + 0.5 = 0.8 downward,
		// skips the boxes that hold that point (its own and the bus's), and meets the ground top
		// 0.7 below.
		busWheel.suspensionDistance = 0.3f;
		// This Wheel is not a child of the bus. It stands at world (−1.2, 0.5, 3) and only holds a
		// link to the wheel collider.
		Make("Wheel", -1.2f, 0.5f, 3).AddComponent<WheelAlignment_Script>().CorrespondingCollider = busWheel;

		GameObject car = Box(Make("AICar", -110, 1.2f, -20), 2, 1, 4);
		car.AddComponent<Rigidbody>();
		AI_Script ai = car.AddComponent<AI_Script>();
		// The four wheel boxes are children of the car and share its body, so they never message
		// the car or each other.
		ai.frontLeftWheel = Box(Make("FrontLeft", -1, -0.8f, 1.5f, car), 0.4f, 0.9f, 0.8f).transform;
		ai.frontRightWheel = Box(Make("FrontRight", 1, -0.8f, 1.5f, car), 0.4f, 0.9f, 0.8f).transform;
		ai.backLeftWheel = Box(Make("BackLeft", -1, -0.8f, -1.5f, car), 0.4f, 0.9f, 0.8f).transform;
		ai.backRightWheel = Box(Make("BackRight", 1, -0.8f, -1.5f, car), 0.4f, 0.9f, 0.8f).transform;
		ai.PlayerCar = bus;
		WayPoint first = WayPointAt("WayPoint1", -100, 20, 0);
		first.isStart = true;
		first.next = WayPointAt("WayPoint2", -90, 80, 90);
		first.next.next = WayPointAt("WayPoint3", -60, 50, 180);
		// The waypoints form a loop, 1 → 2 → 3 → 1, and only the first is marked as the start.
		first.next.next.next = first;
		// Layer 8 is bit 1 << 8 = 256 of a Raycast layer mask, so a mask without that bit skips
		// this box.
		Box(Make("Body", -140, 1, 0), 2, 1.5f, 4).layer = 8;

		GameObject soldier = Make("Soldier", 30, 1, 0);
		soldier.AddComponent<NavMeshAgent>();
		soldier.AddComponent<Animation>();
		// The soldier is handed the bus as its target.
		soldier.AddComponent<NavMesh>().target = bus;
		GameObject walker = Make("Walker", -30, 0, -100);
		walker.AddComponent<NavMeshAgent>();
		// Three posts lie along z −100 at x 0, 30 and 60, and the walker starts at x −30.
		walker.AddComponent<PatrolAgent>().targets = new[] {
			Make("Post1", 0, 0, -100).transform, Make("Post2", 30, 0, -100).transform, Make("Post3", 60, 0, -100).transform };
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null) {
		GameObject g = new GameObject(name);
		// The parent is set before the position, so x, y and z are relative to the parent.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A box collider of that size around the object.
	static GameObject Box(GameObject g, float x, float y, float z, bool trigger = false) {
		Collider box = g.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return g;
	}

	// A button at viewport x, y that is w by h pixels.
	static GUITexture Button(string name, float x, float y, float w, float h, Texture2D texture, GameObject parent = null) {
		GUITexture button = Make(name, x, y, 0, parent).AddComponent<GUITexture>();
		// The inset centres the picture on the position, so 160 by 60 gives (−80, −30, 160, 60).
		button.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		button.texture = texture;
		return button;
	}

	static Texture2D[] Textures(params string[] names) {
		// Each texture carries only its name.
		return Array.ConvertAll(names, n => new Texture2D { name = n });
	}

	static WayPoint WayPointAt(string name, float x, float z, float turn) {
		// Takes x and z, with y fixed at 1. The 6×4×6 trigger is not turned by the rotation below,
		// because collider boxes stay lined up with the axes.
		GameObject g = Box(Make(name, x, 1, z), 6, 4, 6, true);
		g.transform.rotation = Quaternion.Euler(0, turn, 0);
		return g.AddComponent<WayPoint>();
	}
}
