/*
 * Checks the game's scripts by building levels through Levels.Build, playing half-second frames
 * with Engine.Frame and calling the HUD's and the global object's handlers directly, then
 * asserting on saved keys, the loaded level, the time scale, audio sources and the planes'
 * components. Dogfight takes the game from level 1 to level 2 with the chosen plane; most tests
 * start there. Save keys, the time scale and the kept global object persist between tests, so the
 * constructor's reset must clear each of them before the next test loads level 0.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from a clean save and no objects left by another, loads level 0 through the
// start's level builder as the game does, and plays frames and presses buttons as the program does.
public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every one.
	/// </summary>
	public JobTests () => MainMenu ();

	static void MainMenu (string marker = null)
	{
		// The kept global object survives LoadLevel, so it is destroyed by hand; when there is
		// none, Destroy gets null and returns at once.
		Object.Destroy (Object.FindObjectOfType<GlobalGameObject> ()?.gameObject);
		// Some tests read the file, so one left by an earlier test could show keys this test never
		// saved.
		File.Delete ("PlayerPrefs.txt");
		PlayerPrefs.DeleteAll ();
		if (marker != null) {
			// Marks the save as already seeded, with cash 5 so a test can see that the seeding
			// left it alone.
			PlayerPrefs.SetInt (marker, 1);
			PlayerPrefs.SetInt ("CurrentCash", 5);
		}
		// A test that ended paused would leave deltaTime at 0 and stall every timed wait.
		Time.timeScale = 1;
		Engine.LevelBuilder = Levels.Build;
		Application.LoadLevel (0);
		Run (1);
	}

	static void Run (int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame (0.5f);
	}

	// From the menu through the loading screen (mode 0) to the dogfight, with its first frame played.
	static DogFightMainGameUIManager Dogfight (int plane)
	{
		PlayerPrefs.SetInt ("aircraftSelected", plane);
		Application.LoadLevel (1);
		// The first frame runs the loading screen, which loads level 2; the second is level 2's
		// first frame, where the HUD starts.
		Run (2);
		return Object.FindObjectOfType<DogFightMainGameUIManager> ();
	}

	static AudioSource Source (string name) => GameObject.Find (name).GetComponent<AudioSource> ();

	[Fact]
	public void OneGlobalObjectOutlivesLevelLoadsAndASecondIsDestroyedAtOnce ()
	{
		var first = Object.FindObjectOfType<GlobalGameObject> ();
		Application.LoadLevel (0);
		// Single throws if the second copy still exists, so this proves it was destroyed without a
		// frame being played.
		Assert.Same (first, Object.FindObjectsOfType<GlobalGameObject> ().Single ());
		Application.LoadLevel (1);
		Assert.True (first);
		// SoundManager is a child of the kept object, so it survives the load along with it.
		Assert.NotNull (GameObject.Find ("SoundManager"));
	}

	[Fact]
	public void FirstRunSeedsAndSavesTheSaveAndASeededSaveIsLeftAlone ()
	{
		Assert.Equal (100, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level2Locked"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Aircraft3Locked"));
		Assert.Equal (80000, PlayerPrefs.GetInt ("Aircraft2Price"));
		Assert.Equal ("Pakfa", PlayerPrefs.GetString ("Aircraft3Name"));
		Assert.Equal (0.67f, PlayerPrefs.GetFloat ("Aircraft1Engine"));
		Assert.StartsWith ("Destroy the 2 enemy camps", PlayerPrefs.GetString ("Mission1Details"));
		Assert.Contains ("settingsDone020121", File.ReadAllText ("PlayerPrefs.txt"));

		MainMenu ("settingsDone020121");
		Assert.Equal (5, PlayerPrefs.GetInt ("CurrentCash"));
		// Present only when seeding ran, so its absence shows the marked save was not seeded
		// again.
		Assert.False (PlayerPrefs.HasKey ("Level1Reward"));
	}

	[Fact]
	public void CashEarnedAndSpentPlaysItsCueLeavesTheClickAndSaves ()
	{
		var game = Object.FindObjectOfType<GlobalGameObject> ();
		var sound = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		game.addBucks (200);
		// 100 seeded plus 200 gives 300; removing 500 below gives -200, so cash is expected to go
		// below zero.
		Assert.Equal (300, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.Same (game.bucksAddedAudio, Source ("SoundManager").clip);
		// The clip heard changes, but soundToPlay must stay the click for the buttons.
		Assert.Same (game.clickSound, sound.soundToPlay);

		game.removeBucks (500);
		Assert.Equal (-200, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.Same (game.bucksSpentAudio, Source ("SoundManager").clip);
		Assert.Same (game.clickSound, sound.soundToPlay);
		// Matches the key, type and value line that PlayerPrefs.Save writes, so the change was
		// saved.
		Assert.Contains ("CurrentCash\tInt32\t-200", File.ReadAllLines ("PlayerPrefs.txt"));
	}

	[Theory]
	[InlineData (0, 2)]
	[InlineData (1, 3)]
	[InlineData (2, 1)]
	public void LoadingScreenLoadsTheChosenModesLevel (int mode, int level)
	{
		PlayerPrefs.SetInt ("modeSelected", mode);
		Application.LoadLevel (1);
		// Set after the load so the test shows the loading screen's Start puts the time scale back
		// to 1.
		Time.timeScale = 0;
		Run (1);
		Assert.Equal (level, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
	}

	[Theory]
	[InlineData (0, 5)]
	[InlineData (2, 4)]
	public void RoundEndsFourSecondsAfterThePlaneIsGone (int kills, int level)
	{
		var hud = Dogfight (0);
		Run (2);
		// Level 2 has played three frames of 0.5 s (one in Dogfight, two here), so 1.5 s.
		Assert.Equal (1.5f, PlayerPrefs.GetFloat ("timeSpentInGame"));

		Object.FindObjectOfType<DogFightEnemySpawner> ().killCount = kills;
		Object.Destroy (hud.aircrafts[0]);
		Run (8);
		// One coroutine is still waiting and level 2 is still loaded; the ninth frame loads 5 with
		// no kills or 4 with two.
		Assert.Equal (1, Engine.Coroutines);
		Assert.Equal (2, Application.loadedLevel);
		Run (1);
		Assert.Equal (level, Application.loadedLevel);
	}

	[Fact]
	public void HudStartActivatesTheChosenPlaneAndPausesTheMusic ()
	{
		var hud = Dogfight (1);
		// Only the chosen plane is active; plane 1 carries rockets, so that text is blank.
		Assert.Equal (new[] { false, true, false }, hud.aircrafts.Select (a => a.activeSelf));
		Assert.Equal ("", hud.rocketsAmmo.text);
		Assert.False (Source ("MusicManager").isPlaying);
	}

	[Fact]
	public void HudFollowsThePlaneShowsItsHealthAndBlanksTheAmmoOfItsWeapons ()
	{
		var hud = Dogfight (2);
		hud.aircrafts[2].GetComponent<DamageManager> ().HP = 75;
		Run (1);
		Assert.Same (hud.aircrafts[2], Object.FindObjectOfType<FlightView> ().Target);
		Assert.Equal (0.75f, hud.healthSlider.value);
		var ammo = new[] { hud.miniGunAmmo, hud.rocketsAmmo, hud.napalmAmmo, hud.rockets_a2Ammo };
		Assert.Equal (new[] { "", "100", "", "" }, ammo.Select (t => t.text));
	}

	[Fact]
	public void ThrottleSetsSpeedTheChosenPlanesFlamesAndPitch ()
	{
		var hud = Dogfight (2);
		var plane = hud.aircrafts[2];
		hud.throttleSlider.value = 0.5f;
		hud.SliderMoved ();
		Assert.Equal (50, plane.GetComponent<FlightSystem> ().Speed);
		// jetEffect holds every plane's flames in build order, 2, 1 and 2, so only the last two
		// belong to plane 2 and take 0.15.
		Assert.Equal (new[] { 0, 0, 0, 0.15f, 0.15f }, hud.jetEffect.Select (j => j.GetComponent<EllipsoidParticleEmitter> ().maxEnergy));
		Assert.Equal (1.5f, plane.GetComponent<AudioSource> ().pitch);

		hud.throttleSlider.value = 0;
		hud.SliderMoved ();
		Assert.Equal (20, plane.GetComponent<FlightSystem> ().Speed);
		Assert.Equal (0.3f, plane.GetComponent<AudioSource> ().pitch);
	}

	[Fact]
	public void FireHeldLaunchesTheMinigunWhileWeaponZeroIsOnAndTheButtonsLaunchTheirWeapons ()
	{
		var hud = Dogfight (0);
		var weapons = hud.aircrafts[0].GetComponent<WeaponController> ();
		hud.OnPointerDown ();
		Run (3);
		hud.OnPointerUp ();
		Run (1);
		// Three held frames give three launches of weapon 0, and the frame after release adds
		// none.
		Assert.Equal (new[] { 0, 0, 0 }, weapons.Launched);

		hud.ChangeWeapon ();
		// With weapon 1 current, holding fire adds no launch; only the three buttons below add 1,
		// 2 and 3.
		hud.OnPointerDown ();
		Run (1);
		hud.ShootRockets ();
		hud.ShootNapalm ();
		hud.ShootRocket_A2 ();
		Assert.Equal (new[] { 0, 0, 0, 1, 2, 3 }, weapons.Launched);
	}

	[Fact]
	public void WeaponViewAndCalibrateButtonsReachThePlaneAndTheCamera ()
	{
		var hud = Dogfight (0);
		var plane = hud.aircrafts[0];
		hud.ChangeWeapon ();
		Assert.Equal (1, plane.GetComponent<WeaponController> ().CurrentWeapon);
		hud.ChangeView ();
		Assert.Equal (1, Object.FindObjectOfType<FlightView> ().Camera);
		Input.acceleration = new Vector3 (0.1f, -0.6f, -0.8f);
		hud.calibrateClicked ();
		Assert.Equal (Input.acceleration, plane.GetComponent<PlayerController> ().Level);
	}

	[Fact]
	public void SteeringHeldTurnsEachFrameUntilReleased ()
	{
		var hud = Dogfight (0);
		var flight = hud.aircrafts[0].GetComponent<FlightSystem> ();
		hud.moveLeftOnPointerDown ();
		Run (2);
		hud.moveLeftOnPointerUp ();
		Run (1);
		// Compared to five decimal places, since the yaw is summed in floats.
		Assert.Equal (-0.1f, flight.yaw, 5);
		hud.moveRightOnPointerDown ();
		Run (4);
		hud.moveRightOnPointerUp ();
		Run (1);
		Assert.Equal (0.1f, flight.yaw, 5);
	}

	[Fact]
	public void PauseResumeReplayAndMainMenu ()
	{
		var hud = Dogfight (0);
		hud.pauseClicked ();
		Assert.Equal (0, Time.timeScale);
		Assert.True (hud.pauseGameObject.activeSelf);
		// The pause button plays the click through SoundManager.
		Assert.Equal ("click", Source ("SoundManager").clip.name);
		hud.resumeClicked ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (hud.pauseGameObject.activeSelf);

		hud.pauseClicked ();
		hud.replayClicked ();
		// Replay loads level 1 at once, restores the time scale and resumes the music; two frames
		// later level 2 is loaded.
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Source ("MusicManager").isPlaying);
		Run (2);
		Assert.Equal (2, Application.loadedLevel);

		hud = Object.FindObjectOfType<DogFightMainGameUIManager> ();
		hud.pauseClicked ();
		hud.mainMenuClicked ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Source ("MusicManager").isPlaying);
	}
}
