using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's own scenes through the stand-in engine's host, as the start does, each test
/// from a fresh run.
/// </summary>
public class GameTests {
	/// <summary>
	/// Collects what Debug.Log writes; xUnit builds one instance per test, so each test sees only
	/// its own output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
	}

	static void Do(params string[] lines) {
		foreach (string line in lines) Program.Do(line);
	}

	static GameObject Find(string name) {
		return Program.Find(name);
	}

	/// <summary>
	/// Looked up on every use, so it follows the new plane after a scene reload.
	/// </summary>
	static PlaneControl Plane { get { return Find("plane").GetComponent<PlaneControl>(); } }

	/// <summary>A level after its intro, with Play clicked and the plane's collider on.</summary>
	static void Playing(int index) {
		Scenes.Start(index);
		// 15 seconds covers the intro before Play can be clicked; 2.1 seconds afterwards passes
		// the 2-second point at which the plane's collider comes on.
		Do("wait 15", "click play", "wait 2.1");
	}

	[Fact]
	public void MainMenuIntroEndsWithPlayThatOpensLevelSelection() {
		Scenes.Start(0);
		// By 6.1 seconds the main menu intro has ended and the play button is shown.
		Do("wait 6.1");
		Assert.True(Find("play").activeSelf);
		Do("click play");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionOpensEntriesUpToLevelOpenAndGoesBack() {
		Scenes.Start(1);
		// Set after the scene starts and read on its following frames, so 3 entries open; clicking
		// Level4 does nothing and the scene stays at index 1.
		PlayerPrefs.SetInt("LevelOpen", 3);
		Do("click Level4");
		// An opened entry has its collider enabled and its sprite renderer disabled; Level4, above
		// LevelOpen, keeps its sprite.
		Assert.True(Find("Level3").GetComponent<BoxCollider>().enabled);
		Assert.False(Find("Level3").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Find("Level4").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(1, Application.loadedLevel);
		Do("click Level3");
		Assert.Equal("Level3", Application.loadedLevelName);
		// The scene is restarted before each way back, so the first one doesn't leave the menu
		// loaded for the second.
		foreach (string back in new[] { "click back", "back" }) {
			Scenes.Start(1);
			Do(back);
			Assert.Equal(0, Application.loadedLevel);
		}
	}

	[Fact]
	public void LevelOpenReadsUnsetAsOneAndSixAsFiveAndIsOnlyRaised() {
		Scenes.Start(1);
		// An unset LevelOpen reads as 0, and the selection stores 1 in its place.
		Do("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
		Scenes.Start(1);
		// A stored 6 is held to 5, so Level5 is the highest entry opened.
		PlayerPrefs.SetInt("LevelOpen", 6);
		Do("wait 0.1");
		Assert.Equal(5, Camera.main.GetComponent<LevelSelection>().levelOpen);
		Assert.True(Find("Level5").GetComponent<BoxCollider>().enabled);
		Scenes.Start(2);
		// Finishing scene 2 would raise LevelOpen to 2, but the stored 4 is higher and is kept.
		PlayerPrefs.SetInt("LevelOpen", 4);
		Do("wait 15", "click play", "wait 2.1", "enter start", "wait 2.6");
		Assert.True(Find("success").activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void LevelIntroShowsThePersonsThenTypesTheMission() {
		Scenes.Start(2);
		// crew1 is showing at 7 s and gone by 14.5 s, and the mission panel appears by 15.5 s.
		Do("wait 7");
		Assert.True(Find("crew1").activeSelf);
		Do("wait 7.5");
		Assert.False(Find("crew1").activeSelf);
		Assert.False(Find("mission").activeSelf);
		Do("wait 1");
		Assert.True(Find("mission").activeSelf);
		string statement = Find("UICamera").GetComponent<Missions>().statement;
		TextMesh typed = Find("missionText").GetComponent<TextMesh>();
		// Partway through typing, the text is non-empty but shorter than the statement; 10 more
		// seconds complete it.
		Assert.InRange(typed.text.Length, 1, statement.Length - 1);
		Do("wait 10");
		Assert.Equal(statement, typed.text);
	}

	[Fact]
	public void PlayShowsTheControlsStartsTheClockAndArmsThePlane() {
		Scenes.Start(2);
		Do("wait 15", "click play");
		Assert.False(Find("mission").activeSelf);
		Assert.True(Find("controls").activeSelf);
		Assert.False(Find("UICamera").GetComponent<Missions>().enabled);
		Do("wait 1.9");
		Assert.False(Find("plane").GetComponent<BoxCollider>().enabled);
		Do("wait 0.2");
		Assert.True(Find("plane").GetComponent<BoxCollider>().enabled);
		// 2.1 s after Play the clock reads about 117.9, consistent with a 120-second count started
		// at Play.
		Assert.InRange(Find("Main Camera").GetComponent<TimeController>().seconds, 117.8f, 118f);
	}

	[Fact]
	public void ThrottleSpeedsUpToMaxSpeedThenBrakesToZero() {
		Playing(2);
		SpriteRenderer icon = Find("fly").GetComponent<SpriteRenderer>();
		// Eleven seconds of throttle brings speed to about 60, where it stops rising, and the icon
		// shows the reverse sprite while moving.
		Do("click fly", "wait 11");
		Assert.InRange(Plane.speed, 60f, 60.2f);
		Assert.Equal("reverse", icon.sprite.name);
		// A second click brakes to 0 within 3 s and restores the forward icon.
		Do("click fly", "wait 3");
		Assert.Equal(0, Plane.speed);
		Assert.Equal("forward", icon.sprite.name);
	}

	[Fact]
	public void HoldingLeftOrRightTurnsTheHeadingWithTrailsAboveSpeedSeven() {
		Playing(2);
		Assert.False(Find("r1").activeSelf);
		// After 2 s of throttle, 1 s of left turns the heading from 360 to about 335 (about 25°
		// per second); forward.x near -0.42 matches sin(-25°).
		Do("click fly", "wait 2", "press left", "wait 1", "release left");
		Assert.True(Find("r1").activeSelf);
		Assert.InRange(Plane.turn, 334f, 336f);
		Assert.InRange(Plane.transform.forward.x, -0.45f, -0.38f);
		// Half a second of right adds about 12.5°, from about 335 to about 348.
		Do("press right", "wait 0.5", "release right");
		Assert.InRange(Plane.turn, 347f, 349f);
	}

	[Fact]
	public void HeldTurnIsCancelledAtOrBelowSpeedSeven() {
		Playing(2);
		// Without throttle the speed is 0, at or below 7, so the held left turn is dropped and the
		// heading stays within half a degree of 360.
		Do("press left", "wait 1");
		Assert.False(Plane.isLeftTurn);
		Assert.InRange(Plane.turn, 359.5f, 360f);
	}

	[Fact]
	public void HornPlaysAndCameraButtonTogglesTheInnerCamera() {
		Playing(2);
		Do("click horn");
		// The horn is checked through the console line it writes.
		Assert.Contains("Sound: horn", output.ToString());
		Do("click camera");
		Assert.True(Find("InnerCamera").activeSelf);
		Do("click camera");
		Assert.False(Find("InnerCamera").activeSelf);
	}

	[Fact]
	public void PauseButtonAndBackKeyPauseAndResumeGoesOn() {
		Playing(2);
		// Both the button and the back key pause with timeScale 0, and resume restores 1.
		foreach (string pause in new[] { "click pause", "back" }) {
			Do(pause);
			Assert.True(Find("paused").activeSelf);
			Assert.False(Find("controls").activeSelf);
			Assert.Equal(0, Time.timeScale);
			Do("click resume");
			Assert.False(Find("paused").activeSelf);
			Assert.True(Find("controls").activeSelf);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void BackKeyDoesNotPauseWhileTheControlsAreHidden() {
		Scenes.Start(2);
		// One second in, the intro still hides the controls, so the back key is ignored.
		Do("wait 1", "back");
		Assert.False(Find("paused").activeSelf);
	}

	[Fact]
	public void TouchesOnLeftRightAndPause() {
		Playing(2);
		// One tap on left takes the heading from 360 to 359.6, and one on right returns it to 360;
		// the third argument is decimal precision.
		Do("click fly", "wait 2", "touch left");
		Assert.Equal(359.6f, Plane.turn, 3);
		Do("touch right");
		Assert.Equal(360f, Plane.turn, 3);
		Do("touch pause");
		Assert.True(Find("paused").activeSelf);
	}

	[Fact]
	public void StartLineThenStopOpensSuccessAndRaisesLevelOpen() {
		Playing(2);
		// Crossing start while moving arms the stop; success appears 2 to 3.5 s after braking and
		// raises an unset LevelOpen to 2.
		Do("click fly", "wait 2", "enter start", "click fly", "wait 2");
		Assert.False(Find("success").activeSelf);
		Do("wait 1.5");
		Assert.True(Find("success").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void StartLineBoardsPassengersInLevel4AndLevel5() {
		// Scene 5 shows "Level4": crossing start boards person3 with the controls hidden for up to
		// 3.6 s, then disables stopBarrier; a second crossing sets isCheck.
		Playing(5);
		Do("enter start");
		Assert.True(Find("person3").activeSelf);
		Assert.False(Find("controls").activeSelf);
		Do("wait 3.6");
		Assert.False(Find("person3").activeSelf);
		Assert.True(Find("controls").activeSelf);
		Assert.False(Find("stopBarrier").GetComponent<BoxCollider>().enabled);
		Do("enter start");
		Assert.True(Plane.isCheck);
		Playing(5);
		// When start is solid rather than a trigger, running into it leaves isCheck off and speed
		// at 0.
		Find("start").GetComponent<BoxCollider>().isTrigger = false;
		Do("click fly", "wait 1", "enter start", "wait 1");
		Assert.False(Plane.isCheck);
		Assert.Equal(0, Plane.speed);
		Playing(6);
		// In scene 6 a second stop at start boards person4, and afterwards stop2's collider is
		// disabled.
		Do("enter start", "wait 3.6", "click fly", "wait 1", "enter start", "wait 1");
		Assert.True(Find("person4").activeSelf);
		Assert.Equal(0, Plane.speed);
		Do("wait 3.6");
		Assert.False(Find("person4").activeSelf);
		Assert.False(Find("stop2").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void SignalPassedStillMovingFailsTheLevel() {
		Playing(2);
		// Entering signal1 while throttled shows the stop signal and starts human1; the level
		// fails between 8.9 and 9.1 s later.
		Do("click fly", "enter signal1");
		Assert.True(Find("stopSignal").activeSelf);
		Assert.True(Find("human1").GetComponent<Movement1>().enabled);
		Do("wait 8.9");
		Assert.False(Find("failed").activeSelf);
		Do("wait 0.2");
		Assert.True(Find("failed").activeSelf);
	}

	[Fact]
	public void SignalStoppedInTimePasses() {
		Playing(2);
		// Without throttle the plane is already at rest, so 9.1 s passes without failing, the stop
		// signal goes, and the go signal is showing 2 s later.
		Do("enter signal2", "wait 9.1");
		Assert.False(Find("failed").activeSelf);
		Assert.False(Find("stopSignal").activeSelf);
		Do("wait 2");
		Assert.True(Find("goSignal").activeSelf);
	}

	[Fact]
	public void RainAndSnowStopThePlaneAndCountToTen() {
		foreach (string weather in new[] { "Rain", "Snow" }) {
			Playing(2);
			// The plane is stopped within 1.1 s; the count shows 1 at 3.7 s and 10 at 12.7 s, one
			// step per second, and one second later the go text and the controls return.
			Do("click fly", "wait 2", "enter " + weather, "wait 1.1");
			Assert.Equal(0, Plane.speed);
			Assert.False(Find("controls").activeSelf);
			TextMesh count = Find("rainStopText").GetComponent<TextMesh>();
			Do("wait 2.6");
			Assert.Equal("1", count.text);
			Do("wait 9");
			Assert.Equal("10", count.text);
			Do("wait 1");
			Assert.True(Find("rainGoText").activeSelf);
			Assert.True(Find("controls").activeSelf);
		}
	}

	[Fact]
	public void ZonesShowTextTurnTheCameraAndSetMaxSpeed() {
		Playing(2);
		Transform camera = Find("Main Camera").transform;
		// CameraChange moves the camera to view2, and forward.x near -0.866 is sin(-60°).
		Do("enter showtext");
		Assert.True(Find("breakText").activeSelf);
		Do("enter CameraChange");
		Assert.Equal(Find("view2").transform.position, camera.position);
		Assert.InRange(camera.forward.x, -0.87f, -0.86f);
		Do("enter out");
		// "out" raises MaxSpeed to 100 and returns the camera to view1, while "corner" cuts speed
		// to nearly 0 and MaxSpeed to 30.
		Assert.Equal(100, Plane.MaxSpeed);
		Assert.Equal(Find("view1").transform.position, camera.position);
		Do("enter outofcorner");
		Assert.Equal(Find("view6").transform.position, camera.position);
		Do("click fly", "wait 2", "enter corner");
		Assert.InRange(Plane.speed, 0f, 0.2f);
		Assert.Equal(30, Plane.MaxSpeed);
	}

	[Fact]
	public void ZonesFailEndOrDisarmTheLevel() {
		Playing(2);
		foreach (string surface in new[] { "polySurface141", "polySurface70" }) {
			// failed is hidden before each surface, so the second check cannot pass on the first
			// result.
			Find("failed").SetActive(false);
			Do("enter " + surface);
			Assert.True(Find("failed").activeSelf);
		}
		Do("enter stop");
		Assert.True(Find("gameover").activeSelf);
		Playing(2);
		// Entering end after start disarms isCheck, so braking afterwards gives no success.
		Do("click fly", "wait 1", "enter start", "enter end", "click fly", "wait 5");
		Assert.False(Plane.isCheck);
		Assert.False(Find("success").activeSelf);
	}

	[Fact]
	public void CameraKeepsToTheViewPointChosenBySetTar() {
		Scenes.Start(2);
		Transform camera = Find("Main Camera").transform;
		Do("wait 6.1");
		Assert.Equal(Find("view1").transform.position, camera.position);
		// corner moves the camera to view3 even when the plane is not throttled.
		Do("wait 9", "click play", "wait 2.1", "enter corner");
		Assert.Equal(Find("view3").transform.position, camera.position);
	}

	[Fact]
	public void DialogButtonsLoadTheirScenes() {
		Playing(2);
		// Restart reloads scene 2 with failed hidden and timeScale back at 1.
		Do("enter polySurface70", "click restart");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Find("failed").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Playing(2);
		Do("enter stop", "click main");
		Assert.Equal(0, Application.loadedLevel);
		Playing(2);
		Do("enter start", "wait 2.6", "click next");
		Assert.Equal(3, Application.loadedLevel);
		GameDialogs dialogs = Find("plane").GetComponent<GameDialogs>();
		// Called directly, LoadLevel only queues the scene, so Host.Frame applies it; NotSame
		// shows the reload built a new component.
		dialogs.Btn_Restart();
		Host.Frame();
		Assert.Equal(3, Application.loadedLevel);
		Assert.NotSame(dialogs, Find("plane").GetComponent<GameDialogs>());
		Find("plane").GetComponent<GameDialogs>().Btn_Next();
		Host.Frame();
		Assert.Equal(4, Application.loadedLevel);
		Find("plane").GetComponent<GameDialogs>().Btn_Main();
		Host.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TimeLimitRunningOutOpensTimesUp() {
		Playing(2);
		// 2.1 + 117 = 119.1 s after Play leaves time on the clock; one more second passes 120 and
		// opens times-up with timeScale 0.
		Do("wait 117");
		Assert.False(Find("timesup").activeSelf);
		Do("wait 1");
		Assert.True(Find("timesup").activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LevelNumberHidesItsSignAndLevelDisplayGoes() {
		Scenes.Start(3);
		Do("wait 0.1");
		// Scene 3 shows "Level2" in both the text and the sprite name; LevelDisplay is destroyed
		// by 1.1 s, and levelNumber is hidden by 3.1 s.
		Assert.Equal("Level2", Find("levelNumber").GetComponent<TextMesh>().text);
		Assert.Equal("Level2", Find("LevelDisplay").GetComponent<SpriteRenderer>().sprite.name);
		Do("wait 1");
		Assert.Null(Find("LevelDisplay"));
		Assert.True(Find("levelNumber").activeSelf);
		Do("wait 2");
		Assert.False(Find("levelNumber").activeSelf);
	}

	[Fact]
	public void GamePlayShowsThePlaneStoredAsChosen() {
		Scenes.Start(2);
		// A stored 1 shows plane1; the second start, with nothing set, shows plane2 instead.
		PlayerPrefs.SetInt("Plane", 1);
		Host.Frame();
		Assert.True(Find("plane1").activeSelf);
		Assert.False(Find("plane2").activeSelf);
		Scenes.Start(2);
		Host.Frame();
		Assert.False(Find("plane1").activeSelf);
		Assert.True(Find("plane2").activeSelf);
	}

	[Fact]
	public void MultiResGameObjectScalesToAnotherScreen() {
		Scenes.Start(2);
		Screen.width = 1920;
		Screen.height = 1080;
		Host.Frame();
		Transform fly = Find("fly").transform;
		// At 1920x1080, fly's x becomes 100·0.6·1920/1080 ≈ 106.67 and its scale ≈ 1.067, so both
		// scale with the aspect ratio.
		Assert.Equal(100 * 0.6f * 1920 / 1080, fly.localPosition.x, 3);
		Assert.Equal(0.6f * 1920 / 1080, fly.localScale.x, 3);
	}

	[Fact]
	public void MovementsWalkToTheirTargets() {
		Scenes.Start(2);
		// After 8 s walker stands at its target, and crew1's x lies between 0.7 and 0.9.
		Do("wait 8");
		Assert.Equal(Find("walkerTarget").transform.position, Find("walker").transform.position);
		Assert.InRange(Find("crew1").transform.position.x, 0.7f, 0.9f);
	}

	[Fact]
	public void CameraTricksLogsCameraOnceAfterASecond() {
		Scenes.Start(2);
		Do("wait 0.9");
		Assert.DoesNotContain("Camera\n", output.ToString());
		Do("wait 3");
		// "Camera" is not logged by 0.9 s and appears exactly once by 3.9 s; Trim removes any
		// trailing carriage return.
		Assert.Equal(1, output.ToString().Split('\n').Count(line => line.Trim() == "Camera"));
	}
}
