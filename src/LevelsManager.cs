/*
 * Keeps level settings in a singleton asset, tracks the current zero-based level, asks LevelLoader
 * to load level scenes, and saves each level's unlock status and progress in PlayerPrefs. Scene
 * names are "Level" plus a one-based number, while level indices are zero-based. When one scene
 * serves all levels, every level loads "Level1" and only currentLevel tells them apart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsManager : ScriptableObject {

	const string LevelsManagerPath = "Resources";
	const string LevelsManagerAssetName = "LevelsManager";
	const string LevelsManagerAssetExtension = ".asset";

	private static LevelsManager instance;

	[SerializeField]
	private bool oneSceneForAllLevels;

	[SerializeField]
	private int levelsCount;
	
	[SerializeField]
	private bool useStars;

	public static LevelsManager Instance
	{
		get
		{
			if(instance == null)
			{
				// Resources.Load finds the asset by name in any Resources folder. If none exists,
				// a blank in-memory instance is used, so both flags are false and the count is
				// zero.
				instance = Resources.Load<LevelsManager>(LevelsManagerAssetName);

				if(instance == null)
				{
					instance = ScriptableObject.CreateInstance<LevelsManager>();
				}
			}
			return instance;
		}
	}

	public static bool OneSceneForAllLevels{ 
		get{ return Instance.oneSceneForAllLevels; }
		private set{ Instance.oneSceneForAllLevels = value; }
	}

	public static int LevelsCount {
		get{ return Instance.levelsCount; }
		private set{ Instance.levelsCount = value; }
	}
	
	public static bool HasLevels
	{
		get
		{
			// A count of exactly one gives false, the same as zero.
			return Instance.levelsCount > 1;
		}
	}
	
	public static bool UseStars
	{
		get{ return Instance.useStars; }
		private set{ Instance.useStars = value; }
	}
	
	private static int currentLevel = 0;
	public static int CurrentLevel { get{ return currentLevel; } private set{ currentLevel = value; } }
	
	public static void LoadLevel(string levelID)
	{
		// Substring(5) drops the five characters of "Level" from the requested scene name, e.g.
		// "Level12" gives 12, which is level 11 since scene names start at 1; a failed parse leaves
		// the current level as it was.
		if(levelID.IndexOf("Level") > -1)
		{
			int lvl = 0;
			int.TryParse(levelID.Substring(5), out lvl);
			
			if(lvl > 0)
			{
				currentLevel = lvl - 1;
			}
		}
		
		LevelLoader.Instance.LoadLevel(levelID, false);
	}
	
	public static void LoadGameLevel(int levelID)
	{
		string levelName = string.Empty;
		
		if(!OneSceneForAllLevels)
			levelName = "Level" + (levelID+1).ToString();
		else
			levelName = "Level1";
		
		LevelLoader.Instance.LoadLevel(levelName, false);
		
		// Holds the zero-based index, e.g. 2 for scene "Level3".
		currentLevel = levelID;
	}
	
	public static bool GetStatus(int levelID)
	{
		string key = "levelStatus" + levelID.ToString();
		
		// Status is stored as the string "true" or "false", and a missing key reads as false.
		if(PlayerPrefs.GetString(key, "false") == "true")
			return true;
		else
			return false;
	}
	
	public static int GetProgress(int levelID)
	{
		string key = "levelProgress" + levelID.ToString();
		
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SetStatus(int levelID, bool unlocked)
	{
		string stat = unlocked ? "true" : "false";
		PlayerPrefs.SetString("levelStatus" + levelID, stat);
		PlayerPrefs.Save();
	}
	
	public static void SetProgress(int levelID, int progress)
	{
		PlayerPrefs.SetInt("levelProgress" + levelID.ToString(), progress);
		PlayerPrefs.Save();
	}
}
