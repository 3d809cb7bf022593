/*
 * Instance caches the first active SoundPlayer that FindObjectOfType finds, or makes one on a new
 * GameObject; Awake gives that object an AudioSource if it has none. CutAir and Punch move this
 * object to the given point and then play their clip as a one-shot on that source.
 */
using UnityEngine;

/// <summary>
/// Plays sound effects at MSound.volume. Found or made on first use and kept across scenes.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	private static SoundPlayer instance;

	public AudioClip cutAir;
	public AudioClip punch;
	AudioSource source;

	public static SoundPlayer Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<SoundPlayer>();
				if (instance == null)
				{
					instance = new GameObject("SoundPlayer").AddComponent<SoundPlayer>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	void Awake()
	{
		source = GetComponent<AudioSource>();
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
	}

	public void Play(AudioClip clip)
	{
		if (clip)
			source.PlayOneShot(clip, MSound.volume);
	}

	public void CutAir(Vector3 position)
	{
		transform.position = position;
		Play(cutAir);
	}

	public void Punch(Vector3 position)
	{
		transform.position = position;
		Play(punch);
	}
}
