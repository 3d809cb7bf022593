/*
 * Plays Level1 through the StandIn host, where frames, key presses, clicks, waits and GUI clicks
 * drive GameMenu's pause, win, death and replay flows and the achievement windows. The tests check
 * panels, time scale, gold, XP, deaths and stored level progress. StartLevel sets the static state
 * a run depends on to a known start before each test, and Click asserts the click hit something
 * and then steps three frames so the handlers' results can be read.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class LevelTests : StandInTest
	{
		static GameObject Go(string name) { return StandIn.Find(name); }
		static void Click(string name) { Assert.True(StandIn.Click(Go(name)), name); StandIn.Frames(3); }
		static bool Shown(string name) { return Go(name).activeInHierarchy; }

		static GameMenu StartLevel(bool registered = false, bool videoShowed = false)
		{
			// currentLevel is set to 0 by reflection so Level1 counts as the first level; OnUnlock
			// and OnLevelUp are nulled so subscribers left by earlier tests do not react here.
			typeof(LevelsManager).GetField("currentLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
			UserProfile.RewardedVideoShowed = videoShowed;
			foreach (var e in new[] { "OnUnlock", "OnLevelUp" })
				typeof(AchievementsManager).GetField(e, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			XLocalization.Load();
			// With registered and videoShowed both true a test reaches the case where no replay is
			// offered.
			if (registered) AppUsers.Instance.LoginFBAndRegisterUser(null, null);
			Host.Scenes.Register();
			StandIn.LoadScene("Level1");
			StandIn.Frames(5);
			return GameMenu.Instance;
		}

		static CharLife Player() { return CharParameters.inst.GetComponent<CharLife>(); }

		[Fact]
		public void PauseResumeWinAndNextLevel()
		{
			var gm = StartLevel();
			StandIn.PressKey(KeyCode.Escape);
			StandIn.Step();
			Assert.True(Shown("PausePanel"));
			Assert.False(Shown("GamePanel"));
			Assert.Equal(0f, Time.timeScale);
			Click("ResumeButton");
			Assert.True(Shown("GamePanel"));
			Assert.Equal(1f, Time.timeScale);

			// F4 ends the level in a win; the end panel shows only after the 3.5 s wait, and then
			// the gold, player level, unlocked level index 1 and level 0's progress of 3 are
			// checked.
			StandIn.PressKey(KeyCode.F4);
			StandIn.Wait(3.5f);
			Assert.True(Shown("EndPanel"));
			Assert.Equal(1000, AchievementsManager.CurrentGold);
			Assert.Equal(1, AchievementsManager.CurrentLvl);
			Assert.True(LevelsManager.GetStatus(1));
			Assert.Equal(3, LevelsManager.GetProgress(0));

			Click("ShareButton");
			Assert.Equal("Share with friends", Go("ShareMessage").GetComponent<Text>().text);
			Click("NextLevelButton");
			StandIn.Frames(5);
			Assert.Equal(1, LevelsManager.CurrentLevel);
			// A different GameMenu instance shows the next level came as a freshly loaded scene.
			Assert.NotSame(gm, GameMenu.Instance);
			Assert.True(Shown("GamePanel"));
		}

		[Fact]
		public void RestartReloadsTheLevelAndMenuGoesBackThroughTheLoadingPanel()
		{
			var gm = StartLevel();
			gm.OnPause();
			StandIn.Step();
			Click("RestartButton");
			StandIn.Frames(5);
			Assert.NotSame(gm, GameMenu.Instance);
			Assert.Equal(0, LevelsManager.CurrentLevel);

			GameMenu.Instance.OnPause();
			StandIn.Step();
			// StandIn.Click is used without the helper's three frames so the loading panel can be
			// seen after one step, before the Menu scene replaces it.
			Assert.True(StandIn.Click(Go("MenuButton")));
			StandIn.Step();
			Assert.True(Shown("LoadingPanel"));
			StandIn.Frames(10);
			Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void DeathOffersAReplayAndTheRewardedVideoRevivesThePlayer()
		{
			var gm = StartLevel();
			// 150 damage kills the player; three frames let the replay offer appear and stop time,
			// and the revive sets health back to 100.
			Player().TakeDamage(150f, null, 0f);
			StandIn.Frames(3);
			Assert.True(Shown("ReplayRequestPanel"));
			Assert.Equal(0f, Time.timeScale);
			Click("RewardedVideoButton");
			Assert.True(Shown("ReplayDonePanel"));
			Assert.Equal(100f, Player().CurrentHealth);
			Assert.False(Player().GetComponent<RagdollHelper>().ragdolled);
			Assert.True(UserProfile.RewardedVideoShowed);
			Click("ContinueButton");
			Assert.True(Shown("GamePanel"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0, DeadController.GetCountDead());

			// The video was already seen, so this death gets no offer: the end panel follows the
			// wait and the death is counted.
			Player().TakeDamage(150f, null, 0f);
			StandIn.Frames(3);
			Assert.False(Shown("ReplayRequestPanel"));
			StandIn.Wait(3.5f);
			Assert.True(Shown("EndPanel"));
			Assert.Equal(1, DeadController.GetCountDead());
		}

		[Fact]
		public void FacebookLoginOnTheOfferRegistersAndRevives()
		{
			StartLevel();
			Player().TakeDamage(150f, null, 0f);
			StandIn.Frames(3);
			Click("FacebookLoginButton");
			Assert.True(AppUsers.IsRegistered);
			Assert.True(Shown("ReplayDonePanel"));
			Assert.Equal(100f, Player().CurrentHealth);
		}

		[Fact]
		public void EscapeOnTheOfferShowsTheEndScreenAndCountsTheDeath()
		{
			StartLevel();
			Player().TakeDamage(150f, null, 0f);
			StandIn.Frames(3);
			// Escape declines the offer: the end panel shows at once, the death counts, health
			// stays 0 and level index 1 stays locked.
			StandIn.PressKey(KeyCode.Escape);
			StandIn.Step();
			Assert.True(Shown("EndPanel"));
			Assert.Equal(1, DeadController.GetCountDead());
			Assert.Equal(0f, Player().CurrentHealth);
			Assert.False(LevelsManager.GetStatus(1));
		}

		[Fact]
		public void NoReplayIsOfferedToARegisteredPlayerWhoHasSeenTheVideo()
		{
			var gm = StartLevel(true, true);
			// OnEnd with false ends the level as a loss; the 10 is paid as gold even so.
			gm.OnEnd(false, 10, 20);
			StandIn.Frames(3);
			Assert.False(Shown("ReplayRequestPanel"));
			Assert.Equal(10, AchievementsManager.CurrentGold);
			StandIn.Wait(3.5f);
			Assert.True(Shown("EndPanel"));
		}

		[Fact]
		public void UnlockNotifiesLevelsUpBlinksAndThePanelPaysOnce()
		{
			StartLevel();
			var glow = Go("CharacterGlow").GetComponent<Image>();
			// Progress 3 unlocks Quest master, and the level-up that follows shows as a second
			// notification, in that order.
			AchievementsManager.AddProgress("quests", 3);
			StandIn.Frames(5);
			var notes = Object.FindObjectsOfType<UINotification>().Select(n => n.messageText.text).ToList();
			Assert.Equal(new[] { "Achievement obtained\nQuest master", "Level Up!\nYour level now is 2" }, notes);
			// Two alpha readings three frames apart differ, which shows the glow blinks; opening
			// the character panel sets it to 0.
			float a = glow.color.a;
			StandIn.Frames(3);
			Assert.NotEqual(a, glow.color.a);
			Click("CharacterButton");
			Assert.True(Shown("CharacterPanel"));
			Assert.Equal(0f, glow.color.a);
			Click("CloseCharacterButton");
			StandIn.Wait(3f);
			Assert.Empty(Object.FindObjectsOfType<UINotification>());

			Object.FindObjectOfType<AchievementsUI>().ShowProfileWindow();
			StandIn.Step();
			Assert.Equal("2", Go("ProfileWindowHorizontal/ProfileLevel").GetComponent<Text>().text);
			var rows = Go("ProfileWindowHorizontal/AchievementsList").GetComponentsInChildren<AchievementPanel>();
			Assert.Equal(new[] { "quests", "kills", "cars" }, rows.Select(r => r.achievement.id));
			// Only the unlocked row shows a reward button, labelled with its 100 gold; the kills
			// row has none.
			Assert.Equal("+100", rows[0].rewardButton.GetComponentInChildren<Text>().text);
			Assert.False(rows[1].rewardButton.gameObject.activeSelf);
			Assert.True(StandIn.Click(rows[0].rewardButton.gameObject));
			StandIn.Frames(2);
			Assert.Equal(100, AchievementsManager.CurrentGold);
			// The list is read again because claiming rebuilds it; the claimed row hides its
			// button and reads 100 %.
			rows = Go("ProfileWindowHorizontal/AchievementsList").GetComponentsInChildren<AchievementPanel>();
			Assert.Equal(3, rows.Length);
			Assert.False(rows[0].rewardButton.gameObject.activeSelf);
			Assert.Equal("100 %", rows[0].progressText.text);
			Assert.True(StandIn.Click(rows[2].gameObject));
			StandIn.Frames(2);
			Assert.Equal("I got the achievement: Driver", typeof(SharingUI).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SharingUI.Instance));
		}

		[Fact]
		public void ARepeatedAchievementClaimedMovesToItsNextLevel()
		{
			StartLevel();
			AchievementsManager.AddProgress("cars", 1);
			Object.FindObjectOfType<AchievementsUI>().ShowProfileWindow();
			StandIn.Step();
			var cars = Go("ProfileWindowHorizontal/AchievementsList").GetComponentsInChildren<AchievementPanel>()[2];
			// cars needs 1, so one progress unlocks it; the claim pays 50 gold and moves it to
			// level 1, whose target is 5, so the progress of 1 reads 20 %.
			Assert.True(StandIn.Click(cars.rewardButton.gameObject));
			StandIn.Frames(2);
			var ach = AchievementsManager.GetAchievementByID("cars");
			Assert.Equal(50, AchievementsManager.CurrentGold);
			Assert.Equal(1, ach.currentLevel);
			Assert.False(ach.Unlocked);
			cars = Go("ProfileWindowHorizontal/AchievementsList").GetComponentsInChildren<AchievementPanel>()[2];
			Assert.False(cars.rewardButton.gameObject.activeSelf);
			Assert.Equal("20 %", cars.progressText.text);
		}

		[Fact]
		public void TheDebugOverlayAddsProgressXpAndGold()
		{
			StartLevel();
			StandIn.ClickGUI(new Vector2(10, 720 - 50 - 15));
			Assert.Equal(1, AchievementsManager.GetAchievementByID("quests").CurrentProgress);
			StandIn.ClickGUI(new Vector2(1200, 720 - 25));
			Assert.Equal(10000, AchievementsManager.CurrentXP);
			Assert.Equal(7, AchievementsManager.CurrentLvl);
			StandIn.ClickGUI(new Vector2(1200, 720 - 75));
			Assert.Equal(10000, AchievementsManager.CurrentGold);
		}
	}
}
