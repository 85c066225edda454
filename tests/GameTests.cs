// One test for each thing the screen does, through the example's level and frames on a 1024x768 screen; the engine's state is static, so one class runs them in turn.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests step a level from Level.Build(1) through Level.Frame at 50 frames a second on a 1024x768
/// screen, then check the recorded draws, PlayerPrefs and Time.timeScale. xUnit makes a new
/// instance for each test, so the constructor resets the static engine state that would otherwise
/// carry over from the previous test. Run sets one pending click, then steps frames and swaps in
/// any newly loaded level.
/// </summary>
public class GameTests
{
	/// <summary>
	/// These are exact GUI.Draw lines after matrix scaling, so any change to the layout or the
	/// scaling changes them.
	/// </summary>
	const string Pause = "button pausebutton at -1.5,3.5 82.5x102", Home = "button homebutton at 640.5,484.5 111.5x119.5", TimesUp = "label \"Times Up\" at 435.5,110.5 204x139";
	game level;

	public GameTests()
	{
		Screen.width = 1024;
		Screen.height = 768;
		Time.timeScale = 1;
		Application.url = null;
		// Only these two keys are reset, so tests that check runads, Scorex or Scoret set those
		// keys first.
		foreach (var key in new[] { "Restart", "Outoftime" })
			PlayerPrefs.SetInt(key, 0);
		level = Level.Build(1);
	}

	void Run(int frames, (float, float)? click = null)
	{
		// Frame clears GUI.click after OnGUI, so the click reaches the first frame only.
		GUI.click = click;
		for (; frames > 0; frames--)
			level = Level.Frame(level);
	}

	static bool ControlsShown(game shown) => shown.accel.activeSelf || shown.brake.activeSelf || shown.brake2.activeSelf;

	[Fact]
	public void StartClearsTheEndStatesAndAsksForAds()
	{
		PlayerPrefs.SetInt("runads", 0);
		level.ispaused = level.gameover = level.levelcomplete = true;
		level.Start();
		Assert.False(level.ispaused || level.gameover || level.levelcomplete);
		Assert.Equal(1, PlayerPrefs.GetInt("runads"));
	}

	[Fact]
	public void ClockCountsDownInMinutesAndSecondsScaledToTheScreen()
	{
		level.timeLeft = 125.7f;
		Run(1);
		Assert.Equal(new[] { "label \"02:05\" at 908,7.5 50x50", Pause }, GUI.drawn);
		Run(50);
		Assert.Equal("label \"02:04\" at 908,7.5 50x50", GUI.drawn[0]);
		// 6000 seconds shows as 100:00, so the minutes do not wrap at 60.
		level.timeLeft = 6000;
		Run(1);
		Assert.Equal("100:00", level.FormatTime());
	}

	[Fact]
	public void PauseFreezesTheLevelAndOffersHomeAndMoreGames()
	{
		// The point (40,100) falls inside the pause button, which spans -1.5 to 81 across and 3.5
		// to 105.5 down.
		Run(1, (40, 100));
		Assert.True(level.ispaused);
		Assert.Equal(0, Time.timeScale);
		Run(50);
		Assert.Equal(new[] { "label \"01:30\" at 908,7.5 50x50", Pause, Home, "button moregamesbutton at 411,465 166.5x174" }, GUI.drawn);
		Run(1, (490, 550));
		Assert.EndsWith("id=com.example.moregames", Application.url);
		Run(1, (40, 100));
		Assert.False(level.ispaused);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, GUI.drawn.Count);
	}

	[Fact]
	public void HomeFromPauseLoadsTheMenuUnfrozen()
	{
		Run(1, (40, 100));
		// The point (700,540) falls inside the home button, which spans 640.5 to 752 across and
		// 484.5 to 604 down.
		Run(1, (700, 540));
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Run(50);
		// The menu level is freshly built with timeLeft 90, so 50 frames of 0.02 seconds leave 89.
		Assert.Equal(89, level.timeLeft, 0.01);
	}

	[Fact]
	public void OutOfTimeShowsTimesUpAndPlayAgainRestarts()
	{
		PlayerPrefs.SetInt("Scorex", 7);
		PlayerPrefs.SetInt("Scoret", 40);
		PlayerPrefs.SetInt("runads", 0);
		level.timeLeft = 0.01f;
		// The first frame takes 0.01 below zero, and the test expects timeLeft to stop at exactly
		// 0.
		Run(2);
		var ended = level;
		Assert.Equal(0, ended.timeLeft);
		Assert.True(ended.outOfTime);
		Assert.False(ControlsShown(ended));
		Assert.Equal(1, PlayerPrefs.GetInt("runads"));
		Assert.Contains(TimesUp, GUI.drawn);
		Assert.Contains("label \"7\" at 711,221 204x139", GUI.drawn);
		Assert.Contains("label \"40\" at 711,330.5 204x139", GUI.drawn);
		Assert.Contains(Home, GUI.drawn);
		Run(1, (280, 540));
		Assert.NotSame(ended, level);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Restart"));
	}

	[Fact]
	public void CrashSignalEndsTheLevelOnTheTimesUpScreen()
	{
		PlayerPrefs.SetInt("Outoftime", 1);
		Run(1);
		Assert.True(level.gameover);
		Assert.False(ControlsShown(level));
		Assert.Equal(0, PlayerPrefs.GetInt("Outoftime"));
		Assert.Contains(TimesUp, GUI.drawn);
		Run(1, (280, 540));
		Assert.Equal(1, PlayerPrefs.GetInt("Restart"));
	}

	[Fact]
	public void LevelCompleteShowsScoresAndPlayAgainDoesNotMarkARestart()
	{
		PlayerPrefs.SetInt("Scorex", 3);
		PlayerPrefs.SetInt("runads", 0);
		level.levelcomp();
		Run(51);
		var done = level;
		Assert.Equal(90, done.timeLeft);
		Assert.False(ControlsShown(done));
		Assert.Equal(1, PlayerPrefs.GetInt("runads"));
		Assert.Contains("label \"Great Level Complete\" at 236,110.5 204x139", GUI.drawn);
		Assert.Contains("label \"3\" at 711,221 204x139", GUI.drawn);
		Run(1, (280, 540));
		Assert.NotSame(done, level);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("Restart"));
	}

	[Fact]
	public void NextLevelLoadsTheMenuAfterTheDelay()
	{
		level.NextLevel();
		// 145 frames of 0.02 seconds is 2.9 seconds, which is under the timerDelay of 3, so level
		// 1 remains; the 10 further frames reach 3.1 seconds.
		Run(145);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(90, level.timeLeft);
		Run(10);
		Assert.Equal(0, Application.loadedLevel);
	}
}
