/*
 * Drives the game the way the console host does, through Game.Begin and Game.Run, and checks both
 * the lines printed to Console and the state of objects looked up by name in Host.objects. Begin
 * sends Console to a fresh writer, loads the scene and hands the commands to Play, which redirects
 * again, so its result is the loading output followed by the command output. The engine and
 * PlayerPrefs keep their state in static fields. So the constructor, which xUnit runs before each
 * test, resets the platform, screen size, quit flag and LevelOpen, and tests run one at a time.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a scene as the start builds it and plays it with taps, keys and frames.
/// </summary>
public class GameTests {
	public GameTests() {
		Host.platform = RuntimePlatform.LinuxPlayer;
		Host.width = 800;
		Host.height = 480;
		Host.quit = false;
		// LevelOpen 0 is the first-run state, and tests that need another value set it after this.
		PlayerPrefs.SetInt("LevelOpen", 0);
	}

	/// <summary>Loads the scene, runs the commands and returns what was printed.</summary>
	static string Begin(int scene, params string[] commands) {
		StringWriter loaded = new StringWriter();
		Console.SetOut(loaded);
		Game.Begin(scene);
		return loaded + Play(commands);
	}

	static string Play(params string[] commands) {
		StringWriter played = new StringWriter();
		Console.SetOut(played);
		foreach (string command in commands)
			Game.Run(command);
		return played.ToString();
	}

	/// <summary>
	/// Unlike Run, this also finds inactive objects, so hidden dialogs can be checked.
	/// </summary>
	static GameObject Find(string name) {
		return Host.objects.Find(o => o.name == name);
	}

	[Fact]
	public void PlayShowsTheHelpSplashAndFiveSecondsLaterTheModeSelection() {
		// Waiting 4.9 seconds is 294 frames, short of the switch. The 6 frames of the next wait
		// carry it past the five-second mark.
		Begin(0, "click PlayButton", "wait 4.9");
		Assert.Equal(1, Application.loadedLevel);
		Play("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MainMenuShowsTheBannerAndMusicAndOpensTheStoreAndFeedbackMail() {
		string shown = Begin(0, "click MoreButton", "click FeedbackButton");
		Assert.Contains("MoPubAds.initBanner banner TopLeft", shown);
		Assert.Contains("MoPubAds.showBanner", shown);
		Assert.Contains("sound Menubackground volume 1", shown);
		Assert.Contains("url market://search?q=", shown);
		Assert.Contains("url mailto:", shown);
		Assert.DoesNotContain("java", shown);
		Assert.Contains("scene 1 help", Play("click PlayButton"));
		Assert.Contains("MoPubAds.showAd interstitialOnGpEnd", Begin(0, "wait 0.1"));
	}

	[Fact]
	public void EscapeOnTheMainMenuAsksForTheExitInterstitialThenTheExitDialog() {
		Assert.Contains("MoPubAds.showAd interstitialOnExit", Begin(0, "key Escape"));
		Assert.False(Find("Dialog_exit").activeSelf);
		Play("key Escape");
		Assert.True(Find("Dialog_exit").activeSelf);
		Assert.False(Find("Buttons").activeSelf);
		Assert.Contains("scene 0 MainMenu", Play("click Exit_No"));
		Assert.False(Find("Dialog_exit").activeSelf);
		// A reloaded menu needs both Escapes again before Exit_Yes is active and so clickable by
		// Run.
		Play("key Escape", "key Escape", "click Exit_Yes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void ModeSelectionLeadsToCareerFreeDriveOrBackAndEscapeOnlyOnAndroid() {
		Begin(2, "click careerMode");
		Assert.Equal(3, Application.loadedLevel);
		Begin(2, "click freeDriveMode");
		Assert.Equal(9, Application.loadedLevel);
		Begin(2, "click back");
		Assert.Equal(0, Application.loadedLevel);
		// On the default LinuxPlayer platform Escape leaves the scene at 2, and it returns to the
		// menu only on Android.
		Begin(2, "key Escape");
		Assert.Equal(2, Application.loadedLevel);
		Host.platform = RuntimePlatform.Android;
		Begin(2, "key Escape");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionOpensOneLevelOnAFirstRunAndLoadsOnlyOpenLevels() {
		// Level2 starts with its collider off, so the tap hits nothing and the scene stays at 3.
		// Meanwhile the first visit raises LevelOpen from 0 to 1 and turns Level1's collider on.
		Begin(3, "click Level2");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
		Assert.True(Find("Level1").GetComponent<BoxCollider>().enabled);
		Assert.False(Find("Level1").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("Level2").GetComponent<BoxCollider>().enabled);
		Assert.True(Find("Level2").GetComponent<SpriteRenderer>().enabled);
		Assert.Contains("scene 4 Level1", Play("click Level1"));
		Begin(3, "click backBtn");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionOpensAllFiveLevelsWhenLevelOpenPassesSix() {
		PlayerPrefs.SetInt("LevelOpen", 7);
		// A LevelOpen of 7 is brought down to 5, and Level5 is scene 8.
		Assert.Contains("scene 8 Level5", Begin(3, "click Level5"));
		Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void GarDrivesTheCarUpToThirtyAndBreakStopsIt() {
		Begin(4, "click Break");
		Assert.Equal("gar", Find("gar").GetComponent<SpriteRenderer>().sprite.name);
		MoveForward car = Find("car").GetComponent<MoveForward>();
		Play("click gar", "wait 1");
		// One second is 60 frames after the tap. After 5.5 seconds in all, the speed must sit at
		// 30.
		Assert.True(car.speed > 0f && car.transform.position.z > 0f);
		Play("wait 4.5");
		Assert.InRange(car.speed, 30f, 30.01f);
		Play("click Break", "wait 3");
		float z = car.transform.position.z;
		// Three seconds after Break, the car must not move over the next 60 frames.
		Play("wait 1");
		Assert.Equal(z, car.transform.position.z);
		Assert.True(car.speed <= 0f);
	}

	[Fact]
	public void HornCameraAndDiperControls() {
		Assert.Contains("sound hornSound volume 1", Begin(4, "click horn"));
		SpriteRenderer horn = Find("horn").GetComponent<SpriteRenderer>();
		Assert.Equal("btns/press/hornp", horn.sprite.name);
		Play("wait 2");
		Assert.Equal("btns/horn", horn.sprite.name);
		Transform view = Find("camra_rotate").transform;
		foreach (float y in new[] { 0.391f, 0.342f, 0f })
		{
			Play("click camra");
			// The third click turns camra_rotate back to a rotation.y of 0, compared to 3 decimal
			// places.
			Assert.Equal(y, view.rotation.y, 3);
		}
		Play("click diper");
		Assert.True(Find("light").activeSelf);
		Play("click diper");
		Assert.False(Find("light").activeSelf);
	}

	[Fact]
	public void PauseStopsAndMutesTheCarAndItsDialogResumesRestartsOrLeaves() {
		// Pausing and resuming before any gar leaves the car at its start z of 0.
		Begin(4, "click paused", "click Pause_Resume", "wait 0.5");
		GameObject car = Find("car");
		Assert.Equal(0f, car.transform.position.z);
		Play("click gar", "wait 0.5");
		Assert.Contains("MoPubAds.showBanner", Play("click paused"));
		float z = car.transform.position.z;
		Play("wait 0.5");
		Assert.Equal(z, car.transform.position.z);
		Assert.Equal(0f, car.GetComponent<AudioSource>().volume);
		Assert.True(Find("Dialog_paused").activeSelf);
		Assert.False(Find("Buttons").activeSelf);
		Assert.Contains("MoPubAds.hideBanner", Play("click Pause_Resume", "wait 0.5"));
		Assert.True(car.transform.position.z > z);
		Assert.Equal(1f, car.GetComponent<AudioSource>().volume);
		Assert.False(Find("Dialog_paused").activeSelf);
		Assert.True(Find("Buttons").activeSelf);
		string restarts = Play("click paused", "click Pause_Restart", "click paused", "click Pause_Restart");
		// Two restarts reload scene 4 twice but ask for the interstitial only once.
		Assert.Equal(2, Regex.Matches(restarts, "scene 4 ").Count);
		Assert.Single(Regex.Matches(restarts, "showAd interstitialOnGpEnd"));
		Play("click paused", "click Pause_Main");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ReachingStopCompletesTheTaskAndOpensTheNextLevelOnlyFromTheLastOpenCareerLevel() {
		// With only Level1 open, completing it raises LevelOpen to 2. Waiting 7 seconds is 420
		// frames, which the test needs to reach the stop at z 97.5.
		PlayerPrefs.SetInt("LevelOpen", 1);
		Assert.Contains("Task Complete", Begin(4, "click gar", "wait 7"));
		Assert.True(Find("Dialog_TaskComplete").activeSelf);
		Assert.False(Find("Buttons").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Contains("scene 5 Level2", Play("click TaskComplete_Next"));
		Assert.Contains("scene 5 Level2", Play("click gar", "wait 7", "click TaskComplete_Restart"));
		Play("click gar", "wait 7", "click TaskComplete_Main");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("Task Complete", Begin(9, "click gar", "wait 7"));
		// Starting from 2, the two Level2 completions and the FreeDrive one together raise
		// LevelOpen by a single step.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void HittingTheBarrierStopsTheCarAndFailsTheTask() {
		Assert.Contains("Task Failed", Begin(4, "click gar", "wait 10"));
		Assert.True(Find("Dialog_TaskFialed").activeSelf);
		Transform car = Find("car").transform;
		float z = car.position.z;
		Play("wait 1");
		Assert.Equal(z, car.position.z);
		Assert.Contains("scene 4 Level1", Play("click TaskFailed_Restart"));
		Play("click gar", "wait 10", "click TaskFailed_Main");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheBarrierTurnsUntilItsRotationZFallsToMinus022ThenBackAndTheTyreSpinsAboutZ() {
		Begin(4);
		Transform barrier = Find("polySurface1").transform, tyre = Find("tyre").transform;
		float lowest = 0f;
		// 10600 frames, about 177 seconds, must take the barrier to its lowest rotation.z and
		// start it back, which the frame after the loop checks.
		for (int frame = 0; frame < 10600; frame++)
		{
			UnityEngine.Quaternion turn = tyre.rotation;
			Host.Frame();
			// Quaternion is a struct without its own Equals, so the comparison is field by field.
			Assert.NotEqual(turn, tyre.rotation);
			lowest = Math.Min(lowest, barrier.rotation.z);
		}
		Assert.InRange(lowest, -0.221f, -0.22f);
		Assert.Equal(0f, tyre.rotation.x);
		Assert.Equal(0f, tyre.rotation.y);
		float z = barrier.rotation.z;
		Host.Frame();
		Assert.True(barrier.rotation.z > z);
	}

	[Fact]
	public void ControlsWidenWithTheScreen() {
		Host.width = 1280;
		Host.height = 720;
		Begin(4, "wait 0.1");
		// At 1280 x 720 the factor is 0.6 * 1280 / 720 ≈ 1.067, so gar at x 700 moves to about
		// 746.7. At 800 x 480 the factor is 1 and nothing changes.
		float factor = 0.6f * 1280 / 720;
		Assert.Equal(factor, Find("gar").transform.localScale.x, 3);
		Assert.Equal(700 * factor, Find("gar").transform.position.x, 2);
		Host.width = 800;
		Host.height = 480;
		Begin(4, "wait 0.1");
		Assert.Equal(1f, Find("gar").transform.localScale.x, 3);
		Assert.Equal(700f, Find("gar").transform.position.x, 2);
	}

	[Fact]
	public void OnAndroidTheMenusAndLevelsCreateTheExitDialog() {
		Host.platform = RuntimePlatform.Android;
		// Scenes 0, 2, 3 and 4 are the main menu, mode selection, level selection and Level1.
		foreach (int scene in new[] { 0, 2, 3, 4 })
			Assert.Contains("java com.unity.exitdialog.MainActivity.CreateExitDialog", Begin(scene, "wait 0.1"));
	}
}
