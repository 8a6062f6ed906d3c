/*
 * Tests drive a console build of the game through text commands passed to Program.Do (load, wait,
 * press, touch, enter, exit, click, show). They then check the engine's object list, component
 * fields, PlayerPrefs and the captured console text. xUnit builds a new instance for each test, so
 * the constructor resets the process-wide statics and sends Console output to this instance's
 * writer. Parallel runs are disabled because all tests share those statics. Race and Laps bundle
 * the command sequences that many tests repeat.
 */
using System;
using System.IO;
using System.Linq;
using Trails;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scenes and drives them with its typed commands, as a player would.
public class JobTests {
	/// <summary>
	/// Collects everything the game prints during one test; Run slices off only the part its own
	/// commands added.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Saved progress, time scale and volume are all static, so they are reset here or a pause or
	/// mute from an earlier test would leak into the next one.
	/// </summary>
	public JobTests() {
		Program.Scenes();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Console.SetOut(output);
	}

	/// <summary>
	/// The builder's length is taken before the commands run, so if 120 characters were already
	/// captured and the commands print 30 more, only those 30 come back; an empty call returns an
	/// empty string.
	/// </summary>
	string Run(params string[] lines) {
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines)
			Program.Do(line);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// Get and Pos use the result without a null check, so a misspelt object name ends the test
	/// with an exception rather than an assertion message.
	/// </summary>
	static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
	static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	static Vector3 Pos(string name) { return Find(name).transform.position; }

	// The level menu saves the tracks' keys; then track 1 runs past its countdown.
	void Race() { Run("load levels", "wait 0.02", "load Track1", "wait 3.1"); }

	/// <summary>
	/// Builds ten commands, an enter then an exit of the finish line repeated five times, which is
	/// what counts as a full race here.
	/// </summary>
	static string[] Laps(string car) {
		return Enumerable.Repeat(new[] { "enter " + car + " FinishLine", "exit " + car + " FinishLine" }, 5).SelectMany(l => l).ToArray();
	}

	[Fact]
	public void TheSampleRaceEndsOnTheFinishScreen() {
		// The path climbs four levels from the test output folder to reach the example's command
		// script, which Program.Main reads from standard input.
		Console.SetIn(new StreamReader(Path.Combine(AppContext.BaseDirectory, "../../../../example/race.txt")));
		Program.Main();
		foreach (string shown in new[] { "FinalPosition: 2", "Ordinal: ND", "Comment: GOOD JOB!", "button RETRY", "button MAIN", "button NEXT" })
			Assert.Contains(shown, output.ToString());
	}

	[Fact]
	public void IntroHidesTheSplashAndSlidesTheLogoInThenOut() {
		Assert.Contains("splash hidden", Run("load intro", "wait 2.9"));
		// The logo is centred at x = 0 after 2.9 seconds and has left to x = 20 by 4.4 seconds;
		// the third argument compares to two decimal places.
		Assert.Equal(0, Pos("Logo").x, 2);
		Run("wait 1.5");
		Assert.Equal(20, Pos("Logo").x, 2);
	}

	[Fact]
	public void TitleSwapsTheIntroLogoForTheTitleScreen() {
		Run("load main", "wait 4");
		Assert.False(Find("IntroLogo").activeSelf);
		Assert.True(Find("Title").activeSelf && Find("PlayButton").activeSelf);
	}

	[Fact]
	public void WithNoSavedDataOnlyLevelOneIsOpen() {
		Run("load levels", "wait 0.02");
		// Keys are track numbers: -1 keeps a track locked, and 4 marks an open track without a
		// podium place.
		Assert.Equal((4, -1), (PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("2")));
		Assert.True(Find("Level1Green").activeSelf && Find("Level1Cup0").activeSelf && Find("Level2Red").activeSelf);
		Assert.False(Find("Level1Star1").activeSelf || Find("Level2Green").activeSelf || Get<BoxCollider2D>("Level2").enabled);
	}

