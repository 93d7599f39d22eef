// Stand-ins for the third-party aircraft components that the HUD drives (flight, weapons, damage,
// camera and controls): they keep what the HUD sets and asks for; nothing flies, fires or is drawn.
using System.Collections.Generic;
using UnityEngine;

public class FlightSystem : MonoBehaviour
{
	public float Speed;
	public float yaw;
}

public class WeaponController : MonoBehaviour
{
	// 0 minigun, 1 rockets, 2 napalm, 3 rockets A2.
	public int CurrentWeapon;
	public List<int> Launched = new List<int> ();

	public void SwitchWeapon () => CurrentWeapon = (CurrentWeapon + 1) % 4;

	public void LaunchWeapon (int index) => Launched.Add (index);
}

public class DamageManager : MonoBehaviour
{
	public int HP = 100;
}

public class FlightView : MonoBehaviour
{
	public GameObject Target;
	public int Camera;

	public void SwitchCameras () => Camera = 1 - Camera;
}

public class PlayerController : MonoBehaviour
{
	// The tilt that flies level.
	public Vector3 Level;

	public void CalibrateAccelerometer () => Level = Input.acceleration;
}

// Marks the player's plane.
public class PlayerManager : MonoBehaviour
{
}
