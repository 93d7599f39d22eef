// The game's start. It does the engine's part: builds each level through Levels, plays frames of
// one length through the engine stand-in and presses the HUD's buttons by calling their handlers, as
// the UI's events do. It prints one line a step; the engine's log goes to standard error.
using System.Linq;
using UnityEngine;

// Read before level 0 first loads, because after that load the key is in the save (the tests find
// it in the file), so only here can a first run be told from a later one.
bool firstRun = !PlayerPrefs.HasKey ("settingsDone020121");
// Must be set before the first LoadLevel, which builds nothing while LevelBuilder is null.
Engine.LevelBuilder = Levels.Build;
Application.LoadLevel (0);
Run (1);
Say ((firstRun ? "first run, save seeded" : "later run, the last run's save, not seeded again")
	+ $": cash {Cash ()}, Level2Locked {PlayerPrefs.GetInt ("Level2Locked")}, Aircraft2Price {PlayerPrefs.GetInt ("Aircraft2Price")},"
	+ $" Mission1Details \"{PlayerPrefs.GetString ("Mission1Details")}\"");
var global = Object.FindObjectOfType<GlobalGameObject> ();
var sound = GameObject.Find ("SoundManager").GetComponent<AudioSource> ();
var music = GameObject.Find ("MusicManager").GetComponent<AudioSource> ();
global.addBucks (PlayerPrefs.GetInt ("Level1Reward"));
Say ($"addBucks(Level1Reward): cash {Cash ()}, heard \"{sound.clip.name}\"");
global.removeBucks (PlayerPrefs.GetInt ("Mission2Price"));
Say ($"removeBucks(Mission2Price): cash {Cash ()}, heard \"{sound.clip.name}\"");
// LoadLevel destroys every root object not marked kept, and Levels then adds a second
// GlobalGameObject, so the line below shows how many remain and whether the survivor is the first.
Application.LoadLevel (0);
Run (1);
Say ($"level 0 loaded again: {Object.FindObjectsOfType<GlobalGameObject> ().Length} GlobalGameObject, the first: {Object.FindObjectOfType<GlobalGameObject> () == global}");

