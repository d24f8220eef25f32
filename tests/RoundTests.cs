/*
 * Exercises the round through its HUD touches and clicks, pause keys, crashes and online-score
 * coroutines, using the Play, Program and Engine helpers. Results are read from GameControl
 * statics, Time.timeScale, AudioListener.pause, PlayerPrefs keys and the drawn GUI contents. Some
 * tests load scenes by index: 0 is reached from the menu button, 1 after a restart, and 2 is
 * loaded to start a ride.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The HUD and its controls, pausing, the crash and game over, and the online scores.</summary>
public class RoundTests
{
	/// <summary>
	/// Shortcut to the GameControl singleton.
	/// </summary>
	static GameControl Game { get { return GameControl.GetInstance(); } }

	[Fact]
	public void BoostAndBrakeAreHeldByTouchAndLetGoOnRelease()
	{
		Play.Ride();
		Program.Speed(50);
		// Boost sets Speed 150, and one frame at speed 50 adds 21 to the score. Release returns
		// Speed to 80 and leaves the bike's z velocity at −1.
		Play.Touch("Boost");
		Assert.True(GameControl.isBoosted);
		Assert.Equal(150, Game.Speed);
		int score = GameControl.score;
		Play.Frames(1);
		Assert.Equal(score + 21, GameControl.score);
		Assert.True(Play.Rider.boostL.activeSelf && Play.Rider.boostR.activeSelf);
		Assert.NotNull(Play.Shown("BoostPressed"));
		Play.Release();
		Play.Frames(1);
		Assert.False(GameControl.isBoosted);
		Assert.False(Play.Rider.boostL.activeSelf);
		Assert.Equal(80, Game.Speed);
		Assert.Equal(-1, Play.Bike.GetComponent<Rigidbody>().velocity.z);

		// Holding the brake sets Speed 0 and blocks boost. Releasing it restores 80 and a z
		// velocity of 1.
		Play.Touch("Break");
		Assert.True(GameGUI.isBreaked);
		Assert.Equal(0, Game.Speed);
		Play.Touch("Boost");
		Assert.False(GameControl.isBoosted);
		Assert.NotNull(Play.Shown("BreakPressed"));
		Play.Release();
		Assert.False(GameGUI.isBreaked);
		Assert.Equal(80, Game.Speed);
		Assert.Equal(1, Play.Bike.GetComponent<Rigidbody>().velocity.z);
	}

	[Fact]
	public void HudShowsScoreCoinsAndTheSpeedOnTheNeedle()
	{
		Play.Ride();
		Program.Speed(80);
		Play.Frames(30);
		GameControl.coins = 4;
		Play.Frames(1);
		// The first four drawn items are the two HUD images, the score and the coin count. The
		// needle is at 0 at speed 80 and −120 at speed 0.
		Assert.Equal(new[] { "HUD1", "HUD2", GameControl.score.ToString(), "4" }, Play.Contents().Take(4));
		Assert.Equal(0, Play.Shown("Needle").rotation);
		Program.Speed(0);
		Play.Frames(1);
		Assert.Equal(-120, Play.Shown("Needle").rotation);
	}

	[Fact]
	public void BoostBarFillsGreenThenBrownThenStaysRed()
	{
		Play.Ride();
		Play.Touch("Boost");
		// Seeded with the colour before the first frame, so there are 301 entries: 112 green, 112
		// brown, then 77 red. After release, the green bar is drawn 0.29 * 720 = 208.8 high.
		var colours = new System.Collections.Generic.List<string> { "barGreen" };
		for (int i = 0; i < 300; i++)
		{
			Play.Frames(1);
			colours.Add(Play.Contents().First(c => c == "barGreen" || c == "BarBrown" || c == "BarRed"));
		}
		Assert.Equal(Enumerable.Repeat("barGreen", 112).Concat(Enumerable.Repeat("BarBrown", 112)).Concat(Enumerable.Repeat("BarRed", 77)), colours);
		Play.Release();
		Assert.Equal(0.29f * 720, Engine.drawn.First(d => d.content == "barGreen").rect.height, 2);
	}

	[Fact]
	public void CameraButtonCyclesThreeViews()
	{
		Play.Ride();
		CameraSmoothFollow view = GameObject.Find("Camera").GetComponent<CameraSmoothFollow>();
		// Each click moves to the next of three (height, distance, shift) views. A fourth click
		// returns to the first, and after 300 frames the camera sits 14 above and 10 behind the
		// bike.
		foreach (var (height, distance, shift) in new[] { (14f, 10f, 0f), (3.5f, -0.6f, 50f), (5f, 10f, 0f) })
		{
			Play.Click("Camera");
			Assert.Equal((height, distance, shift), (view.height, view.distance, view.TransformPosZ));
		}
		Play.Click("Camera");
		Play.Frames(300);
		Assert.Equal(Play.Bike.transform.position.y + 14, view.transform.position.y, 1);
		Assert.Equal(Play.Bike.transform.position.z - 10, view.transform.position.z, 1);
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilResumeAndOffersMenuAndRestart()
	{
		Play.Ride();
		Program.Speed(50);
		// Pausing zeroes timeScale and pauses audio, so score and bike z stay fixed over 30
		// frames. The Pause button is hidden until ResumeOff is clicked.
		Play.Click("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		int score = GameControl.score;
		float z = Play.Bike.transform.position.z;
		Play.Frames(30);
		Assert.Equal(score, GameControl.score);
		Assert.Equal(z, Play.Bike.transform.position.z);
		Assert.Null(Play.Shown("Pause"));
		Play.Click("ResumeOff");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);

		Play.Key(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Play.Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Play.Click("Pause");
		Play.Frames(1);
		// Restart loads scene 1 with the score reset. From scene 2, Menu loads scene 0 and
		// restores timeScale 1.
		Play.Click("RestartOff");
		Assert.Equal(1, Engine.scene);
		Assert.Equal(0, GameControl.score);

		Play.Load(2);
		Play.Key(KeyCode.Escape);
		Play.Click("MenuOff");
		Assert.Equal(0, Engine.scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MutedGameStaysMutedAfterResume()
	{
		Play.Start();
		// Sound muted from the menu stays paused after a pause and resume by Escape.
		Play.Click("btnSound");
		Play.Load(2);
		Play.Key(KeyCode.Escape);
		Play.Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.True(AudioListener.pause);
	}

	/// <summary>Crashes the bike at rest into the nearest vehicle and waits for the game-over dialog.</summary>
	static void Crash()
	{
		Play.Frames(10);
		Program.Hit("Collider1");
		// 130 frames is enough for the game-over dialog, which is absent 101 frames after the hit
		// and shown by 131.
		Play.Frames(130);
	}

	[Fact]
	public void CrashSwapsRiderForRagdollAndGameOverAddsTheRound()
	{
		Play.Ride();
		GameControl.coins = 3;
		Play.Frames(10);
		Program.Hit("Collider1");
		Assert.True(Game.isCrashed);
		// The crash activates one ragdoll and the camera follows it. A frame later, the bike has
		// lost PlayerBike_Script and its character is hidden.
		GameObject ragdoll = Play.Active("OutLawBikerRagdoll(Clone)").Single();
		Assert.Same(ragdoll.transform, GameObject.Find("Camera").GetComponent<CameraSmoothFollow>().target);
		Play.Frames(1);
		Assert.Null(Play.Bike.GetComponent<PlayerBike_Script>());
		Assert.False(Play.Bike.transform.Find("character").gameObject.activeSelf);
		Play.Frames(100);
		Assert.Null(Play.Shown("GameOverBg"));
		Play.Frames(30);
		int score = GameControl.score;
		Assert.Equal(0, Time.timeScale);
		// The dialog stops time and lists coins, current score and top score before the Menu and
		// Restart buttons. Menu saves the coins and best score and zeroes both counters.
		Assert.Equal(new[] { "GameOverBg", "Coins Collected : 3", "Current Score : " + score, "Your's Top Score : " + score, "MenuOff", "RestartOff" }, Play.Contents().Take(6));
		Play.Click("MenuOff");
		Assert.Equal(0, Engine.scene);
		Assert.Equal(3, PlayerPrefs.GetInt(GameControl.COINS_KEY));
		Assert.Equal(score, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
		Assert.Equal(0, GameControl.score + GameControl.coins);
	}

	[Fact]
	public void MovingRagdollEndsTheRoundAfterTenSeconds()
	{
		Play.Ride();
		Program.Speed(60);
		Play.Frames(10);
		Program.Hit("Collider1");
		// With the bike at speed 60, the dialog is still absent 590 frames after the hit and shown
		// by 605.
		Play.Frames(590);
		Assert.Null(Play.Shown("GameOverBg"));
		Play.Frames(15);
		Assert.NotNull(Play.Shown("GameOverBg"));
	}

	[Fact]
	public void GameOverKeepsTheBestScoreAndAddsCoinsOnce()
	{
		// Runs with no stored best, with a best below the round's score, and with one above it.
		// When best is null, best > score is false, so top is the round's score.
		foreach (int? best in new int?[] { null, 200, 5000 })
		{
			Play.Start();
			PlayerPrefs.SetString(GameControl.FIRST_START_KEY, "false");
			PlayerPrefs.SetInt(GameControl.COINS_KEY, 100);
			if (best != null)
				PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, best.Value);
			Play.Load(2);
			GameControl.score = 300;
			GameControl.coins = 7;
			Crash();
			int score = GameControl.score;
			int top = best > score ? best.Value : score;
			Assert.NotNull(Play.Shown("Your's Top Score : " + top));
			Play.Click("RestartOff");
			Play.Frames(5);
			Assert.Equal(1, Engine.scene);
			Assert.Equal(top, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
			// The stored 100 coins plus the round's 7 give 107 after the restart, counted once.
			Assert.Equal(107, PlayerPrefs.GetInt(GameControl.COINS_KEY));
		}
	}

	[Fact]
	public void OnlineScoresCreatePlayersSendScoresAndReadTheBest()
	{
		Play.Ride();
		GameGUI gui = GameObject.Find("GameGUI").GetComponent<GameGUI>();
		gui.StartCoroutine("GetBestScore");
		Play.Frames(2);
		// Before any player exists, reading the best score stores nothing under
		// GAME_BESTSCORE_KEY.
		Assert.False(PlayerPrefs.HasKey(GameControl.GAME_BESTSCORE_KEY));

		foreach (var (name, score) in new[] { ("Ann", 1234), ("Bob", 99) })
		{
			GameControl.score = score;
			gui.StartCoroutine("CreatePlayer", name);
			Play.Frames(2);
			gui.StartCoroutine("SendScore", name);
			Play.Frames(2);
		}
		Assert.Equal(1, PlayerPrefs.GetInt(GameControl.PLAYER_EXISTS_KEY));
		gui.StartCoroutine("CreatePlayer", "Ann");
		Play.Frames(2);
		// Creating a name that already exists sets the private lblString message, read here
		// through reflection.
		Assert.Equal("Ann already exists enter another name.", typeof(GameGUI).GetField("lblString", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gui));
		gui.StartCoroutine("GetBestScore");
		Play.Frames(2);
		Assert.Equal("Ann", PlayerPrefs.GetString(GameControl.GAME_BESTSCORED_PLAYER_KEY));
		Assert.Equal(1234, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
		Assert.Equal(Network.player.ipAddress != "0.0.0.0", gui.CheckInternet());
	}
}
