/*
 * Keeps the static achievement list and the player's XP, gold and level, which live in
 * PlayerPrefs. LoadAchievements reads the achievements and level-curve settings from XML and
 * builds the XP table; AddProgress advances an achievement and, when it unlocks, fires OnUnlock
 * and pays XP through AddXP, which raises the level and fires OnLevelUp. Save writes both XML sets
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class AchievementsManager
{
    public delegate void UnlockHandler(Achievement ach);
    public delegate void LevelUpHandler(int level);

    public static event UnlockHandler OnUnlock;
    public static event LevelUpHandler OnLevelUp;

    [XmlElement("Achievements")]
    public static List<Achievement> achs = new List<Achievement>();

    private static string achXmlPath = "xml/ach";
    private static string levelsXmlPath = "xml/levels";
    /// <summary>
    /// Stored by level XP amount 
    /// </summary>
    public static int[] PlayerLevels = new int[99];
    public static PlayerLevelsInfo levelsInfo;
    public static Achievement GetAchievementByID(string id)
    {
        return achs.Find(x => x.id == id);
    }

    public static int CurrentXP
    {
        get { return PlayerPrefs.GetInt("PlayerXP", 0); }
        private set { PlayerPrefs.SetInt("PlayerXP", value); }
    }
    public static int CurrentGold
    {
        get { return PlayerPrefs.GetInt("PlayerGold", 0); }
        private set { PlayerPrefs.SetInt("PlayerGold", value); }
    }
    public static int CurrentLvl
    {
        get { return PlayerPrefs.GetInt("PlayerLevel", 0); }
        private set { PlayerPrefs.SetInt("PlayerLevel", value); }
    }
    /// <summary>
    /// XP amount required to get to next level
    /// </summary>
    /// <value>The XP to next level.</value>
    public static int XPToNextLevel
    {
        get
        {
            // At the last index there is no next level, so the current level's threshold is
            // returned instead.
            if (CurrentLvl < PlayerLevels.Length - 1)
            {
                return PlayerLevels[CurrentLvl + 1];
            }
            return PlayerLevels[CurrentLvl];
        }
    }
    /// <summary>
    /// The XP amount player had when starts current level 
    /// </summary>
    /// <value>The current XP floor.</value>
    public static int CurrentXPFloor
    {
        get
        {
            if (CurrentLvl > 0)
            {
                return PlayerLevels[CurrentLvl];
            }
            return 0;
        }
    }

    /// <summary>
    /// One gain of XP can pass several thresholds; the loop repeats itself by decrementing i while
    /// XP still reaches the next one. With thresholds 100, 250, 450 for levels 1 to 3, level 0 with
    /// 90 XP plus 200 gives 290: level 1, then level 2, then it stops since 290 &lt; 450, firing
    /// OnLevelUp twice. At the last level XP is clamped to that level's threshold.
    /// </summary>
    public static void AddXP(int count)
    {
        if (CurrentLvl < PlayerLevels.Length)
        {
            CurrentXP += count;
            if (CurrentXP >= (XPToNextLevel))
            {
                for (int i = 0; i < 1; i++)
                {
                    if (CurrentLvl < PlayerLevels.Length - 1)
                    {
                        CurrentLvl++;
                        if (OnLevelUp != null)
                        {
                            OnLevelUp(CurrentLvl);
                        }
                        if (CurrentLvl < PlayerLevels.Length)
                        {
                            if (CurrentXP >= XPToNextLevel)
                            {
                                i--;
                            }
                        }
                    }
                    else
                    {
                        CurrentXP = XPToNextLevel;
                    }
                }
            }
        }
    }

    public static void AddProgress(string id, int count)
    {
        var current = GetAchievementByID(id);
        if (current != null)
        {
            // Already unlocked achievements take no more progress, so the unlock events and the XP
            // reward happen only on the call that unlocks it.
            if (!current.Unlocked)
            {
                current.AddProgress(count);
                if (current.Unlocked)
                {
                    MediatorUnityAnalytics.AchivmentSuccess(current.name);
                    MediatorUnityAnalytics.StoryCompleted();
                    if (OnUnlock != null)
                    {
                        OnUnlock(current);
                    }
                    AddXP(current.RewardedXP);
                }
            }
        }
        else
        {
            Debug.Log("Achievement with given id not found.");
        }
    }

    public static void RemoveGold(int count)
    {
        // If the player holds less gold than asked, nothing is removed and no error is reported.
        if (CurrentGold >= count)
        {
            CurrentGold -= count;
        }
    }

    public static void AddGold(int count)
    {
        CurrentGold += count;
    }

    public static void AddAchievement()
    {
        achs.Add(new Achievement());
    }

    public static void DeleteAchievement(Achievement ach)
    {
        achs.Remove(ach);
    }

    public static void LoadAchievements()
    {
		var parser = new XmlParse(achXmlPath);

        achs = parser.Load<List<Achievement>>();

		var parserLvls = new XmlParse(levelsXmlPath);

        levelsInfo = parserLvls.Load<PlayerLevelsInfo>();
        // Each threshold is levelAMod·(i+levelZMod)^levelPow + levelBMod·i + levelCMod from the
        // loaded curve settings, truncated to int.
        for (int i = 0; i < PlayerLevels.Length; i++)
        {
            PlayerLevels[i] = (int)(levelsInfo.levelAMod * Mathf.Pow(i + levelsInfo.levelZMod, levelsInfo.levelPow) + levelsInfo.levelBMod * i + levelsInfo.levelCMod);
        }
    }

    /// <summary>
    /// Writes to the same paths LoadAchievements reads, including the level-curve settings.
    /// </summary>
    public static void Save()
    {
		var parser = new XmlParse(achXmlPath);
        parser.Save(achs);

		var parserLvls = new XmlParse(levelsXmlPath);
        parserLvls.Save(levelsInfo);
    }
}
