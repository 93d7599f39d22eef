using UnityEngine;

public class DogFightEnemySpawner : MonoBehaviour {

	// The player's kills this round, raised by what shoots the enemies down.
	public int killCount;
}
