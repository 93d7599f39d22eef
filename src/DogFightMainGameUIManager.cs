/*
 * Drives the HUD and touch controls for the one aircraft picked by the saved "aircraftSelected"
 * index. Start activates that aircraft, shows an interstitial and pauses the music. Each frame
 * Update aims the flight camera at the player, copies HP into the health slider, blanks ammo
 * labels for weapons the aircraft carries, applies held turn buttons and fires the minigun while
 * the fire button is held. Button handlers set those held flags, send launches by weapon slot to
 * WeaponController, and pause or resume through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogFightMainGameUIManager : MonoBehaviour {

	public GameObject[] aircrafts;
	private int aircraftSelected;
	public Slider throttleSlider;
	public Slider healthSlider;
	private bool  fireGun = false;

	private FlightView View;

	public GameObject pauseGameObject;


	public Text miniGunAmmo;
	public Text napalmAmmo;
	public Text rocketsAmmo;
	public Text rockets_a2Ammo;


	public GameObject[] jetEffect;



	// FOR MOTION CONTROL 
	public GameObject moveLeftButton;
	public GameObject moveRightButton;
	private bool movingLeft;
	private bool movingRight;




	// Use this for initialization
	void Start () {
		
		View = FindObjectOfType<FlightView>();

		// GetInt returns 0 when the key was never saved, so the first aircraft is the default; the
		// value must be a valid index into aircrafts.
		aircraftSelected = PlayerPrefs.GetInt ("aircraftSelected");

		aircrafts [aircraftSelected].gameObject.SetActive (true);

		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().pauseMusic ();

	}

	// Update is called once per frame
	void Update () {
		
		PlayerManager player = FindObjectOfType<PlayerManager>();
		// With no player object left, the whole frame update is skipped, so the camera, sliders
		// and controls stop changing.
		if (!player)
			return;
		Debug.Log (player.gameObject.name);
		View.Target = player.gameObject ;

		// HP 75 gives a slider value of 0.75.
		healthSlider.value = aircrafts [aircraftSelected].GetComponent<DamageManager> ().HP / 100f;


		// Only direct children are checked, so weapons nested deeper keep their label text.
		foreach (Transform child in aircrafts[aircraftSelected].transform) {

			if (child.name == "weapon_minigun") {
				miniGunAmmo.text = string.Empty;
			}

			if (child.name == "weapon_rocket") {
				rocketsAmmo.text = string.Empty;
			}

			if (child.name == "weapon_napalm") {
				napalmAmmo.text = string.Empty;
			}

			if (child.name == "weapon_rocket_A2") {
				rockets_a2Ammo.text = string.Empty;
			}

		}


		// controlling from the buttons 
		if (movingLeft) {
				// The change is applied per frame, so at 60 fps a held button turns yaw by 3 per
				// second.
				aircrafts [aircraftSelected].GetComponent<FlightSystem> ().yaw -= 0.05f;
		}

		if (movingRight) {
				aircrafts [aircraftSelected].GetComponent<FlightSystem> ().yaw += 0.05f;
		}
			

		// Hold Down Shooting
		if(fireGun && aircrafts [aircraftSelected].GetComponent<WeaponController>().CurrentWeapon == 0)
		{
			// Fires every frame while held, and only when slot 0 is active; the other slots fire
			// once per button press.
			ShootMinigun();
		}
	}

	public void SliderMoved() {
			// Throttle 0 gives speed 20, 0.5 gives 50, 1 gives 80.
			aircrafts [aircraftSelected].GetComponent<FlightSystem> ().Speed = throttleSlider.value * 60 + 20;

		// Aircraft 0 owns jet effects 0 and 1, aircraft 1 owns 2, aircraft 2 owns 3 and 4; any
		// other index updates no effect.
		if (aircraftSelected == 0) {
			jetEffect [0].GetComponent<EllipsoidParticleEmitter> ().maxEnergy = throttleSlider.value * 0.3f;
			jetEffect [1].GetComponent<EllipsoidParticleEmitter> ().maxEnergy = throttleSlider.value * 0.3f;
		} else if (aircraftSelected == 1) {
			jetEffect [2].GetComponent<EllipsoidParticleEmitter> ().maxEnergy = throttleSlider.value * 0.3f;
		} else if (aircraftSelected == 2) {
			jetEffect [3].GetComponent<EllipsoidParticleEmitter> ().maxEnergy = throttleSlider.value * 0.3f;
			jetEffect [4].GetComponent<EllipsoidParticleEmitter> ().maxEnergy = throttleSlider.value * 0.3f;
		}

		aircrafts [aircraftSelected].GetComponent<AudioSource> ().pitch = throttleSlider.value * 3;

		// Without this the engine pitch would be 0 at zero throttle.
		if (throttleSlider.value == 0) {
			aircrafts [aircraftSelected].GetComponent<AudioSource>().pitch = 0.3f;
		}
	}

	//BUTTON EVENTS
	public void OnPointerDown() {
		fireGun = true; //set false when releasing the fire Button
	}

	public void OnPointerUp() {
		fireGun = false; //set false when releasing the fire Button
	}



	public void ChangeWeapon() {
		aircrafts [aircraftSelected].GetComponent<WeaponController>().SwitchWeapon();
	}

	public void ChangeView() {
			View.SwitchCameras();
	}

	public void ShootRockets() {
			// Slot numbers 0 to 3 match the CurrentWeapon value Update checks for the minigun.
			aircrafts [aircraftSelected].GetComponent<WeaponController>().LaunchWeapon(1);
	}

	public void ShootNapalm() {
			aircrafts [aircraftSelected].GetComponent<WeaponController>().LaunchWeapon(2);
	}

	public void ShootRocket_A2() {
			aircrafts [aircraftSelected].GetComponent<WeaponController>().LaunchWeapon(3);
	}

	public void ShootMinigun() {
			aircrafts [aircraftSelected].GetComponent<WeaponController>().LaunchWeapon(0);
	}

	public void pauseClicked(){
		pauseGameObject.gameObject.SetActive (true);

		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// A time scale of 0 freezes deltaTime-based movement and physics until resumeClicked sets
		// it back to 1.
		Time.timeScale = 0;
	}

	public void resumeClicked(){
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Time.timeScale = 1;
		pauseGameObject.gameObject.SetActive (false);
	}

	public void replayClicked(){
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// Time.timeScale carries over to the next scene, so it is reset before loading.
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}

	public void mainMenuClicked(){
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	// PLAYER MOVE LEFT OR RIGHT WITH THE BUTTONS 
	public void moveLeftOnPointerDown() {
		// Update reads this flag, so turning lasts as long as the button stays down.
		movingLeft = true; 
	}

	public void moveLeftOnPointerUp() {
		movingLeft = false; 
	}


	public void moveRightOnPointerDown() {
		movingRight = true; 
	}

	public void moveRightOnPointerUp() {
		movingRight = false; 
	}



	public void calibrateClicked(){
		aircrafts[aircraftSelected].gameObject.GetComponent<PlayerController>().CalibrateAccelerometer();

	}
}
