/*
 * Holds the Twitter consumer key and secret in a ScriptableObject asset, with one shared instance
 * loaded from Resources on first access.
 */
using UnityEngine;

// please sign up at https://developer.twitter.com/ and get a key and Secret to run this plugin
public class TwitterSettings : ScriptableObject
{
	private static TwitterSettings instance;

	[SerializeField]
	public string CONSUMER_KEY = string.Empty;
	[SerializeField]
	public string CONSUMER_SECRET = string.Empty;
	
	private static TwitterSettings Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Resources.Load(TwitterSettingsAssetName) as TwitterSettings;
				// With no asset found, a blank instance with empty key and secret is created, so
				// Instance never returns null.
				if (instance == null)
					instance = ScriptableObject.CreateInstance<TwitterSettings>();
            }
            return instance;
		}
	}

	private static string TwitterSettingPath = "Resources";
	private static string TwitterSettingsAssetName = "TwitterSettings";
	private static string TwitterSettingsAssetExtension = ".asset";
}