	[Fact]
	public void LevelIconsShowTheBestPlaceAndATapStartsOnlyAnOpenTrack() {
		PlayerPrefs.SetInt("1", 2);
		PlayerPrefs.SetInt("2", -1);
		Run("load levels", "wait 0.02");
		Assert.True(Find("Level1Star2").activeSelf && Find("Level1Cup2").activeSelf);
		Assert.False(Find("Level1Star3").activeSelf || Find("Level1Cup0").activeSelf);
		// A page turn needs about a second before the centre of the screen hits the new page's
		// icon; loadedLevel reports the scene's build index.
		Run("click right", "wait 1.1", "touch 640 360", "wait 0.1", "lift");
		Assert.Equal(2, Application.loadedLevel);
		Run("click left", "wait 1.1", "touch 640 360", "wait 0.02");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ArrowsTurnTheLevelPagesAndBackGoesToMain() {
		Assert.DoesNotContain("button left", Run("load levels", "wait 0.02", "show"));
		// Both arrows hide while the camera is sliding; once it stops at x = -20 the left arrow
		// comes back.
		Assert.DoesNotContain("button right", Run("click right", "wait 0.04", "show"));
		Assert.Contains("button left", Run("wait 1", "show"));
		Assert.Equal(-20, Pos("Main Camera").x, 2);
		Run("click left", "wait 1.1");
		Assert.Equal(0, Pos("Main Camera").x, 2);
		Assert.Contains("scene: main", Run("click Back", "wait 0.02"));
	}

	[Fact]
	public void TheCarBacksDrivesAndSteersOnlyWhileMoving() {
		Race();
		// With the car standing still, steering leaves its heading at -90; it turns only once W
		// has built up speed.
		Run("press A", "wait 0.5", "release A");
		Assert.Equal(-90, Find("PlayerCar").transform.angle);
		Run("press S", "wait 1", "release S");
		Assert.True(Pos("PlayerCar").x < -5);
		Run("press W", "wait 2", "press A", "wait 0.2", "release A", "release W");
		Assert.True(Pos("PlayerCar").x > 0);
		Assert.NotEqual(-90, Find("PlayerCar").transform.angle);
	}

	[Fact]
	public void SandAndVergeCutPowerAfterHalfASecondUntilLeft() {
		Race();
		NewCarScript car = Get<NewCarScript>("PlayerCar");
		foreach (string surface in new[] { "Sand", "Verge" }) {
			// The cut needs more than half a second on the surface: 15 at 0.4 s, 10 at 0.6 s, and
			// back to 15 as soon as the car leaves.
			Run("enter PlayerCar " + surface, "wait 0.4");
			Assert.Equal(15, car.power);
			Run("wait 0.2");
			Assert.Equal(10, car.power);
			Run("exit PlayerCar " + surface);
			Assert.Equal(15, car.power);
		}
	}

	[Fact]
	public void OilCutsPowerAndTurningAndSpinsTheCarUntilASecondAfterLeaving() {
		Race();
		NewCarScript car = Get<NewCarScript>("PlayerCar");
		Rotate spin = Get<Rotate>("PlayerCar");
		Run("enter PlayerCar Oil", "wait 0.1");
		// Oil sets power to 0.1, turning to 1 and enables the spin, which is already moving the
		// heading away from -90.
		Assert.Equal((0.1f, 1f, true), (car.power, car.turnpower, spin.isEnable));
		Assert.NotEqual(-90, Find("PlayerCar").transform.angle);
		Run("exit PlayerCar Oil", "wait 0.9");
		// Power and turning come back at once on leaving, but the spin stays on until just over a
		// second has passed.
		Assert.Equal((15f, 2f, true), (car.power, car.turnpower, spin.isEnable));
		Run("wait 0.2");
		Assert.False(spin.isEnable);
	}

	[Fact]
	public void ATurnHeldOverTwoSecondsAtSpeedLaysSkidTrailsWithTheSkidSound() {
		Race();
		AudioController sound = Camera.main.GetComponent<AudioController>();
		// The turn has been held for 1.9 s, under the two-second threshold; one more second
		// crosses it.
		Run("press W", "wait 2", "press A", "wait 1.9");
		Assert.False(Get<TrailEmitter>("LeftTrail").Active || sound.isBraking);
		Assert.Contains("sound: skid", Run("wait 1"));
		Assert.True(Get<TrailEmitter>("LeftTrail").Active && Get<TrailEmitter>("RightTrail").Active && sound.isBraking);
		Run("release A", "release W", "wait 0.04");
		Assert.False(Get<TrailEmitter>("LeftTrail").Active || sound.skid.isPlaying);
	}

	[Fact]
	public void TouchButtonsWorkOnlyAfterTheCountdownAndPauseOnRelease() {
		Run("load Track1", "wait 0.02");
		touchUI ui = touchUI.instance;
		// These are the button widths for the default screen size that the touch coordinates below
		// assume.
		Assert.Equal((192f, 96f), (ui.GasButton.pixelInset.width, ui.pause.pixelInset.width));
		// A gas touch during the countdown leaves the vertical input at zero.
		Run("touch 1100 100", "wait 0.1", "lift", "wait 0.02");
		Assert.Equal(0, ui.y);
		Run("wait 3");
		// Bottom-right touches set y (gas 1, brake -0.5) and bottom-left touches set x (left -1,
		// right 1); every lift resets both.
		foreach (var (touch, x, y) in new[] { ("1100 100", 0, 1f), ("900 100", 0, -0.5f), ("100 100", -1, 0f), ("300 100", 1, 0f) }) {
			Run("touch " + touch, "wait 0.04");
			Assert.Equal((x, y), (ui.x, ui.y));
			Run("lift", "wait 0.02");
			Assert.Equal((0, 0f), (ui.x, ui.y));
		}
		// Lifting while a second finger is down still clears the gas.
		Run("touch 1100 100", "wait 0.04", "touch 640 360", "lift", "wait 0.04");
		Assert.Equal(0, ui.y);
		// The top-right pause button acts on lift, not on press.
		Run("touch 1200 650", "wait 0.1");
		Assert.False(Pause.instance.paused);
		Run("lift", "wait 0.02");
		Assert.True(Pause.instance.paused);
	}

	[Fact]
	public void EscapePausesAndTheMenuMutesResumesRestartsAndQuits() {
		Race();
		// Pausing zeroes the time scale, shows the overlay and hides the race HUD and touch
		// buttons.
		Run("press Escape", "release Escape", "wait 0.04");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("Overlay").activeSelf);
		Assert.False(Get<GUIText>("txtWrongWay").enabled || Get<GUIText>("CountdownTimer").enabled || Get<GUITexture>("GasButton").enabled);
		Run("click audioOn", "wait 0.02");
		Assert.Equal(0, AudioListener.volume);
		Run("click audioOff", "wait 0.02", "click Resume", "wait 0.02");
		Assert.Equal((1f, 1f), (AudioListener.volume, Time.timeScale));
		Assert.True(!Find("Overlay").activeSelf && Get<GUITexture>("GasButton").enabled);
		// The mute chosen before Restart survives the reload: the next pause offers audioOff and
		// the volume stays 0.
		Assert.Contains("scene: Track1", Run("press Escape", "release Escape", "wait 0.04", "click audioOn", "wait 0.02", "click Restart", "wait 0.02"));
		Assert.Contains("button audioOff", Run("press Escape", "release Escape", "wait 0.04", "show"));
		Assert.Equal(0, AudioListener.volume);
		// Quit goes to main, and four seconds is long enough for the intro logo to give way to the
		// title.
		Assert.Contains("scene: main", Run("click Quit", "wait 4"));
		Assert.True(Find("Title").activeSelf);
	}

