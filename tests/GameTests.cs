/*
 * Drives the example's scenes through typed commands and checks either the screen text or the
 * engine's objects. Load resets the time scale, tilt and quit flag and starts a scene. Run
 * requires every command to be accepted and returns what Show prints afterwards. Get reads
 * Engine.objects directly for the first component of a type, and Crash uses it to put a spawned
 * enemy car onto the player car. Time.time is never reset, so it carries over from test to test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// the engine's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, through the example's scenes and typed commands.
public class GameTests
{
	static string Load(string scene, params string[] commands)
	{
		// Scenes.Start resets none of these, so a pause, tilt or quit left by an earlier test
		// would otherwise carry over.
		Time.timeScale = 1;
		Input.acceleration = default;
		Application.quit = false;
		Scenes.Start(scene);
		return Run(commands);
	}

	static string Run(params string[] commands)
	{
		foreach (var command in commands) Assert.True(Scenes.Run(command));
		return Scenes.Show();
	}

	/// <summary>
	/// Returns the first match in object order, inactive objects included, or null when there is
	/// none, which makes X throw.
	/// </summary>
	static T Get<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	static float X<T>() where T : Component => Get<T>().transform.position.x;

	// drives the first enemy car onto the player car
	static string Crash()
	{
		while (Get<EnemyCar>() == null) Run("wait 0.1");
		// The loop above polls in 0.1 s steps until the spawner has made a car. Equal centres make
		// the boxes overlap, so the collision messages fire in the next frame's collision pass.
		Get<EnemyCar>().transform.position = Get<CarController>().transform.position;
		return Run("wait 0.1");
	}

	[Fact]
	public void InstructionsTypeOneCharacterAtATime()
	{
		Load("Title", "wait 0.5");
		var text = Get<AutoText>().GetComponent<Text>();
		var part = text.text;
		Run("wait 10");
		Assert.InRange(part.Length, 2, 20);
		Assert.StartsWith(part, text.text);
		Assert.StartsWith("Use the accelerometer sensor to dodge", text.text);
		Assert.EndsWith("Tap to play...", text.text);
	}

	[Fact]
	public void ClockShowsScaledRunTimeAsMinutesAndSeconds()
	{
		Load("Title");
		// 125.4 s is 2 min 5.4 s, shown as 02:05. After back pauses the game, 5 s of waiting still
		// shows 02:05 because the clock counts scaled time.
		AutoText.timer = 125.4f;
		Assert.Contains("clock 02:05", Run("wait 0.1"));
		Assert.Contains("clock 02:05", Run("back", "wait 5"));
	}

	[Fact]
	public void IntroCarSteersByTiltOutsideDeadZoneWithinRoad()
	{
		Load("Title", "tilt 0.5", "wait 0.3");
		Assert.Equal(1.5, X<Introcar>(), 2);
		Run("tilt 0.1", "wait 1");
		Assert.Equal(1.5, X<Introcar>(), 2);
		Run("tilt -0.5", "wait 2");
		Assert.Equal(-2.44, X<Introcar>(), 2);
	}

	[Fact]
	public void BackKeyShowsExitPromptWithNoAndYes()
	{
		Assert.Contains("canvas Exit prompt", Load("Title", "back"));
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("canvas Exit prompt", Run("tap No"));
		Assert.Equal(1, Time.timeScale);
		Run("back", "tap Yes");
		Assert.True(Application.quit);
	}

	[Fact]
	public void TapToPlayLoadsLevelWithTimeRunning()
	{
		Load("Title", "back", "tap Play");
		Assert.Equal("Level1", SceneManager.current);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayerCarSteersByTiltWithEngineSound()
	{
		var screen = Load("Level1", "tilt -0.5", "wait 0.3");
		Assert.Equal(-1.5, X<CarController>(), 2);
		Assert.Contains("sound carSound", screen);
		Run("tilt -0.1", "wait 0.3");
		Assert.Equal(-1.5, X<CarController>(), 2);
		Run("tilt 1", "wait 1.2");
		Assert.Equal(2.44, X<CarController>(), 2);
	}

	[Fact]
	public void EnemyCarsSpawnDriveDownAndAreRemoved()
	{
		Load("Level1");
		// An inactive player gets no script calls and no collisions, so no crash ends the game
		// while cars spawn and leave.
		Get<CarController>().gameObject.SetActive(false);
		Run("wait 1.1");
		var first = Get<EnemyCar>().gameObject;
		Assert.InRange(first.transform.position.y, 5, 6);
		Run("wait 10");
		Assert.DoesNotContain(first, Engine.objects);
		var cars = Engine.objects.Where(o => o.GetComponent<EnemyCar>() != null).ToList();
		Assert.All(cars, c => Assert.InRange(c.transform.position.x, -2.44f, 2.44f));
		// The box at y -7 catches a car once it is below -6, so -6.5 leaves a margin below that
		// contact line.
		Assert.All(cars, c => Assert.InRange(c.transform.position.y, -6.5f, 6));
	}

	[Fact]
	public void RoadScrollsWithTime()
	{
		Load("Level1", "wait 1");
		var offset = Get<track>().GetComponent<Renderer>().material.mainTextureOffset;
		Assert.Equal(0, offset.x);
		// Time.time carries over from earlier tests, so the offset is compared with it rather than
		// with 1.
		Assert.Equal(Time.time, offset.y);
	}

	[Fact]
	public void ScoresRiseAfterOneSecondThenEveryPointNineWhileTimeRuns()
	{
		// Points come at 1.0 s and then every 0.9 s: 0 at 0.9 s, 1 at 1.5 s, 2 at 2.4 s. The next
		// would come at 2.8 s, but back pauses time first.
		Assert.Contains("text Score: 0", Load("Level1", "wait 0.9"));
		Assert.Contains("text Score: 1", Run("wait 0.6"));
		Run("wait 0.9");
		var ui = Get<Ui>();
		Assert.Equal("Final Score: 2", ui.finalscore.text);
		Run("back", "wait 3");
		Assert.Equal("Score: 2", ui.scoreText.text);
	}

	[Fact]
	public void HighScoreIsShownSavedAndCheeredOnlyWhenBeaten()
	{
		// PlayerPrefs reads the file only once, so deleting it clears no stored value. Setting the
		// key gives a known best, and the file comes back only if the game saves.
		File.Delete("playerprefs.txt");
		PlayerPrefs.SetInt("HighScore", 1);
		Load("Level1", "wait 2.5");
		Assert.Contains("HighScore=2", File.ReadAllText("playerprefs.txt"));
		Assert.Contains("text  New High Score: 3", Crash());
		Assert.DoesNotContain("sound highscore", Run("wait 2"));
		var screen = Run("wait 1");
		Assert.Contains("sound highscore", screen);
		Assert.DoesNotContain("sound carSound", screen);

		// a tie is no new best
		PlayerPrefs.SetInt("HighScore", 3);
		Load("Level1", "wait 2.5");
		Assert.DoesNotContain("New High Score", Crash());
		Assert.DoesNotContain("sound highscore", Run("wait 3"));
	}

	[Fact]
	public void CrashEndsTheGameWithFinalScore()
	{
		Load("Level1", "wait 1.5");
		var car = Get<CarController>().gameObject;
		var screen = Crash();
		Assert.DoesNotContain(car, Engine.objects);
		Assert.Contains("sound gameover", screen);
		Assert.DoesNotContain("sound carSound", screen);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("canvas Game over", screen);
		Assert.Contains("text Final Score: 2", screen);
	}

	[Fact]
	public void MenuPausesAndResumes()
	{
		var screen = Load("Level1", "wait 0.5", "tap Menu");
		Assert.Contains("canvas Menu", screen);
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("sound carSound", screen);
		// GetMethod matches names case-sensitively, so the command must be the lowercase resume.
		screen = Run("tap resume");
		Assert.DoesNotContain("canvas Menu", screen);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("sound carSound", screen);
	}

	[Fact]
	public void MenuButtonsGoToTitleRestartAndExit()
	{
		Load("Level1", "tap Menu", "tap Title");
		Assert.Equal("Title", SceneManager.current);
		Assert.Equal(1, Time.timeScale);
		Load("Level1", "tap Menu");
		var ui = Get<Ui>();
		Run("tap Play");
		// Play reloads Level1, so a different Ui instance shows that the scene was rebuilt.
		Assert.NotSame(ui, Get<Ui>());
		Assert.Equal(1, Time.timeScale);
		Run("tap Exit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void BackKeyInGameShowsExitPromptAndSilencesEngine()
	{
		var screen = Load("Level1", "wait 0.5", "back");
		Assert.Contains("canvas Exit prompt", screen);
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("sound carSound", screen);
	}
}
