/*
 * Plays the game's scenes end to end under xUnit. Each test calls Load to reset saved settings and
 * capture console output, then drives text commands through Program.Run. It then checks scene
 * objects, saved settings, Time.timeScale and lines counted by Printed. Parallel runs are turned
 * off for the assembly because the tests rewrite shared static state: PlayerPrefs.all, Application
 * fields, the console writer, Time.timeScale and static fields such as GameManager.checkPoint.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the game, each played through the host's scenes and commands as a player would.
public class JobTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this writer holds only the current test's
	/// output and Printed never counts lines from another test.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	// Loads a scene of the host, on Android, with only these saved settings.
	void Load(string scene, params (string key, int value)[] prefs) {
		// Routes console lines such as "ad Heyzap" or "open url ..." into output, where Printed
		// counts them.
		Console.SetOut(output);
		PlayerPrefs.all.Clear();
		foreach (var pref in prefs)
			PlayerPrefs.SetInt(pref.key, pref.value);
		Application.platform = RuntimePlatform.Android;
		// Cleared so that a quit flag set by an earlier test cannot satisfy the hasQuit assertion.
		Application.hasQuit = false;
		Scenes.Install();
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Runs the commands in order; the tests use "tap x y", "key Name", "wait seconds", "move
	/// Object x y z" and "send Object Method [argument]".
	/// </summary>
	static void Do(params string[] lines) {
		foreach (string line in lines)
			Program.Run(line);
	}

	static GameObject Get(string name) { return Program.Find(name); }

	static T Get<T>(string name) where T : Component { return Program.Find(name).GetComponent<T>(); }

	int Printed(string text) { return Regex.Matches(output.ToString(), Regex.Escape(text)).Count; }

	[Fact]
	public void MainMenuTogglesSettingsOpensTheExitPanelAndPlays() {
		Load("MainMenu");
		Assert.True(Get<AudioSource>("MainMenu").isPlaying);
		Do("tap 80 48", "tap 160 48");
		// A saved 1 means off here: MusicON 1 goes with a silent AudioSource and the music_off
		// texture.
		Assert.Equal(1, PlayerPrefs.GetInt("MusicON"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.False(Get<AudioSource>("MainMenu").isPlaying);
		Assert.Equal("music_off", Get<GUITexture>("Music").texture.name);
		Assert.Equal("sound_off", Get<GUITexture>("Sound").texture.name);
		Do("key Escape");
		Assert.True(Get("ExitPanel").active);
		Assert.Equal(1, Printed("ad StartApp"));
		// Waits half a second while the exit panel is open before sending commands to close it and
		// to open the developer page.
		Do("wait 0.5", "send MainMenu CloseExitPanel", "send MainMenu OpenDeveloperPage");
		Assert.True(Get<MainMenu>("MainMenu").quit);
		Assert.False(Get("ExitPanel").active);
		Assert.Equal(1, Printed("open url https://play.google.com/"));
		Do("tap 400 240");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuKeepsSavedSettingsAndQuits() {
		// Saved settings are read at scene start, so music is silent and the sound icon shows off
		// before any tap.
		Load("MainMenu", ("first", 1), ("MusicON", 1), ("Sound", 1));
		Assert.False(Get<AudioSource>("MainMenu").isPlaying);
		Assert.Equal("sound_off", Get<GUITexture>("Sound").texture.name);
		// The same tap that switched music off in the previous test now flips MusicON from 1 back
		// to 0 and starts the music.
		Do("tap 80 48");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicON"));
		Assert.True(Get<AudioSource>("MainMenu").isPlaying);
		Do("send MainMenu QuitGame");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void LevelSelectionLoadsAnUnlockedLevel() {
		// With MissionClear at 1, Level2 shows and its lock hides, while Level3 stays hidden.
		Load("LevelSelection", ("MissionClear", 1));
		Assert.True(Get("Level2").active);
		Assert.False(Get("Locked2").active);
		Assert.False(Get("Level3").active);
		Do("tap 240 240");
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal("TheCity", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionSavesButKeepsALockedLevelAndGoesBack() {
		Load("LevelSelection");
		// With no missions cleared, the tap still saves level 1 but the scene does not change.
		Do("tap 240 240");
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Do("tap 80 432");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Load("LevelSelection");
		// Escape alone is not enough; the scene changes only after the 0.3 second wait.
		Do("key Escape", "wait 0.3");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MissionRunCountsDownAndCompletesAtItsCheckpoints() {
		Load("TheCity");
		Assert.True(Get("Mission0").active);
		Assert.True(Get("Instruction0").active);
		// 5.1 seconds is just past the five seconds that the instruction stays up.
		Do("wait 5.1");
		Assert.False(Get("Instruction0").active);
		Assert.True(Get("TapToStart").active);
		Do("tap 400 240", "wait 1");
		Assert.False(Get("TapToStart").active);
		Assert.Equal("TIME  02 : 28", Get<GUIText>("Timer").text);
		// Holding the bus at x 80 for 3.5 seconds reaches only the first checkpoint; the second,
		// at x 110, completes the task.
		Do("move Bus 80 2 0", "wait 3.5");
		Assert.False(Get("TaskComplete").active);
		Do("move Bus 110 2 0", "wait 3.5");
		Assert.True(Get("TaskComplete").active);
		Assert.Equal(1, PlayerPrefs.GetInt("MissionClear"));
		Assert.Equal(1, Printed("ad Unity Ads"));
	}

	[Fact]
	public void CheckpointCountsAStayAndStartsOverLongerAfterAnEarlyExit() {
		Load("TheCity");
		Trigger first = Get<Trigger>("Checkpoint1"), second = Get<Trigger>("Checkpoint2");
		// After 0.1 seconds in the first checkpoint its child animation is not yet playing; 3.1
		// seconds in total sets checkPoint to 1.
		Do("move Bus 80 2 0", "wait 0.1");
		Assert.False(first.child.animation.isPlaying);
		Do("wait 3");
		Assert.Equal(1, GameManager.checkPoint);
		Assert.False(first);
		// Leaving the second checkpoint after one second keeps checkPoint at 1 and leaves that
		// trigger's stayTime at 5.
		Do("move Bus 110 2 0", "wait 1", "move Bus 0 1.5 0", "wait 0.1");
		Assert.Equal(5, second.stayTime);
		Assert.Equal(1, GameManager.checkPoint);
	}

	[Fact]
	public void PauseShowsTheWindowSlowsTimeAndResumes() {
		Load("TheCity");
		// The window moves to y 0.5 at once, while timeScale drops to 0.001 only after the 0.3
		// second wait.
		Do("tap 760 432");
		Assert.Equal(0.5f, Get("PauseWindow").transform.position.y);
		Assert.Equal(1, Printed("ad Heyzap"));
		Do("wait 0.3");
		Assert.Equal(0.001f, Time.timeScale);
		Do("tap 400 288");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get("PauseWindow").active);
		Assert.Equal("resume", Get<GUITexture>("Resume").texture.name);
		// Resuming before the 0.3 seconds pass must still leave timeScale at 1 and isPaused false.
		Do("tap 760 432", "tap 400 288", "wait 0.3");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Pause.isPaused);
	}

	[Fact]
	public void PauseIgnoresASecondTapAndItsReplayAndQuitRestoreTime() {
		Load("TheCity");
		// Each pause-button tap prints the ad line, so the ignored second tap still makes the
		// count 2.
		Do("tap 760 432", "wait 0.3", "tap 760 432", "wait 0.3");
		Assert.Equal(2, Printed("ad Heyzap"));
		GameObject before = Get("GameManager");
		// A new GameManager object is the sign that the scene reloaded.
		Do("tap 400 96");
		Assert.NotSame(before, Get("GameManager"));
		Assert.Equal(1, Time.timeScale);
		Do("tap 760 432", "wait 0.3", "tap 400 192");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MissionFailsAtZeroAndTheFailedMenuReplaysOrQuits() {
		// Level 4 selects Mission4; Sound 1 keeps the failure sound silent.
		Load("TheCity", ("level", 4), ("Sound", 1));
		Assert.True(Get("Mission4").active);
		// After the tap, 224 seconds is not yet failure and 225.1 seconds is, with the timer at
		// 00:00 and timeScale at 0.01.
		Do("wait 5.1", "tap 400 240", "wait 224");
		Assert.False(Get("TaskFailed").active);
		Do("wait 1.1");
		Assert.True(Get("TaskFailed").active);
		Assert.False(Get<AudioSource>("TaskFailed").isPlaying);
		Assert.Equal("TIME  00 : 00", Get<GUIText>("Timer").text);
		Assert.Equal(0.01f, Time.timeScale);
		Assert.Equal(1, Printed("ad Heyzap"));
		GameObject before = Get("GameManager");
		Do("tap 320 144");
		Assert.NotSame(before, Get("GameManager"));
		// Plays a second run into failure, then taps the failed menu's other button to return to
		// level selection at normal speed.
		Do("wait 5.1", "tap 400 240", "wait 226", "tap 480 144");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CompleteMenuPlaysItsMusicAndReplaysOrGoesNext() {
		Load("TheCity");
		Do("wait 5.1", "tap 400 240", "move Bus 80 2 0", "wait 3.5", "move Bus 110 2 0", "wait 3.5");
		Assert.True(Get<AudioSource>("TaskComplete").isPlaying);
		GameObject before = Get("GameManager");
		Do("tap 320 144");
		Assert.NotSame(before, Get("GameManager"));
		Do("wait 5.1", "tap 400 240", "move Bus 80 2 0", "wait 3.5", "move Bus 110 2 0", "wait 3.5", "tap 480 144");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		// Completing the level left MissionClear set, so Level2 is unlocked on return.
		Assert.True(Get("Level2").active);
	}

	[Fact]
	public void TaskPanelButtonsReloadTheScene() {
		Load("TheCity");
		GameObject before = Get("GameManager");
		Do("tap 40 24");
		Assert.NotSame(before, Get("GameManager"));
		before = Get("GameManager");
		Do("tap 120 24");
		Assert.NotSame(before, Get("GameManager"));
	}

	[Fact]
	public void SceneMusicFollowsTheSoundSetting() {
		Load("TheCity");
		Assert.True(Get<AudioSource>("Music").isPlaying);
		Load("TheCity", ("Sound", 1));
		Assert.False(Get<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void AICarSteersPushesAdvancesAvoidsAndShoves() {
		Load("TheCity");
		Do("wait 0.1");
		// Front-wheel yaw after one 0.1 second step at the start position; the later moves show it
		// changing with the car's place and the body ahead.
		Assert.Equal(14.04f, Get("FrontLeft").transform.localEulerAngles.y, 2);
		Assert.True(Get<Rigidbody>("AICar").velocity.z > 0);
		Do("move AICar -100 1.2 20", "wait 0.1", "move AICar -100 1.2 0", "wait 0.1");
		Assert.Equal(7.13f, Get("FrontLeft").transform.localEulerAngles.y, 2);
		Do("move AICar -70 1.2 0", "move Body -71 1 30", "wait 0.1");
		Assert.Equal(11.31f, Get("FrontLeft").transform.localEulerAngles.y, 1);
		Do("move AICar -2.2 1.2 6.5", "wait 0.1");
		// Placing the AI car next to the bus shoves the bus to exactly (8, 0, 5).
		Assert.Equal(new Vector3(8, 0, 5), Get<Rigidbody>("Bus").velocity);
		Do("send AICar stopCar", "send AICar getPlayerCar Soldier", "send AICar FinishTime");
		Assert.False(Get<Rigidbody>("AICar").useGravity);
		Assert.Same(Get("Soldier"), Get<AI_Script>("AICar").PlayerCar);
		// FinishTime is checked against Time.time minus one second, to one decimal place.
		Assert.Equal(Time.time - 1, AI_Script.RaceFinishTime, 1);
	}

	[Fact]
	public void AICarClampsSteeringPushesOnlyOnItsWheelsAndDragsInSharpFastTurns() {
		Load("TheCity");
		Do("move AICar -130 1.2 20", "wait 0.2");
		// A far-off heading pins the steer at 25 degrees, and the sharp fast turn raises drag to
		// 4.
		Assert.Equal(25, Get("FrontLeft").transform.localEulerAngles.y, 2);
		Assert.Equal(4, Get<Rigidbody>("AICar").drag);
		// At y 11.2 the car is off its wheels, so the velocity stays unchanged through the next
		// 0.2 seconds.
		Do("move AICar -130 11.2 20", "wait 0.1");
		Vector3 velocity = Get<Rigidbody>("AICar").velocity;
		Do("wait 0.2");
		Assert.Equal(velocity, Get<Rigidbody>("AICar").velocity);
	}

	[Fact]
	public void AICarReAimsWhenSlowAfterAWaypoint() {
		Load("TheCity");
		// When stopped after passing a waypoint, the car turns to face the next one: yaw 90 here,
		// then 180 after the next waypoint.
		Do("move AICar -100 1.2 20", "wait 0.1", "move AICar -100 1.2 0", "send AICar stopCar", "wait 3.2");
		Assert.Equal(90, Get("AICar").transform.rotation.eulerAngles.y, 2);
		Do("move AICar -90 1.2 75", "wait 0.1", "send AICar stopCar", "wait 3.2");
		Assert.Equal(180, Get("AICar").transform.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void WayPointsGiveTheirTargetsRotationsAndGizmos() {
		Load("TheCity");
		WayPoint start = WayPoint.start;
		Assert.Equal("WayPoint1", start.name);
		// WayPoint1 sits at (-100, 1, 20) and its next at (-90, 1, 80); a point at z 40 gets the
		// waypoint's own position, while one at z 25 gets the next one's.
		Assert.Equal(start.transform.position, start.CalculateTargetPosition(new Vector3(-100, 1, 40)));
		Assert.Equal(start.next.transform.position, start.CalculateTargetPosition(new Vector3(-100, 1, 25)));
		Assert.Equal(0, start.CalculateTargetRotation(Vector3.zero).eulerAngles.y, 2);
		Assert.Equal(90, start.CalculateNextRotation(Vector3.zero).eulerAngles.y, 2);
		Do("send WayPoint1 OnDrawGizmosSelected", "send WayPoint1 OnDrawGizmos");
		Assert.Equal(1, Printed("gizmo line (-100.00, 1.00, 20.00) to (-90.00, 1.00, 80.00) RGBA(0, 1, 0, 1)"));
		Assert.Equal(1, Printed("gizmo icon Waypoint.tif at (-100.00, 1.00, 20.00)"));
	}

	[Fact]
	public void ChaserWalksBeyondEightUnitsAndFiresWithin() {
		Load("TheCity");
		// The soldier's destination starts at the bus, and it walks while it is far away.
		Assert.Equal(Get("Bus").transform.position, Get<NavMeshAgent>("Soldier").destination);
		Assert.Equal("Walking", Get<Animation>("Soldier").playing);
		// A pending path leaves the animation unchanged.
		Get<NavMeshAgent>("Soldier").pathPending = true;
		Do("wait 0.1");
		Assert.Equal("Walking", Get<Animation>("Soldier").playing);
		Get<NavMeshAgent>("Soldier").pathPending = false;
		Do("move Soldier 7 1.5 0", "wait 0.1");
		Assert.Equal("Fire_standing", Get<Animation>("Soldier").playing);
	}

	[Fact]
	public void PatrolGoesPostToPostAndStartsOverOnlyWithLoop() {
		// Runs both loop settings on a fresh scene; after the last post the walker heads back to
		// Post1 only when loop is true.
		foreach (bool loop in new[] { true, false }) {
			Load("TheCity");
			Get<PatrolAgent>("Walker").loop = loop;
			foreach (string post in new[] { "Post1", "Post2", "Post3" }) {
				Get("Walker").transform.position = Get(post).transform.position;
				Do("wait 0.1");
			}
			Assert.Equal(Get(loop ? "Post1" : "Post3").transform.position, Get<NavMeshAgent>("Walker").destination);
		}
	}

	[Fact]
	public void WheelRestsOnTheGroundTurnsAndHangsWithoutGround() {
		Load("TheCity");
		WheelCollider collider = Get<WheelCollider>("BusWheel");
		// The wheel mesh takes the collider's 20 degree steer as yaw; half a second at rpm 10
		// gives 29 degrees of roll about x.
		collider.steerAngle = 20;
		collider.rpm = 10;
		Do("wait 0.5");
		Transform wheel = Get("Wheel").transform;
		Assert.Equal(0.5f, wheel.position.y, 3);
		Assert.Equal(20, wheel.rotation.eulerAngles.y, 2);
		Assert.Equal(29, wheel.rotation.eulerAngles.x, 2);
		// Raised to y 11.5 with no ground below, the wheel hangs with its centre at 10.4.
		Do("move Bus 0 11.5 0", "wait 0.1");
		Assert.Equal(10.4f, wheel.position.y, 3);
	}
}
