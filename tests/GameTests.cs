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
	static StringWriter output;

	public GameTests() {
		Host.platform = RuntimePlatform.LinuxPlayer;
		Host.width = 800;
		Host.height = 480;
		Host.quit = false;
		PlayerPrefs.SetInt("LevelOpen", 0);
	}

	/// <summary>Loads the scene, runs the commands and returns what was printed.</summary>
	static string Begin(int scene, params string[] commands) {
		Console.SetOut(output = new StringWriter());
		Game.Begin(scene);
		return output + Play(commands);
	}

	static string Play(params string[] commands) {
		Console.SetOut(output = new StringWriter());
		foreach (string command in commands)
			Game.Run(command);
		return output.ToString();
	}

	static GameObject Find(string name) {
		return Host.objects.Find(o => o.name == name);
	}

	[Fact]
	public void PlayShowsTheHelpSplashAndFiveSecondsLaterTheModeSelection() {
		Begin(0, "click PlayButton", "wait 4.9");
		Assert.Equal(1, Application.loadedLevel);
		Play("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}
}
