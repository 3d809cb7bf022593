/*
 * Registers music players by GameObject name in a static table, so one track or all of them can be
 * stopped from anywhere, and applies one static volume to every registered AudioSource when it is
 * set and to each player as it wakes.
 */
using UnityEngine;
using System.Collections;

public class MMusic : MonoBehaviour
{
    private static float _volume = 1;
    public static float volume { 
        get
        {
            return _volume;
        }
        set
        {
            _volume = value;
            if (musics != null)
            {
                foreach (MMusic music in musics.Values)
                {
                    music.GetComponent<AudioSource>().volume = _volume;
                }
            }
        }
        }
	public static Hashtable musics; //Хеш с музыкой
	public static MMusic Instance;

	void Awake(){
		if (musics == null)
			musics = new Hashtable ();
		GetComponent<AudioSource> ().volume = _volume;
		// Only the first object with a given name is registered; a later one with the same name
		// still gets the volume, but Stop and StopAll never reach it.
		if (!musics.ContainsKey (name)) {
			musics.Add(name, this);
		}
	}

	public void Play(){
		GetComponent<AudioSource> ().Play ();
	}

	public static void Stop(string name){
		foreach (MMusic music in musics.Values) {
			if(music.gameObject.name == name)
			{
				music.GetComponent<AudioSource>().Stop();
				return;
			}
		}
	}

	public static void StopAll(){
		foreach (MMusic music in musics.Values) {
			music.GetComponent<AudioSource>().Stop();
		}
	}

	void OnDestroy(){
		// Only the registered object removes the entry, so a same-named duplicate leaves it.
		if ((MMusic)musics [name] == this)
			musics.Remove (name);
	}
}
