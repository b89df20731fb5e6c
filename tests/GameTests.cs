/*
 * Drives the game the way the start does: each test builds a fresh scene, sends button names to
 * GameController's object and to MainGame, runs frames on Host and checks positions, tilts, sprite
 * alpha, score text, saved PlayerPrefs and the sound and share lines printed to the console. The
 * constructor undoes every piece of static state that one test can leave for the next, in the
 * game's classes and in the engine classes, before the scene is built.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the game and the engine stand-in hold static state.
public class GameTests {
	Scene s;
	/// <summary>
	/// Collects everything printed: AudioSource prints a line per sound and EasySDK prints each
	/// share.
	/// </summary>
	StringWriter output = new StringWriter();

	// Each test starts from a fresh scene, with nothing saved.
	public GameTests() {
		// All, not just unkept objects, so the music singletons kept by DontDestroyOnLoad are
		// rebuilt too.
		Host.Clear(true);
		PlayerPrefs.DeleteAll();
		// Nulls PlayerPrefsController's private static instance field, so the next Instance access
		// does not reuse one built against another test's prefs.
		typeof(PlayerPrefsController).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// A test that pauses leaves timeScale at 0, and one that raises the score leaves a higher
		// speed.
		Time.timeScale = 1;
		MainGameController.score = 0;
		MainGameController.isgameover = MainGameController.ispause = MainGameController.isgo = false;
		Enemy.speed = 400;
		Enemy.isrecycle = false;
		Console.SetOut(output);
		s = Scene.Build();
	}

	/// <summary>
	/// Both receivers, as in Program; SendMessage reaches only live behaviours, so MainGame's
	/// handlers answer only while it is active.
	/// </summary>
	void Press(string button) {
		s.Game.gameObject.SendMessage(button);
		s.Game.MainGame.SendMessage(button);
	}

	// Opens the game and lets its restart finish, before OverLine's first random spawn.
	void Play() {
		Press("StartGame");
		// 0.1 s is 6 frames, since Run rounds seconds times 60.
		Host.Run(0.1f);
	}

	static float Volume(Component c) { return c.GetComponent<AudioSource>().volume; }
	static float Tilt(GameObject o) { return o.transform.rotation.eulerAngles.z; }
	/// <summary>
	/// Inactive objects are skipped, so recycled obstacles and the prefabs are not counted.
	/// </summary>
	static Enemy[] Falling() { return UnityEngine.Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().ToArray(); }

	[Theory]
	[InlineData(AudioState.turnOn, "声音开", 0.5f)]
	[InlineData(AudioState.turnOff, "声音关", 0f)]
	public void TitlePlaysMusicAndShowsSavedSoundState(AudioState saved, string icon, float volume) {
		// Saved before the first frame, in which every behaviour's Start runs.
		PlayerPrefs.SetInt("TwoCars_BGMusicState", (int)saved);
		Host.Run(1 / 60f);
		Assert.Contains("sound music at volume " + volume, output.ToString());
		Assert.Equal(icon, s.Game.musicpic.GetComponent<tk2dSlicedSprite>().spriteName);
	}

	[Fact]
	public void StartButtonShowsInstructionsWithDemo() {
		Press("StartButton");
		Assert.True(s.Game.WayScene.activeSelf);
		Assert.False(s.Game.TitleScene.activeSelf);
		Host.Run(0.5f);
		// Half a second after the press the demo is tilted and half faded; by 1.1 s it has reached
		// x -85 and faded out.
		Assert.Equal(-30, Tilt(s.Demo.gameObject), 1);
		Assert.InRange(s.Demo.GetComponent<tk2dBaseSprite>().color.a, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.Equal("0", s.Demo.score.text);
		Assert.Equal(-85, s.Demo.transform.position.x, 1);
		Assert.Equal(-280, s.Demo.transform.position.y, 1);
		Assert.Equal(0, s.Demo.GetComponent<tk2dBaseSprite>().color.a, 2);
	}

	[Fact]
	public void StartGameResetsAndStartsSpawning() {
		MainGameController.score = 3;
		MainGameController.isgameover = true;
		s.Main.Car1.transform.position = new Vector3(-90, -280, 0);
		Play();
		Assert.True(s.Game.MainGame.activeSelf);
		Assert.False(s.Game.TitleScene.activeSelf);
		Assert.Equal(0, MainGameController.score);
		Assert.False(MainGameController.isgameover);
		Assert.Equal(-270, s.Main.Car1.transform.position.x);
		Host.Run(1.5f);
		Enemy[] falling = Falling();
		// 1.5 s later two obstacles fall, one on each side of the road.
		Assert.Equal(2, falling.Length);
		Assert.Contains(falling, e => e.transform.position.x < 0);
		Assert.Contains(falling, e => e.transform.position.x > 0);
	}

	[Fact]
	public void ColorchangeFadesIntoGameAndIgnoresSecondPress() {
		Press("StartButton");
		Press("colorchange");
		Assert.True(s.Game.MainGame.activeSelf);
		Host.Run(0.3f);
		// Second press mid-fade; the alpha check 0.5 s after the first press expects this press to
		// have changed nothing.
		Press("colorchange");
		Host.Run(0.2f);
		Assert.Equal(0.5f, s.Game.WayScene.GetComponent<tk2dBaseSprite>().color.a, 2);
		Host.Run(0.2f);
		Assert.False(s.Game.WayScene.activeSelf);
		Assert.True(s.Game.MainGame.activeSelf);
	}

	[Fact]
	public void CarsChangeLanesWithTilt() {
		Play();
		Press("LeftButton");
		Press("RightButton");
		Host.Run(0.3f);
		// 0.3 s into the change the cars tilt toward their moves; by 1.1 s they stand level in the
		// inner lanes, and a second press takes them back out.
		Assert.Equal(-30, Tilt(s.Main.Car1), 1);
		Assert.Equal(30, Tilt(s.Main.Car2), 1);
		Host.Run(0.8f);
		Assert.Equal(-90, s.Main.Car1.transform.position.x, 1);
		Assert.Equal(90, s.Main.Car2.transform.position.x, 1);
		Assert.Equal(0, Tilt(s.Main.Car1), 1);
		Press("LeftButton");
		Press("RightButton");
		Host.Run(1.1f);
		Assert.Equal(-270, s.Main.Car1.transform.position.x, 1);
		Assert.Equal(270, s.Main.Car2.transform.position.x, 1);
	}

	[Fact]
	public void SteeringIgnoredWhilePausedAndAfterGameOver() {
		Play();
		Press("PauseButton");
		Press("LeftButton");
		// Presses during the pause and after game over are both expected to leave each car in its
		// outer lane.
		Press("ContinueButton");
		MainGameController.isgameover = true;
		Press("RightButton");
		Host.Run(1.1f);
		Assert.Equal(-270, s.Main.Car1.transform.position.x);
		Assert.Equal(270, s.Main.Car2.transform.position.x);
	}

	[Fact]
	public void ObstaclesFallAndReturnToPool() {
		Play();
		Enemy square = s.Line.bf.Spawn(new Vector3(-90, -600, 0));
		Host.Run(1 / 60f);
		// The test expects a fall proportional to Enemy.speed: 8 per frame at 400, 10 at 500.
		Assert.Equal(-608, square.transform.position.y, 1);
		Host.Run(0.25f);
		// Below the bottom it is recycled, so the next Spawn hands back the same component from
		// the pool.
		Assert.False(square.gameObject.activeSelf);
		Assert.Same(square, s.Line.bf.Spawn(new Vector3(-90, 0, 0)));
		MainGameController.score = 5;
		Host.Run(1 / 60f);
		// A score of 5 raises speed from 400 to 500.
		Assert.Equal(500, Enemy.speed);
		Assert.Equal(-10, square.transform.position.y, 1);
	}

	[Fact]
	public void CarScoresCircleAndCrashesIntoSquare() {
		Play();
		// Dropped into Car1's lane, so within half a second it touches Car1, scores one and goes
		// back to its pool.
		Enemy circle = s.Line.by.Spawn(new Vector3(-270, 0, 0));
		Host.Run(0.5f);
		Assert.Equal(1, MainGameController.score);
		Assert.False(circle.gameObject.activeSelf);
		Assert.False(MainGameController.isgameover);
		s.Line.rf.Spawn(new Vector3(270, 0, 0));
		Host.Run(0.5f);
		Assert.True(MainGameController.isgameover);
		Host.Run(1.1f);
		Assert.True(s.Main.EndingMenu.activeSelf);
	}

	[Theory]
	[InlineData(3, 2, 3)]
	[InlineData(3, 4, 4)]
	public void MissedCircleEndsGame(int saved, int score, int top) {
		PlayerPrefs.SetInt("twocars_topscore", saved);
		Play();
		MainGameController.score = score;
		s.Line.ry.Spawn(new Vector3(90, -300, 0));
		while (!MainGameController.isgameover) Host.Run(1 / 60f);
		Assert.Contains("sound die at volume 0.5", output.ToString());
		Host.Run(0.25f);
		// y3 is the missed circle's lane (x 90): its marker drops to z -1 while the others stay at
		// 2, and all are back at 2 by the time the ending menu shows.
		Assert.Equal(-1, s.Line.y3.transform.position.z);
		Assert.Equal(2, s.Line.y1.transform.position.z);
		Assert.False(s.Main.EndingMenu.activeSelf);
		Host.Run(0.8f);
		Assert.Equal(2, s.Line.y3.transform.position.z);
		Assert.True(s.Main.EndingMenu.activeSelf);
		// The shown and saved top is the larger of saved and score: 3 and 2 give 3, 3 and 4 give
		// 4.
		Assert.Equal("" + top, s.Main.TopScore.text);
		Assert.Equal(top, PlayerPrefs.GetInt("twocars_topscore"));
	}

	[Fact]
	public void PauseFreezesAndContinueResumesAtSpeedForScore() {
		Play();
		Enemy square = s.Line.bf.Spawn(new Vector3(-90, 300, 0));
		Press("PauseButton");
		Host.Run(0.5f);
		Assert.True(s.Main.PauseMenu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// At timeScale 0 Host's deltaTime is 0, so the square does not move.
		Assert.Equal(300, square.transform.position.y);
		Press("ContinueButton");
		Assert.Equal(1, Time.timeScale);
		// Continuing sets speed from the score: 400 at 0, 500 at 5.
		Assert.Equal(400, Enemy.speed);
		Assert.False(s.Main.PauseMenu.activeSelf);
		MainGameController.score = 5;
		Press("PauseButton");
		Press("ContinueButton");
		Assert.Equal(500, Enemy.speed);
	}

	[Fact]
	public void AgainRecyclesObstaclesAndResets() {
		Play();
		s.Line.by.Spawn(new Vector3(-90, 300, 0));
		s.Line.rf.Spawn(new Vector3(270, 300, 0));
		Press("LeftButton");
		// Car1 moves under the circle at x -90 while Car2 stays at x 270 under the square, which
		// ends the game.
		Host.Run(1.1f);
		MainGameController.score = 3;
		Host.Run(0.5f);
		Assert.True(MainGameController.isgameover);
		Press("AgainButton");
		Host.Run(0.1f);
		Assert.Empty(Falling());
		Assert.Equal(-270, s.Main.Car1.transform.position.x);
		Assert.Equal(0, Tilt(s.Main.Car1));
		Assert.Equal(0, MainGameController.score);
		Assert.False(MainGameController.isgameover);
		Assert.False(s.Main.EndingMenu.activeSelf);
		Assert.Equal(400, Enemy.speed);
		Press("LeftButton");
		Host.Run(1.1f);
		Assert.Equal(-90, s.Main.Car1.transform.position.x, 1);
	}

	[Fact]
	public void HomeReturnsToTitleAndRestoresTime() {
		Play();
		Press("PauseButton");
		Press("HomeButton");
		// The pause had left timeScale at 0.
		Assert.Equal(1, Time.timeScale);
		Assert.True(s.Game.TitleScene.activeSelf);
		Assert.False(s.Game.MainGame.activeSelf);
	}

	[Fact]
	public void SoundSwitchTogglesAndSavesBoth() {
		Host.Run(1 / 60f);
		Press("SoundSwitch");
		// The click is printed at 0.5, so it plays before the effects volume drops to 0.
		Assert.Contains("sound button_click at volume 0.5", output.ToString());
		Assert.Equal("声音关", s.Game.musicpic.GetComponent<tk2dSlicedSprite>().spriteName);
		Assert.Equal(0, Volume(BackgroundMusicController.Instance));
		Assert.Equal(0, Volume(EffectMusicController.Instance));
		Assert.Equal((int)AudioState.turnOff, PlayerPrefs.GetInt("TwoCars_BGMusicState"));
		Assert.Equal((int)AudioState.turnOff, PlayerPrefs.GetInt("TwoCars_SoundEffectState"));
		Press("SoundSwitch");
		Assert.Equal("声音开", s.Game.musicpic.GetComponent<tk2dSlicedSprite>().spriteName);
		Assert.Equal(0.5f, Volume(BackgroundMusicController.Instance));
		Assert.Equal(0.5f, Volume(EffectMusicController.Instance));
		Assert.Equal((int)AudioState.turnOn, PlayerPrefs.GetInt("TwoCars_SoundEffectState"));
	}

	[Fact]
	public void ShareButtonSharesSavedTopScore() {
		PlayerPrefs.SetInt("twocars_topscore", 7);
		Press("ShareButton");
		// The share text carries the saved top score, 7.
		Assert.Contains("我跑到了7的高分", output.ToString());
	}

	[Fact]
	public void PreferencesWriteDefaultsAndReviewOnlyTurnsOn() {
		PlayerPrefsController prefs = PlayerPrefsController.Instance;
		Assert.Equal(AudioState.turnOn, prefs.bgMusicState);
		Assert.True(PlayerPrefs.HasKey("TwoCars_BGMusicState"));
		Assert.True(PlayerPrefs.HasKey("TwoCars_SoundEffectState"));
		Assert.Equal((int)ReviewState.Off, PlayerPrefs.GetInt("TwoCars_ReviewState"));
		Assert.True(PlayerPrefs.HasKey("TwoCars_ReviewState"));
		// Called twice, the state ends On, so a second call does not turn it back Off.
		prefs.ChangeReviewState();
		prefs.ChangeReviewState();
		Assert.Equal(ReviewState.On, prefs.reviewState);
		Assert.Equal((int)ReviewState.On, PlayerPrefs.GetInt("TwoCars_ReviewState"));
	}
}
