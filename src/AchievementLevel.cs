/*
 * Plain data for one manual level: the progress it requires and its gold and XP rewards.
 */
using UnityEngine;

public class AchievementLevel
{
    public int progress;
    public int gold;
    public int xp;
}