PlayerPrefs.SetInt ("modeSelected", 0);
PlayerPrefs.SetInt ("aircraftSelected", 2);
Application.LoadLevel (1);
// The loading screen's first frame already loads the chosen level; the second Run below is the
// dogfight's first frame, where the chosen plane is activated.
Run (1);
Say ($"menu chose mode 0 and aircraft 2; the loading screen loaded level {Application.loadedLevel}");
Run (1);
var hud = Object.FindObjectOfType<DogFightMainGameUIManager> ();
// All three planes are built inactive and FindObjectOfType skips objects that aren't live, so this
// finds only the plane the HUD activated.
var plane = Object.FindObjectOfType<PlayerManager> ().gameObject;
var flight = plane.GetComponent<FlightSystem> ();
var weapons = plane.GetComponent<WeaponController> ();
Say ($"dogfight: plane \"{plane.name}\" active, music playing: {music.isPlaying}");
foreach (var value in new[] { 0.5f, 0f }) {
	// Setting the value raises no event, so SliderMoved is called by hand; for aircraft 2 the
	// tests expect speed 50 and pitch 1.5 at 0.5, and speed 20 and pitch 0.3 at 0.
	hud.throttleSlider.value = value;
	hud.SliderMoved ();
	Say ($"throttle {value}: speed {flight.Speed}, flames {string.Join (" ", hud.jetEffect.Select (j => j.GetComponent<EllipsoidParticleEmitter> ().maxEnergy))}, pitch {plane.GetComponent<AudioSource> ().pitch}");
}
// The tests expect one minigun launch per held frame, so three here, and none in the frame after
// release.
hud.OnPointerDown ();
Run (3);
hud.OnPointerUp ();
Run (1);
Say ($"fire held 3 frames, then released: launched {string.Join (",", weapons.Launched)}");
hud.ChangeWeapon ();
Say ($"weapon switched to {weapons.CurrentWeapon}");
hud.ShootRockets ();
hud.ShootNapalm ();
hud.ShootRocket_A2 ();
Say ($"rockets, napalm and rockets A2 buttons: launched {string.Join (",", weapons.Launched)}");
// Each held frame turns by a fixed step: in the tests two left frames give yaw -0.1, and four
// right frames then give 0.1.
hud.moveLeftOnPointerDown ();
Run (2);
hud.moveLeftOnPointerUp ();
Say ($"left held 2 frames: yaw {flight.yaw:0.##}");
hud.moveRightOnPointerDown ();
Run (4);
hud.moveRightOnPointerUp ();
Say ($"right held 4 frames: yaw {flight.yaw:0.##}");
Input.acceleration = new Vector3 (0.1f, -0.6f, -0.8f);
hud.calibrateClicked ();
var level = plane.GetComponent<PlayerController> ().Level;
Say ($"calibrated at the device's tilt: level is {level.x}, {level.y}, {level.z}");
var view = Object.FindObjectOfType<FlightView> ();
hud.ChangeView ();
Say ($"view changed to camera {view.Camera}, following \"{view.Target.name}\"");
plane.GetComponent<DamageManager> ().HP = 75;
Run (1);
Say ($"hit to HP 75: health bar {hud.healthSlider.value}");
// Aircraft 2 carries no plain rockets, so only that text keeps the "100" that Levels wrote; the
// other three are blanked.
Say ($"ammo texts: minigun \"{hud.miniGunAmmo.text}\", rockets \"{hud.rocketsAmmo.text}\", napalm \"{hud.napalmAmmo.text}\", rockets A2 \"{hud.rockets_a2Ammo.text}\"");
hud.pauseClicked ();
Say ($"pause: time scale {Time.timeScale}, panel shown {hud.pauseGameObject.activeSelf}");
hud.resumeClicked ();
Say ($"resume: time scale {Time.timeScale}, panel shown {hud.pauseGameObject.activeSelf}");

hud.pauseClicked ();
hud.replayClicked ();
Say ($"pause, replay: level {Application.loadedLevel}, time scale {Time.timeScale}, music playing {music.isPlaying}");
Run (2);
Say ($"then level {Application.loadedLevel}");
// The replay's load destroyed the old HUD, so the new one must be looked up again.
hud = Object.FindObjectOfType<DogFightMainGameUIManager> ();
hud.pauseClicked ();
hud.mainMenuClicked ();
Run (1);
Say ($"pause, main menu: level {Application.loadedLevel}, time scale {Time.timeScale}, music playing {music.isPlaying}");
// Two kills end on level 4 (win) and none on level 5 (lose), as the tests expect.
Round (2);
Round (0);

// From the menu (or, after a round, the win or lose screen's button): level 1, then level 2, whose
// plane is shot down.
void Round (int kills)
{
	Application.LoadLevel (1);
	Run (2);
	Object.FindObjectOfType<DogFightEnemySpawner> ().killCount = kills;
	Object.Destroy (Object.FindObjectOfType<PlayerManager> ().gameObject);
	// After these eight half-second frames the round's one coroutine is still waiting on level 2;
	// the ninth frame loads the win or lose level.
	Run (8);
	int before = Application.loadedLevel;
	Run (1);
	Say ($"round with {kills} kills, plane shot down: level {before} 3.5 s later, level {Application.loadedLevel} at 4 s;"
		+ $" time spent in game {PlayerPrefs.GetFloat ("timeSpentInGame")} s");
}

static void Run (int frames)
{
	for (int i = 0; i < frames; i++) Engine.Frame (0.5f);
}

static int Cash () => PlayerPrefs.GetInt ("CurrentCash");

static void Say (string line) => System.Console.WriteLine (line);