	[Fact]
	public void FacingAgainstTheMarkerWarnsAndSurfacesAndBumpsMakeSounds() {
		Race();
		// Either of two bump clips may play, so the pattern accepts both.
		Assert.Matches("sound: bump[12]", Run("hit PlayerCar Bump"));
		Assert.Contains("sound: splash", Run("enter PlayerCar Water"));
		GUIText warning = Get<GUIText>("txtWrongWay");
		Find("PlayerCar").transform.angle = 90;
		// Facing 90 degrees against the marker, the warning appears between 2.4 and 2.6 seconds,
		// the alarm sounds only once, and turning back clears it.
		Run("enter PlayerCar WrongWayMarker", "wait 2.4");
		Assert.False(warning.enabled);
		Assert.Contains("sound: alarm", Run("wait 0.2"));
		Assert.True(warning.enabled);
		Assert.DoesNotContain("sound: alarm", Run("wait 0.5"));
		Find("PlayerCar").transform.angle = -90;
		Run("wait 0.04");
		Assert.False(warning.enabled);
	}

	[Fact]
	public void CountdownShowsThreeTwoOneThenTheRaceTimeUntilEndRace() {
		Run("load Track1");
		GUIText clock = Get<GUIText>("CountdownTimer");
		foreach (string count in new[] { "3", "2", "1" }) {
			// The first digit shows after half a second and each later one after another second;
			// input stays off until the race clock replaces them.
			Run("wait " + (count == "3" ? 0.5 : 1));
			Assert.Equal(count, clock.text);
			Assert.False(touchUI.instance.isEnabled);
		}
		Run("wait 1");
		Assert.False(RaceTimer.instance.countdownShowing);
		Assert.True(touchUI.instance.isEnabled);
		Assert.StartsWith("0:00.", clock.text);
		// EndRace freezes the clock text, as the unchanged value half a second later shows.
		RaceTimer.instance.EndRace();
		string stopped = clock.text;
		Run("wait 0.5");
		Assert.Equal(stopped, clock.text);
	}

