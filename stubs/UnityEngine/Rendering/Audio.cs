// Stand-in for Unity's AudioSource and AudioClip: they keep their values and what was played; no sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		AudioClip() { }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		// Every clip given to PlayOneShot, in order.
		internal readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); Debug.Log("[Sound] " + (clip ? clip.name : "none")); }
	}
}
