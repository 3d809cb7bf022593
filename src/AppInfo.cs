using UnityEngine;

/// <summary>
/// App settings, loaded from the "AppInfo" asset in Resources (an empty instance if none). Volumes
/// are kept in PlayerPrefs.
/// </summary>
public class AppInfo : ScriptableObject
{
	private const string AppInfoAssetName = "AppInfo";

	private static AppInfo instance;

	public static AppInfo Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Resources.Load<AppInfo>(AppInfoAssetName);
				if (instance == null)
				{
					instance = ScriptableObject.CreateInstance<AppInfo>();
				}
			}

			return instance;
		}
	}

	/// <summary>
	/// Unknown follows the system language.
	/// </summary>
	public SystemLanguage DefaultLanguage = SystemLanguage.Unknown;
	public string FacebookPublicUrl;
	public string AccountUrl;
	public string AppUrl;
	public bool proVersion = false;

	private bool paused;

	/// <summary>
	/// Pausing stops game time; resuming restarts it only after a pause made here, so setting
	/// false each frame leaves a time scale set elsewhere alone.
	/// </summary>
	public bool Pause
	{
		get { return paused; }
		set
		{
			if (value)
				Time.timeScale = 0;
			else if (paused)
				Time.timeScale = 1;
			paused = value;
		}
	}

	public float SoundVolume
	{
		get { return PlayerPrefs.GetFloat("SoundVolume", 1); }
		set { PlayerPrefs.SetFloat("SoundVolume", value); }
	}

	public float MusicVolume
	{
		get { return PlayerPrefs.GetFloat("MusicVolume", 1); }
		set { PlayerPrefs.SetFloat("MusicVolume", value); }
	}
}