	[Fact]
	public void FinishingSecondZoomsSavesUnlocksAndSlowsFinishedAICars() {
		Race();
		// An AI car that has finished drops to an acceleration of 0.02.
		Run(Laps("AI1"));
		Assert.Equal(0.02f, Get<AICarMovement>("AI1").acceleration);
		Run(Laps("PlayerCar"));
		Run("wait 0.5");
		// After the player finishes second, the camera zooms out over about two seconds to size
		// 10, best place 2 is saved and track 2 opens.
		Assert.InRange(Camera.main.orthographicSize, 6.1f, 9.9f);
		Run("wait 1.5");
		Assert.Equal(10, Camera.main.orthographicSize);
		Assert.Equal((2, 4), (PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("2")));
		Assert.Contains("scene: main", Run("press Escape", "release Escape", "wait 0.02"));
	}

	[Fact]
	public void AFourthPlaceUnlocksNothingAndOffersNoNext() {
		Race();
		// Cars finish in the order their laps are run, so the player comes fourth.
		foreach (string car in new[] { "AI1", "AI2", "AI3", "PlayerCar" })
			Run(Laps(car));
		string screen = Run("wait 2", "show");
		Assert.Contains("Comment: BETTER LUCK NEXT TIME", screen);
		Assert.Contains("button MAIN", screen);
		Assert.DoesNotContain("button NEXT", screen);
		Assert.Equal((4, -1), (PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("2")));
	}

	[Fact]
	public void AnInterstitialShowsOnEveryThirdFinish() {
		Run("load levels", "wait 0.02");
		// The finish count carries over between scene loads within one test, and only the third
		// finish shows the ad.
		for (int race = 1; race <= 3; race++) {
			Run("load Track1", "wait 3.1");
			Run(Laps("PlayerCar"));
			Assert.Equal(race == 3, Run("wait 2").Contains("ad: interstitial shown"));
		}
	}

	[Fact]
	public void AfterTheFinishTheShareButtonsOpenTheTweetAndTheSharePage() {
		Race();
		// Share buttons appear only on the finish screen.
		Assert.DoesNotContain("button twitter", Run("show"));
		Run(Laps("PlayerCar"));
		Run("wait 2");
		Assert.Contains("open url: http://twitter.com/intent/tweet?text=Check", Run("click twitter", "wait 0.02"));
		Assert.Contains("open url: https://www.facebook.com/sharer/sharer.php?u=http", Run("click facebook", "wait 0.02"));
	}

	[Fact]
	public void TheCameraFollowsThePlayerAndGravelPlaysOnSandUntilTheFinish() {
		Race();
		Run("press W", "wait 2", "release W");
		// The camera stays up to 8 units behind the player on x at a fixed depth of -10; the
		// finish stops the follow and the engine and gravel sounds.
		Assert.InRange(Pos("PlayerCar").x - Pos("Main Camera").x, 0, 8);
		Assert.Equal(-10, Pos("Main Camera").z);
		AudioController sound = Camera.main.GetComponent<AudioController>();
		Assert.Contains("sound: gravel", Run("enter PlayerCar Sand", "wait 0.1"));
		Run(Laps("PlayerCar"));
		Assert.False(SmoothFollow2D.instance.isEnable);
		Assert.False(sound.engine.isPlaying || sound.gravel.isPlaying);
	}

	[Fact]
	public void AICarsDriveTowardTheirWaypointsInTurn() {
		// Eight seconds leaves about five seconds of driving after the countdown, enough for AI1
		// to pass its first waypoints.
		Run("load Track1", "wait 8");
		Assert.True(Pos("AI1").x > 40 && Pos("AI1").y > -40);
	}
}
