using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DogFightGameLogic : MonoBehaviour {

	private GameObject aircraft;
	private float timeSpent;
	private bool roundOver;
	public GameObject enemySpawner;


	void Start () {
		aircraft = FindObjectOfType<PlayerManager>().gameObject ;
	}
		
	// Update is called once per frame
	void Update () {
		timeSpent += Time.deltaTime;
		PlayerPrefs.SetFloat ("timeSpentInGame",timeSpent);
		PlayerPrefs.Save ();

		// Once the player's plane is gone, zero kills loads the lose scene and any kill loads the
		// win scene, each after four seconds, started once.
		if (!roundOver && !aircraft && enemySpawner.GetComponent<DogFightEnemySpawner>().killCount == 0) {
			roundOver = true;
			StartCoroutine(LoseGame ());
		} else if(!roundOver && !aircraft && enemySpawner.GetComponent<DogFightEnemySpawner>().killCount > 0){
			roundOver = true;
			StartCoroutine(WinGame ());
		}
	}

	IEnumerator LoseGame (){
		yield return new WaitForSeconds (4.0f);

		Application.LoadLevel(5);
	}

	IEnumerator WinGame (){
		yield return new WaitForSeconds (4.0f);

		Application.LoadLevel(4);
	}
}
