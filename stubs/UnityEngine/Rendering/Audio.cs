// Stand-in for Unity's AudioSource and AudioClip: they keep their values and what was played; no sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		AudioClip() { }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop, mute;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		// Every clip given to PlayOneShot, in order.
		internal readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); Debug.Log("[Sound] " + (clip ? clip.name : "none")); }
	}
}
