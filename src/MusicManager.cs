/*
 * Pauses and resumes the AudioSource on this same game object.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public void pauseMusic () {
		GetComponent<AudioSource> ().Pause ();
	}

	public void resumeMusic () {
		GetComponent<AudioSource> ().UnPause ();
	}
}
