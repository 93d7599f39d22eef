// Stand-ins for the engine's log, input, sound, particle, UI and ad members. There is no screen,
// sound device or ad network here: each keeps the values it is given and draws, plays or shows nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public static class Input
	{
		// The device's tilt, which the host sets.
		public static Vector3 acceleration;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class AudioClip : Object
	{
	}

	// Keeps what would be heard: the clip, its pitch and whether it plays.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;
		public void Pause () => isPlaying = false;
		public void UnPause () => isPlaying = true;
	}

	public class EllipsoidParticleEmitter : Component
	{
		public float maxEnergy;
	}
}

namespace UnityEngine.UI
{
	public class Slider : Component
	{
		public float value;
	}

	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show () => Debug.Log ("Advertisement.Show: an ad was asked for; there is no ad network here");
	}
}
