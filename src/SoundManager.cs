/*
 * Plays soundToPlay on this object's AudioSource, replacing whatever clip it held.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip soundToPlay;

	public void playSound () {
		GetComponent<AudioSource> ().clip = soundToPlay;
		GetComponent<AudioSource> ().Play ();
	}
}
