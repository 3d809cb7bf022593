/*
 * Checks the static AchievementsManager: how added XP turns into level-up events, capped at the
 * top level, and how achievements unlock, pay XP and step to their next level. Each test calls
 * LoadAchievements before reading achievement data. The first test removes its OnLevelUp handler
 * in finally so its list stops filling after it ends.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	public class AchievementTests : StandInTest
	{
		[Fact]
		public void AddXpRaisesSeveralLevelsAtOnceAndStopsAtTheTop()
		{
			AchievementsManager.LoadAchievements();
			var levels = new List<int>();
			AchievementsManager.LevelUpHandler onLevel = l => levels.Add(l);
			AchievementsManager.OnLevelUp += onLevel;
			try
			{
				AchievementsManager.AddXP(599);
				Assert.Empty(levels);
				// 599 gave no level; 2401 more makes 3000, which passes three thresholds in one
				// call, so three events fire and the player sits on level 3 between the 2400 floor
				// and the 3600 mark.
				AchievementsManager.AddXP(2401);
				Assert.Equal(new[] { 1, 2, 3 }, levels);
				Assert.Equal(2400, AchievementsManager.CurrentXPFloor);
				Assert.Equal(3600, AchievementsManager.XPToNextLevel);

				levels.Clear();
				int top = AchievementsManager.PlayerLevels[98];
				// Twice the top threshold overshoots: levels 4 to 98 fire once each, 95 events,
				// and XP is held at the top value, so later XP adds nothing.
				AchievementsManager.AddXP(top * 2);
				Assert.Equal(95, levels.Count);
				Assert.Equal(98, AchievementsManager.CurrentLvl);
				Assert.Equal(top, AchievementsManager.CurrentXP);
				AchievementsManager.AddXP(500);
				Assert.Equal(top, AchievementsManager.CurrentXP);
				Assert.Equal(95, levels.Count);
			}
			finally
			{
				AchievementsManager.OnLevelUp -= onLevel;
			}
		}

		[Fact]
		public void ManualAndFunctionAchievementsUnlockAndMoveToTheirNextLevel()
		{
			AchievementsManager.LoadAchievements();
			var quests = AchievementsManager.GetAchievementByID("quests");
			quests.NextLevel();
			Assert.Equal(3, quests.MaxProgress);
			Assert.Equal(100, quests.RewardedGold);

			var kills = AchievementsManager.GetAchievementByID("kills");
			Assert.Equal(5, kills.MaxProgress);
			AchievementsManager.AddProgress("kills", 5);
			Assert.True(kills.Unlocked);
			Assert.Equal(100, AchievementsManager.CurrentXP);
			kills.NextLevel();
			Assert.False(kills.Unlocked);
			Assert.Equal(new[] { 10, 100, 200 }, new[] { kills.MaxProgress, kills.RewardedGold, kills.RewardedXP });

			var cars = AchievementsManager.GetAchievementByID("cars");
			// 4 progress against a target of 1 unlocks cars; one NextLevel leaves it locked at
			// target 5, and a NextLevel past its last level reads unlocked with zero target and
			// rewards.
			AchievementsManager.AddProgress("cars", 4);
			Assert.Equal(1, cars.MaxProgress);
			cars.NextLevel();
			Assert.False(cars.Unlocked);
			Assert.Equal(new[] { 5, 200, 400 }, new[] { cars.MaxProgress, cars.RewardedGold, cars.RewardedXP });
			cars.NextLevel();
			Assert.True(cars.Unlocked);
			Assert.Equal(new[] { 0, 0, 0 }, new[] { cars.MaxProgress, cars.RewardedGold, cars.RewardedXP });
		}
	}
}
