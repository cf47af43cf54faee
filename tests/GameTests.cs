/*
 * Each test clears PlayerPrefs and makes a new Runner that loads the main menu. It then feeds
 * command lines through Run or Play and checks the console lines they print. Assert.Contains on
 * the returned array matches whole lines, so Thunder and Thunder playing are different entries,
 * and DoesNotContain of a name means that object is hidden.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays the game as a player does: through the start's line runner and the scenes that it builds.
public class GameTests {
	Runner runner;

	public GameTests () {
		PlayerPrefs.DeleteAll ();
		runner = new Runner ();
	}

	/// <summary>
	/// Console output goes to a new writer on every call, so the array holds only what these lines
	/// printed. The Runner's return values are dropped.
	/// </summary>
	string [] Run (params string [] lines) {
		var output = new StringWriter ();
		Console.SetOut (output);
		foreach (var line in lines) runner.Line (line);
		return output.ToString ().Split ('\n');
	}

	/// <summary>
	/// Goes from the menu into level 1 and skips the intro within the same capture, so the result
	/// also holds that navigation's output.
	/// </summary>
	string [] Play (params string [] lines) => Run (["click Play", "click Level1", "click Skip", .. lines]);

	/// <summary>
	/// Takes the last line starting with the name and a space and returns the rest, so Passengers
	/// "0" gives "0". The space keeps Passengers from matching PassengersStat.
	/// </summary>
	static string Value (string [] shown, string name) => shown.Last (l => l.StartsWith (name + " ")).Substring (name.Length + 1);

	[Fact]
	public void SettingsToggleSoundAndMusic () {
		var shown = Run ("click Settings", "click Sound", "click Music", "show");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundOff"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MusicOff"));
		Assert.Contains ("Sound sound off", shown);
		Assert.Contains ("Music music off", shown);
		Assert.Contains ("Thunder", shown);
		Assert.Contains ("BgMusic", shown);
		shown = Run ("click Sound", "click Music", "key Escape", "show");
		Assert.Contains ("Thunder playing", shown);
		Assert.Contains ("BgMusic playing", shown);
		Assert.DoesNotContain ("SettingsPanel", shown);
	}

	[Fact]
	public void EscapeAsksBeforeQuitting () {
		// After Escape the test expects Time.timeScale at zero and the Play button hidden behind
		// the quit panel.
		var shown = Run ("key Escape", "wait 1", "show");
		Assert.Contains ("ad: back press", shown);
		Assert.Contains ("QuitPanel", shown);
		Assert.DoesNotContain ("Play", shown);
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("Play", Run ("click QuitNo", "show"));
		Run ("key Escape");
		// QuitYes leads to Application.Quit setting hasQuit, so Line returns false.
		Assert.False (runner.Line ("click QuitYes"));
	}

	[Fact]
	public void OtherGamesAndShareReachTheServices () {
		var shown = Run ("click MoreGames", "click Share", "click OtherApp1", "click OtherApp2");
		Assert.Contains ("ad: more games", shown);
		Assert.Contains ("ad: share", shown);
		foreach (var app in new [] { "one", "two" })
			Assert.Contains ("open https://play.google.com/store/apps/details?id=org.example.otherapp." + app, shown);
	}

	[Fact]
	public void PlayOpensOnlyUnlockedLevels () {
		var shown = Run ("click Play", "show", "click Level2", "click Level1", "show");
		Assert.Contains ("ad: interstitial", shown);
		Assert.Contains ("Level1", shown);
		Assert.Contains ("Level2 locked", shown);
		// Level2 is not interactable, so its click is echoed as not found and only Level1 loads
		// the game.
		Assert.Contains ("not found: click Level2", shown);
		Assert.Equal (1, PlayerPrefs.GetInt ("levels"));
		Assert.Contains ("StartDemo", shown);
	}

	[Theory]
	[InlineData ("wait 19")]
	[InlineData ("click Skip")]
	public void IntroHandsOverToTheDriver (string end) {
		var shown = Run ("click Play", "click Level1", end, "show");
		Assert.Contains ("MainCamera", shown);
		Assert.Contains ("HUD", shown);
		foreach (var gone in new [] { "StartDemo", "DemoCamera", "Passenger1", "Blocker1", "Bystander" })
			Assert.DoesNotContain (gone, shown);
	}

	[Fact]
	public void DoorsCloseOnlyWhileStandingThenTheTrainLeaves () {
		Assert.Equal ("\"0\"", Value (Play ("wait 1", "show"), "Passengers"));
		var shown = Run ("wait 2", "click Door", "show");
		Assert.NotEqual ("\"0\"", Value (shown, "Passengers"));
		Assert.Contains ("sound: door close", shown);
		Assert.Contains ("Door door closed", shown);
		Assert.Contains ("Brake", shown);
		Assert.Contains ("Accelerator 0", shown);
		Assert.Contains ("PointingHand", shown);
		// wait 4.95 runs 99 frames at full throttle. The second Door click, made while moving,
		// must play no door sound.
		shown = Run ("slide Accelerator 1", "wait 4.95", "click Door", "show");
		Assert.DoesNotContain ("sound: door close", shown);
		Assert.Contains ("Speed \"50 km/h\"", shown);
		Assert.NotEqual ("\"0 km\"", Value (shown, "Distance"));
		Assert.DoesNotContain ("PointingHand", shown);
	}

	[Fact]
	public void EmergencyBrakeWorksOnlyAfterDeparture () {
		Assert.Contains ("Lever lever up", Play ("wait 3", "click Door", "click Brake", "show"));
		var shown = Run ("slide Accelerator 1", "wait 5", "click Brake", "wait 5", "show");
		Assert.Contains ("Speed \"0 km/h\"", shown);
		Assert.Contains ("Lever lever down", shown);
		Assert.Contains ("Accelerator 0", shown);
		Assert.Contains ("Lever lever up", Run ("click ReleaseBrake", "show"));
	}

	[Fact]
	public void CameraSwitchesAndHornSoundsUnlessSoundIsOff () {
		var shown = Play ("click Camera", "show", "click Horn");
		Assert.Contains ("Cockpit", shown);
		Assert.Contains ("sound: horn", shown);
		Assert.DoesNotContain ("Cockpit", Run ("click Camera", "show"));
		// The new Runner returns to the main menu without clearing PlayerPrefs, so the sound
		// setting turned off here carries into the next game.
		runner = new Runner ();
		Run ("click Settings", "click Sound", "click CloseSettings");
		Assert.DoesNotContain ("sound: horn", Play ("click Horn"));
	}

	[Fact]
	public void PauseShowsTheFiguresAndResumes () {
		var playing = Play ("wait 3", "show");
		var shown = Run ("click Pause", "show");
		Assert.Contains ("ad: paused", shown);
		Assert.Equal (Value (playing, "Passengers"), Value (shown, "PassengersStat"));
		Assert.Equal (Value (playing, "Distance"), Value (shown, "DistanceStat"));
		Assert.Contains ("GamePlayPanel", Run ("key Escape", "show"));
		Assert.Contains ("PausePanel", Run ("key Escape", "show"));
		Assert.DoesNotContain ("StatsPanel", Run ("click Resume", "show"));
	}

	[Theory]
	[InlineData (1, "LevelClearPanel")]
	[InlineData (5, "LastLevelPanel")]
	public void StoppingAtTheStationClearsTheLevel (int level, string panel) {
		// Level5 is unlocked so it can be clicked. The last level shows LastLevelPanel, and
		// Math.Min keeps the expected next button at Level5.
		PlayerPrefs.SetString ("level5Unlocked", "true");
		var shown = Run ("click Play", "click Level" + level, "click Skip", "wait 3", "click Door", "slide Accelerator 1", "wait 63", "slide Accelerator 0", "wait 13", "show");
		Assert.Contains ("ad: cleared", shown);
		Assert.Contains (panel, shown);
		Assert.Contains ("Level" + Math.Min (level + 1, 5), Run ("click Next", "show"));
	}

	[Theory]
	[InlineData ("slide Accelerator 1", "click Restart", "StartDemo")]
	[InlineData ("show", "click Menu", "Level1")]
	public void RunningPastOrOutOfTimeEndsTheGame (string drive, string button, string loaded) {
		// With drive set to show, the train never moves and the 120 seconds run out; at full
		// throttle it runs past the station. Both end on the game over panel.
		var shown = Play ("wait 3", "click Door", drive, "wait 120", "show");
		Assert.Contains ("GameOverPanel", shown);
		Assert.Contains ("StatsPanel", shown);
		Assert.Contains ("ad: failed", shown);
		Assert.Equal (0, Time.timeScale);
		Assert.Contains (loaded, Run (button, "show"));
	}

	[Fact]
	public void CarsComeTowardTheMovingTrain () {
		// Car1 still stands at its built z = 60 while the train has not moved.
		Assert.Equal ("z=60", Value (Play ("wait 3", "click Door", "show"), "Car1"));
		var shown = Run ("slide Accelerator 1", "wait 4", "show");
		Assert.True (float.Parse (Value (shown, "Car1").Substring (2)) > 800);
		Assert.True (float.Parse (Value (shown, "Car2").Substring (2)) < 200);
	}

	[Fact]
	public void SignalBlinks () {
		var shown = Play ("wait 0.5", "show", "wait 0.5", "show", "wait 0.5", "show");
		// Substring(7) drops Signal and its space. Readings half a second apart alternate red,
		// green, red.
		Assert.Equal (["RGBA(1, 0, 0, 1)", "RGBA(0, 1, 0, 1)", "RGBA(1, 0, 0, 1)"], shown.Where (l => l.StartsWith ("Signal ")).Select (l => l.Substring (7)));
	}
}
