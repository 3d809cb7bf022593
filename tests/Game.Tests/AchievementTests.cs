using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	public class AchievementTests : StandInTest
	{
		[Fact]
		public void QuestsProgressUnlocksTheAchievementAndItsXpRaisesTheLevel()
		{
			AchievementsManager.LoadAchievements();
			var unlocked = new List<string>();
			var levels = new List<int>();
			AchievementsManager.UnlockHandler onUnlock = a => unlocked.Add(a.id);
			AchievementsManager.LevelUpHandler onLevel = l => levels.Add(l);
			AchievementsManager.OnUnlock += onUnlock;
			AchievementsManager.OnLevelUp += onLevel;
			try
			{
				AchievementsManager.AddProgress("quests", 2);
				Assert.Empty(unlocked);
				AchievementsManager.AddProgress("quests", 1);
				Assert.Equal(new[] { "quests" }, unlocked);
				Assert.Equal(700, AchievementsManager.CurrentXP);
				Assert.Equal(new[] { 1 }, levels);
				Assert.Equal(1, AchievementsManager.CurrentLvl);
			}
			finally
			{
				AchievementsManager.OnUnlock -= onUnlock;
				AchievementsManager.OnLevelUp -= onLevel;
			}
		}
	}
}
