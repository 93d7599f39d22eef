// Builds each level's objects, as the engine's scene files would (those are not written). The start
// and the tests register Build with the engine stand-in, which calls it from Application.LoadLevel.
// Levels 3, 4 and 5 (campaign, win, lose) hold nothing that these scripts use.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
	// The weapons that each plane carries, as children named after them, and its jet flames.
	static readonly string[][] Weapons = {
		new[] { "weapon_minigun", "weapon_rocket", "weapon_napalm", "weapon_rocket_A2" },
		new[] { "weapon_minigun", "weapon_rocket" },
		new[] { "weapon_minigun", "weapon_napalm", "weapon_rocket_A2" },
	};
	static readonly int[] Flames = { 2, 1, 2 };

	public static void Build (int level)
	{
		if (level == 0) MainMenu ();
		if (level == 1) Add<Loading> ("Loading");
		if (level == 2) DogFight ();
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component, new ()
	{
		var g = new GameObject (name);
		if (parent) g.transform.SetParent (parent.transform);
		return g.AddComponent<T> ();
	}

	static void MainMenu ()
	{
		var global = new GameObject ("GlobalGameObject");
		var click = new AudioClip { name = "click" };
		var sound = Add<AudioSource> ("SoundManager", global);
		sound.gameObject.AddComponent<SoundManager> ().soundToPlay = click;
		var music = Add<AudioSource> ("MusicManager", global);
		music.Play ();
		music.gameObject.AddComponent<MusicManager> ();
		Add<AdsInappManager> ("AdsInappManager", global);
		// Added last: a second copy's Awake destroys it with its children.
		var game = global.AddComponent<GlobalGameObject> ();
		game.clickSound = click;
		game.bucksSpentAudio = new AudioClip { name = "bucks spent" };
		game.bucksAddedAudio = new AudioClip { name = "bucks added" };
	}

	static void DogFight ()
	{
		Add<FlightView> ("Camera");
		var planes = new GameObject[3];
		var flames = new List<GameObject> ();
		for (int i = 0; i < planes.Length; i++) {
			var plane = planes[i] = new GameObject (PlayerPrefs.GetString ("Aircraft" + (i + 1) + "Name"));
			plane.SetActive (false);
			plane.AddComponent<PlayerManager> ();
			plane.AddComponent<FlightSystem> ();
			plane.AddComponent<WeaponController> ();
			plane.AddComponent<DamageManager> ();
			plane.AddComponent<PlayerController> ();
			plane.AddComponent<AudioSource> ();
			foreach (var weapon in Weapons[i]) new GameObject (weapon).transform.SetParent (plane.transform);
			for (int j = 0; j < Flames[i]; j++) flames.Add (Add<EllipsoidParticleEmitter> ("JetFlame", plane).gameObject);
		}
		var throttle = Add<Slider> ("ThrottleSlider");
		var health = Add<Slider> ("HealthSlider");
		var ammo = new List<Text> ();
		foreach (var name in new[] { "MiniGunAmmo", "RocketsAmmo", "NapalmAmmo", "RocketsA2Ammo" }) {
			ammo.Add (Add<Text> (name));
			ammo[^1].text = "100";
		}
		var pause = new GameObject ("PausePanel");
		pause.SetActive (false);
		var spawner = Add<DogFightEnemySpawner> ("EnemySpawner").gameObject;

		var hud = Add<DogFightMainGameUIManager> ("HUD");
		hud.aircrafts = planes;
		hud.jetEffect = flames.ToArray ();
		hud.throttleSlider = throttle;
		hud.healthSlider = health;
		hud.miniGunAmmo = ammo[0];
		hud.rocketsAmmo = ammo[1];
		hud.napalmAmmo = ammo[2];
		hud.rockets_a2Ammo = ammo[3];
		hud.pauseGameObject = pause;
		hud.moveLeftButton = new GameObject ("MoveLeftButton");
		hud.moveRightButton = new GameObject ("MoveRightButton");

		Add<DogFightGameLogic> ("GameLogic").enemySpawner = spawner;
	}
}
