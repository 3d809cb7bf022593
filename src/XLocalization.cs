/*
 * Loads a "|"-separated table from a Resources text asset into a key-to-text dictionary. It skips
 * the first line and takes column langIndex+1 as the value. Get returns the key itself when the
 * table isn't loaded or has no entry for it. Objects that localize through Get(GameObject, key)
 * are remembered, so changing the language can call LoadKey on each one again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class XLocalization
{
	public static string filePath = "Localization/loc";
	static Dictionary<string, string> dictionary = new Dictionary<string,string>();
	public static bool localizationLoaded = false;
	static string currentLanguage = "English";
	static FontMap fontmap;
	public static int langIndex = 0;
	static List<GameObject> localizeGameObjects = new List<GameObject>();

	public static string language
	{
		get
		{
			return currentLanguage;
		}
		// The reload reads the column given by langIndex, so set langIndex before assigning this.
		// Since the flag is cleared first, Load really rereads the file.
		set
		{
			localizationLoaded = false;
			Load();

			foreach (GameObject go in localizeGameObjects)
			{
				if (go != null)
				{
					go.GetComponent<XLocalize>().LoadKey();
				}
			}

			currentLanguage = value;
		}
	}

	public static void LoadLocalization()
	{
		if(!localizationLoaded)
		{
			dictionary.Clear();

			// Lines are split only on "\n", so with CRLF line endings each value keeps a trailing
			// "\r".
			string[] lineSplitter = { "\n" };
	
			TextAsset targetFile = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;

			// The loaded flag stays false, so Get returns keys unchanged and the next Load tries
			// again.
			if (targetFile == null)
			{
				Debug.LogWarning("[Localization] Localization not found: " + filePath);
				return;
			}

			var lineArray = targetFile.text.Split(lineSplitter, StringSplitOptions.None).ToList();
			lineSplitter = new [] { "|" };

			for (int i = 1; i < lineArray.Count; i++)
			{
				var line = lineArray[i];

				var splitedLine = line.Split(lineSplitter, StringSplitOptions.None);

				// Lines with no "|" are skipped. Keys must be unique, because Dictionary.Add
				// throws on a repeat. With langIndex 1, the line "Hi|Hello|Hallo" maps "Hi" to
				// "Hallo".
				if (splitedLine.Length > 1)
				{
					dictionary.Add(splitedLine[0], splitedLine[langIndex + 1]);
				}
			}

			localizationLoaded = true;
		}
	}

	public static void Load()
	{
		LoadLocalization();
	}

	public static string Get(string key)
	{
		if (localizationLoaded)
		{
			if (dictionary.ContainsKey(key))
			{
				return dictionary[key];
			}
		}

		return key;
	}

	public static string Get(GameObject currentGameObject, string key)
	{
		bool notInList = true;
		// Each object is registered once, so the language setter refreshes it once.
		foreach (var go in localizeGameObjects)
		{
			if (go == currentGameObject)
			{
				notInList = false;
			}
		}

		if (notInList)
		{
			localizeGameObjects.Add(currentGameObject);
		}

		if (localizationLoaded)
		{
			// Unlike Get(key), an empty value counts as missing: it logs a warning and the key is
			// returned.
			if (dictionary.ContainsKey(key) && dictionary[key] != string.Empty)
			{
				return dictionary[key];
			}
			else
			{
				Debug.LogWarning("[Localization] Could not find the key " + key);
			}
		}

		return key;
	}

	public static void Set(string key, string value)
	{
		if (!localizationLoaded)
		{
			Load();
		}

		// The dictionary is rebuilt with the same keys in the same order and only that key's value
		// replaced. Any change made here is lost on the next reload, which clears the dictionary.
		if (dictionary.ContainsKey(key))
		{
			var resultDictionary = new Dictionary<string, string>(dictionary);
			var dKeys = new List<string>(dictionary.Keys);
			dictionary.Clear();

			foreach (var dKey in dKeys)
			{
				if (dKey == key)
				{
					dictionary.Add(key, value);
				}
				else
				{
					dictionary.Add(dKey, resultDictionary[dKey]);
				}
			}
		}
		else
		{
			dictionary.Add(key, value);
		}
	}

	public static Font GetCurrentFont(FontMap data)
	{
		Load();

		if (data != null)
			return data.GetFontByID(language);

		return null;
	}
}

public class XLocalize : MonoBehaviour
{
	public string Key;

	[HideInInspector]
	public string filePath;

	void Awake()
	{
		LoadKey();
	}

	/// <summary>
	/// Only a Text component on this object is updated. Going through Get(gameObject, Key)
	/// registers it for refresh when the language changes.
	/// </summary>
	public void LoadKey()
	{
		if (GetComponent<Text>() != null)
		{
			GetComponent<Text>().text = XLocalization.Get(gameObject, Key);
		}
	}
}
