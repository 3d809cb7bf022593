/*
 * Describes one achievement whose settings (id, texts, thresholds, rewards and formula
 * coefficients) are XML-serializable, while its progress, level and reward flag live in
 * PlayerPrefs under keys built from id. Non-repeated achievements use the fixed maxProgress,
 * rewardedXP and rewardedGold. Repeated ones take per-level values from nextProgress, nextGold and
 * nextXP, which either index achLevels by currentLevel or call MathUtils.QuadFunc with
 * currentLevel + 1. Callers add progress with AddProgress, test Unlocked, and call NextLevel to
 * move a repeated achievement on to its next threshold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Achievement
{
    /// <summary>
    /// Chooses whether per-level values come from the achLevels list (MANUAL) or from the
    /// coefficient formula (FUNCTION); XmlEnum gives each value's serialized text.
    /// </summary>
    public enum CalculatingMethod
    {
        [XmlEnum("MANUAL")]
        MANUAL,
        [XmlEnum("FUNCTION")]
        FUNCTION,
    };

    public string id = "id";
    public string name = "name";
    public string description = "description";
    public int maxProgress = 1;

    /// <summary>
    /// Indexed by currentLevel in MANUAL mode; once the level reaches Count, every next value
    /// becomes 0.
    /// </summary>
    public List<AchievementLevel> achLevels = new List<AchievementLevel>(1);

    public int rewardedXP = 0;
    public int rewardedGold = 0;
    public bool repeated = false;
    
    //fuctional settings
    public CalculatingMethod calculatingMethod;

    /// <summary>
    /// One coefficient set per quantity (progress, gold, xp), passed to QuadFunc as A, B, C, level,
    /// Z and power, in that order.
    /// </summary>
    public int progressAMod = 1;
    public int progressBMod = 0;
    public int progressCMod = 0;
    public int progressPow = 2;
    public int progressZMod = 0;

    public int goldAMod = 1;
    public int goldBMod = 0;
    public int goldCMod = 0;
    public int goldPow = 2;
    public int goldZMod = 0;

    public int xpAMod = 1;
    public int xpBMod = 0;
    public int xpCMod = 0;
    public int xpPow = 2;
    public int xpZMod = 0;

    [XmlIgnore]
    public int CurrentProgress {
        get {
            return PlayerPrefs.GetInt("AchProgress_" + id, 0);
        }
        private set {
            PlayerPrefs.SetInt("AchProgress_" + id, value);
        }
    }

    [XmlIgnore]
    public bool rewardReceived	{
        get {
            return PlayerPrefs.GetInt("AchReward_" + id, 0) != 0;
        }
        set {
            PlayerPrefs.SetInt("AchReward_" + id, value ? 1 : 0);
        }
    }

    public string Description
    {
        get { return FormattedDescription(description); }
    }

    [XmlIgnore]
    public int MaxProgress
    {
        get
        {
            // For repeated achievements the threshold follows currentLevel, so it changes each
            // time NextLevel is called.
            if (!repeated) return maxProgress;
            return nextProgress;
        }
    }

    public int RewardedXP
    {
        get
        {
            if (!repeated) return rewardedXP;
            return nextXP;
        }
    }

    public int RewardedGold
    {
        get
        {
            if (!repeated) return rewardedGold;
            return nextGold;
        }
    }

    public bool Unlocked
    {
        get
        {
            // In MANUAL mode past the last level MaxProgress is 0, so any non-negative progress
            // counts as unlocked.
            return (CurrentProgress >= MaxProgress);
        }
    }

    public void AddProgress(int count)
    {
        // Adds without a cap, and NextLevel leaves progress unchanged.
        CurrentProgress += count;
    }

    public void NextLevel()
    {
        currentLevel++;
    }

    [XmlIgnore]
    public int currentLevel
    {  
        get 
        {
            return PlayerPrefs.GetInt("AchLevel_" + id, 0);
        }
        private set 
        {
            PlayerPrefs.SetInt("AchLevel_" + id, value);
        }
    }

    [XmlIgnore]
    public int nextProgress
    {
        get
        {
            // Level 0 passes x = 1 to QuadFunc, so the first threshold is never computed from x =
            // 0.
            if (calculatingMethod == CalculatingMethod.FUNCTION) return MathUtils.QuadFunc(progressAMod, progressBMod, progressCMod, currentLevel + 1, progressZMod, progressPow);
            if (currentLevel >= achLevels.Count) return 0;
            return achLevels[currentLevel].progress;
        }
    }

    [XmlIgnore]
    public int nextGold
    {
        get
        {
            if (calculatingMethod == CalculatingMethod.FUNCTION) return MathUtils.QuadFunc(goldAMod, goldBMod, goldCMod, currentLevel + 1, goldZMod, goldPow);
            if (currentLevel >= achLevels.Count) return 0;
            return achLevels[currentLevel].gold;
        }
    }

    [XmlIgnore]
    public int nextXP
    {
        get
        {
            if (calculatingMethod == CalculatingMethod.FUNCTION) return MathUtils.QuadFunc(xpAMod, xpBMod, xpCMod, currentLevel + 1, xpZMod, xpPow);
            if (currentLevel >= achLevels.Count) return 0;
            return achLevels[currentLevel].xp;
        }
    }

    private string FormattedDescription(string text)
    {
        string result = XLocalization.Get(text);
		// Swaps the "*progress" placeholder in the localized text for the current MaxProgress, so
		// repeated achievements show their current threshold.
		if (result.Contains("*progress")) result = result.Replace("*progress", MaxProgress.ToString());
        return result;
    }
}
