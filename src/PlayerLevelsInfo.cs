/*
 * Serializable data holders: one level's ID with its XP to the next level, and a set of integer
 * tuning values with default settings.
 */
using UnityEngine;

[System.Serializable]
public class PlayerLevel
{
	public int levelID;
	public int XPToNextLevel;
}

[System.Serializable]
public class PlayerLevelsInfo {

	public int levelAMod = 100;
	public int levelBMod = 500;
	public int levelCMod = 0;
	public int levelZMod = 0;
	public int levelPow = 2;
	public int goldAMod = 10;
	public int goldBMod = 50;
	public int goldCMod = 0;
	public int goldZMod = 0;
	public int goldPow = 2;

	public int levelExpA = 0;

}
