/*
 * Drives the menu scenes through Play, which resets the game, runs Engine frames and clicks or
 * touches the centre of drawn items, and checks what Engine recorded as drawn, the loaded scene
 * number, stored preferences and object rotations. Every test begins with Play.Start, and
 * GameControl, PlayerPrefs and Engine are static, so the tests rely on the assembly-wide setting
 * in Play that turns off parallel runs. Play.Click already runs the frame that handles the click;
 * tests that check what is drawn next usually run one more frame first. Scene 0 is the main menu,
 * 1 the bike selection and 2 the ride.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The splash bar, the main menu, the bike selection and the display bikes.</summary>
public class MenuTests
{
	/// <summary>
	/// Play.Start's own frame plus 239 makes 240 frames before the width is read, and 240 plus 362
	/// makes 602 before the bar must be gone.
	/// </summary>
	[Fact]
	public void SplashBarFillsWithTimeAndHidesWhenFull()
	{
		Play.Start();
		Play.Frames(239);
		// The expected width is 0.35 × 1280 × 0.4 = 179.2; precision 0 rounds both sides to whole
		// numbers, so any width that rounds to 179 passes.
		Assert.Equal(0.35f * 1280 * 0.4f, Play.Shown("progressBarFull").rect.width, 0);
		Play.Frames(362);
		Assert.Null(Play.Shown("progressBarFull"));
		Assert.Null(Play.Shown("progressBarEmpty"));
	}

	[Fact]
	public void PlayWaitsOneSecondShowsLoadingAndLoadsSelection()
	{
		Play.Start();
		Play.Click("btnPlay");
		int frames = 0;
		// The loop stops when the scene changes or after 100 frames, so a load that never happens
		// fails the range check instead of hanging the test; each pass first confirms Loading...
		// is not drawn yet.
		while (Engine.scene == 0 && frames < 100)
		{
			Assert.Null(Play.Shown("Loading..."));
			Play.Frames(1);
			frames++;
		}
		// Frames counted after the click's own frame must fall between 58 and 61, which leaves a
		// few frames of margin either way.
		Assert.InRange(frames, 58, 61);
		Assert.NotNull(Play.Shown("Loading..."));
		Assert.Equal(1, Engine.scene);
	}

	[Fact]
	public void SoundToggleSetsIconVolumeAndPauseAndMoreAppsOpensTheStore()
	{
		Play.Start();
		Play.Click("btnSound");
		Assert.False(GameControl.GetInstance().VolumeOn);
		Assert.True(AudioListener.pause);
		Play.Frames(1);
		Assert.NotNull(Play.Shown("btnSoundPressed"));
		Play.Click("btnSoundPressed");
		Assert.True(GameControl.GetInstance().VolumeOn);
		Assert.False(AudioListener.pause);

		// Console output is captured so the store link printed by the More Apps click can be
		// checked; finally puts the old writer back even if the click throws, so later tests still
		// write to the real console.
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Play.Click("btnMoreApps"); }
		finally { Console.SetOut(console); }
		Assert.Contains("Application.OpenURL(https://play.google.com/store/apps/developer", output.ToString());
		Assert.Equal(0, Engine.scene);
	}

	[Fact]
	public void EscapeOpensExitDialogWhoseNoClosesAndYesQuits()
	{
		Play.Start();
		Play.Key(KeyCode.Escape);
		// The range takes the first three drawn contents in order, so the dialog and its two
		// buttons must come before anything else drawn.
		Assert.Equal(new[] { "exitDialog", "btnYes", "btnNo" }, Play.Contents()[0..3]);
		Assert.Null(Play.Shown("btnPlay"));
		Play.Click("btnNo");
		Play.Frames(1);
		Assert.NotNull(Play.Shown("btnPlay"));
		Assert.Null(Play.Shown("exitDialog"));
		Assert.False(Engine.quit);
		// A second Escape opens the dialog again, and Yes sets Engine.quit within the click's own
		// frame.
		Play.Key(KeyCode.Escape);
		Play.Click("btnYes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TitleOpensAboutWindowAndBackClosesIt()
	{
		Play.Start();
		Assert.Null(Play.Shown("aboutus"));
		// Clicks a fixed screen point rather than a drawn item; unlike Play.Click, no frame
		// follows, so the test runs two frames itself.
		Engine.Click(640, 60);
		Play.Frames(2);
		Assert.NotNull(Play.Shown("aboutus"));
		Play.Click("BackOff");
		Play.Frames(1);
		Assert.Null(Play.Shown("aboutus"));
		Assert.Equal(0, Engine.scene);
	}

	[Fact]
	public void SelectionShowsCoinsLocksShortBikesAndStarts()
	{
		Play.Start();
		Play.Load(1);
		// Loading the selection the first time stores FIRST_START_KEY as "false" and stores a coin
		// count.
		Assert.Equal("false", PlayerPrefs.GetString(GameControl.FIRST_START_KEY));
		Assert.True(PlayerPrefs.HasKey(GameControl.COINS_KEY));
		Assert.NotNull(Play.Shown("Gang Bike"));
		Play.Frames(10);
		// Precision 1 compares both values rounded to one decimal, so the plate's yaw must round
		// to 5.5 after Load's frame plus 10.
		Assert.Equal(5.5f, GameObject.Find("plate").transform.eulerAngles.y, 1);

		// With a fresh game's coins, the next bike after GangBike is locked: its unlock text and
		// Locked are drawn, and no Start button is.
		Play.Click("NextOff");
		Play.Frames(1);
		Assert.NotNull(Play.Shown("Get 1000 Coins to unlock this Bike"));
		Assert.NotNull(Play.Shown("Locked"));
		Assert.Null(Play.Shown("StartOff"));
		Play.Click("PrevOff");
		Play.Frames(1);
		Assert.Equal("GangBike", GameControl.PlayerBike);
		Play.Click("StartOff");
		Assert.Equal(2, Engine.scene);
		Assert.NotNull(GameObject.Find("GangBike").GetComponent<PlayerBike_Script>());

		Play.Load(1);
		Play.Click("BackOff");
		Assert.Equal(0, Engine.scene);
	}

	[Fact]
	public void StoredCoinsUnlockDirtAtOneThousandAndSuperAtTwoThousand()
	{
		// Each pass restarts the game, marks it as not the first start and stores the coins under
		// test before the selection loads. The pairs 999/1000 and 1999/2000 set the thresholds:
		// 1000 coins unlock the second bike and 2000 the third, each value included.
		foreach (int coins in new[] { 999, 1000, 1999, 2000 })
		{
			Play.Start();
			PlayerPrefs.SetString(GameControl.FIRST_START_KEY, "false");
			PlayerPrefs.SetInt(GameControl.COINS_KEY, coins);
			Play.Load(1);
			Assert.NotNull(Play.Shown(coins.ToString()));
			Play.Click("NextOff");
			Play.Frames(1);
			Assert.Equal(coins >= 1000, Play.Shown("StartOff") != null);
			Assert.NotNull(Play.Shown(coins >= 1000 ? "Top Speed 150 km/h" : "Get 1000 Coins to unlock this Bike"));
			Play.Click("NextOff");
			Play.Frames(1);
			Assert.Equal("SuperBike", GameControl.PlayerBike);
			Assert.Equal(coins >= 2000, Play.Shown("Locked") == null);
			Assert.NotNull(Play.Shown(coins >= 2000 ? "Top Speed 350 km/h" : "Get 2000 Coins to unlock this Bike"));
		}
	}

	[Fact]
	public void PrevAndNextCycleTheBikesKeepingOneActive()
	{
		Play.Start();
		Play.Load(1);
		// From GangBike, Prev goes to SuperBike, then DirtBike, then GangBike again, and Next
		// walks the same cycle back, so both directions wrap around the three bikes.
		foreach (var step in new[] { ("PrevOff", "SuperBike"), ("PrevOff", "DirtBike"), ("PrevOff", "GangBike"),
			("NextOff", "DirtBike"), ("NextOff", "SuperBike"), ("NextOff", "GangBike") })
		{
			Play.Click(step.Item1);
			Assert.Equal(step.Item2, GameControl.PlayerBike);
			// GameObject.Find returns only active objects, so exactly one true here means that
			// only the chosen bike is active.
			Assert.Equal(new[] { step.Item2 == "GangBike", step.Item2 == "SuperBike", step.Item2 == "DirtBike" },
				new[] { GameObject.Find("GangBike") != null, GameObject.Find("SuperBike") != null, GameObject.Find("DirtBike") != null });
		}
	}

	[Fact]
	public void DisplayBikeSpinsAndASwipeSetsItsDirection()
	{
		Play.Start();
		Transform bike = GameObject.Find("GangBike").transform;
		float before = bike.eulerAngles.y;
		Play.Frames(10);
		// Ten frames add 6 degrees, that is 0.6 a frame, compared to two decimals.
		Assert.Equal(before + 6, bike.eulerAngles.y, 2);
		// While a finger is held down, the angle does not change over the next five frames.
		Engine.Touch(300, 400);
		Play.Frames(1);
		before = bike.eulerAngles.y;
		Play.Frames(5);
		Assert.Equal(before, bike.eulerAngles.y, 2);
		// A second touch farther right at x 900, followed by a release, must make the bike turn
		// the other way: ten frames then take off 6 degrees.
		Engine.Touch(900, 400);
		Play.Frames(1);
		Play.Release();
		before = bike.eulerAngles.y;
		Play.Frames(10);
		Assert.Equal(before - 6, bike.eulerAngles.y, 2);
	}

	[Fact]
	public void BikeFlameBlinksFlamesAndIndicators()
	{
		Play.Start();
		Play.Load(1);
		bikeFlame flame = GameObject.Find("GangBike").GetComponent<bikeFlame>();
		Renderer indicator = flame.Indicators[0].GetComponent<Renderer>();
		// Counting Load's own frame, the checks fall 91, 151 and 211 frames after loading. The
		// flames are on and the indicator off at the first check, the reverse at the second, and
		// the flames on again at the third.
		Play.Frames(90);
		Assert.True(flame.boostL.activeSelf && flame.boostR.activeSelf);
		Assert.False(indicator.enabled);
		Play.Frames(60);
		Assert.False(flame.boostL.activeSelf || flame.boostR.activeSelf);
		Assert.True(indicator.enabled);
		Play.Frames(60);
		Assert.True(flame.boostL.activeSelf);
	}
}
