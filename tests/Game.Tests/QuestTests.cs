/*
 * Drives the quest flow of the Level1 scene through StandIn: each test writes the saved quest
 * index, loads the scene, waits simulated time for the offer, accepts it and then changes the
 * world (damage, positions, inventory) to check completion, failure, rewards and the next offer.
 * The helpers find objects by name, click them and then advance three frames, so UI handlers have
 * run before the next assert. PlayerPrefs key "CurQuest" is the record of progress the tests read:
 * it goes up by one on completion and stays the same on failure.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

namespace Game.Tests
{
	public class QuestTests : StandInTest
	{
		static GameObject Go(string name) { return StandIn.Find(name); }
		/// <summary>
		/// A missing or destroyed object counts as hidden, because its implicit bool is false and
		/// the &amp;&amp; stops before activeInHierarchy.
		/// </summary>
		static bool Shown(string name) { var g = Go(name); return g && g.activeInHierarchy; }
		static string Txt(string name) { return Go(name).GetComponent<Text>().text; }
		/// <summary>
		/// The name is passed as the assert message, so a failed click reports which button it was.
		/// </summary>
		static void Click(string name) { Assert.True(StandIn.Click(Go(name)), name); StandIn.Frames(3); }
		/// <summary>
		/// Matches any active Text with exactly this string, for messages whose object names the
		/// tests do not rely on.
		/// </summary>
		static bool Seen(string text) { return StandIn.SceneObjects.Any(g => g.activeInHierarchy && g.GetComponent<Text>() && g.GetComponent<Text>().text == text); }
		/// <summary>
		/// PlayerPrefs.GetInt returns 0 for an absent key, so a fresh run reads as quest 0.
		/// </summary>
		static int CurQuest { get { return PlayerPrefs.GetInt("CurQuest"); } }
		static Transform Player { get { return CharParameters.inst.transform; } }

		/// <summary>
		/// Language is fixed to English before the load so the exact strings asserted below match,
		/// and CurQuest is written before LoadScene because the tests expect the offer to follow
		/// it: StartLevel(1) yields the taxi quest, for example.
		/// </summary>
		static void StartLevel(int curQuest = 0)
		{
			XLocalization.langIndex = 0;
			XLocalization.language = "English";
			PlayerPrefs.SetInt("CurQuest", curQuest);
			Host.Scenes.Register();
			StandIn.LoadScene("Level1");
			StandIn.Frames(3);
		}

		/// <summary>
		/// The first test shows the quest button still hidden at 11.5 s and shown at 12.5 s, so
		/// 12.2 s clears the offer delay. The returned quest is later checked through its implicit
		/// bool, which turns false once the quest object is destroyed.
		/// </summary>
		static BaseQuest Accept()
		{
			StandIn.Wait(12.2f);
			Click("QuestButton");
			Click("AcceptButton");
			return GTAQuestSystem.inst.CurrentQuest;
		}

		/// <summary>
		/// Bandit enemies are told apart from other AI characters only by their name prefix.
		/// </summary>
		static AIChar[] Enemies() { return Object.FindObjectsOfType<AIChar>().Where(a => a.name.StartsWith("Bandit")).ToArray(); }

		[Fact]
		public void OfferAcceptFailByTimeThenCompleteWithRewardsAndNextOffer()
		{
			StartLevel();
			StandIn.Wait(11.5f);
			Assert.False(Shown("QuestButton"));
			StandIn.Wait(1f);
			Assert.True(Shown("QuestButton"));
			Click("QuestButton");
			Assert.Equal("Street cleaning", Txt("TitleText"));
			Assert.Equal("200", Txt("GoldText"));
			Assert.True(Shown("AcceptButton"));
			Assert.False(Shown("DiscardButton"));
			Click("AcceptButton");
			Assert.False(Shown("QuestButton"));
			Assert.False(Shown("TitleText"));
			// The timer reads 01 : 59 right after accepting, and 120.1 s later the quest has
			// failed.
			Assert.Equal("Time left : 01 : 59", Txt("TimeText"));
			Assert.Equal("Enemies left : 2", Txt("EnemyText"));

			// Failure hides the timer and leaves CurQuest at 0, so the same quest is offered
			// again.
			StandIn.Wait(120.1f);
			Assert.True(Seen("Quest failed"));
			Assert.False(Shown("TimeText"));
			Assert.Equal(0, CurQuest);

			// Gold and XP are captured before the retry so that rewards are checked as deltas: 200
			// gold and 300 XP.
			int gold = AchievementsManager.CurrentGold, xp = AchievementsManager.CurrentXP;
			Accept();
			Assert.Equal("Enemies left : 2", Txt("EnemyText"));
			// 100 damage kills each bandit, and the 1.1 s wait gives the quest time to notice that
			// none are left.
			foreach (var e in Enemies()) e.GetComponent<CharLife>().TakeDamage(100f);
			StandIn.Wait(1.1f);
			Assert.True(Seen("Quest completed"));
			Assert.Equal(1, CurQuest);
			Assert.Equal(gold + 200, AchievementsManager.CurrentGold);
			Assert.Equal(xp + 300, AchievementsManager.CurrentXP);
			Assert.Equal(1, AchievementsManager.GetAchievementByID("quests").CurrentProgress);
			Assert.Equal("The street is quiet again.", Txt("DoneText"));
			Assert.False(GTAQuestSystem.inst.CurrentQuest);

			// After completion the next offer is the taxi quest, and unlike the first offer it can
			// be declined.
			StandIn.Wait(12.2f);
			Click("QuestButton");
			Assert.Equal("Taxi driver", Txt("TitleText"));
			Assert.True(Shown("DiscardButton"));
		}

		[Fact]
		public void EnemiesSpawnFromNpcAssetAttackWithin20AndQuestEndsWhenNoneLeft()
		{
			StartLevel();
			var quest = Accept();
			var enemies = Enemies();
			Assert.Equal(2, enemies.Length);
			// Both bandits spawn within 7.1 units of (0, 0, 40).
			Assert.All(enemies, e => Assert.True(Vector3.Distance(e.transform.position, new Vector3(0, 0, 40)) < 7.1f));
			var life = Player.GetComponent<CharLife>();

			// In both placements the enemy is half a unit from the player, so only their absolute
			// positions differ: the enemy is 21 units from z 40 here and 20 units below. The test
			// expects an attack only in the second case.
			Player.position = new Vector3(0, 0, 19.5f);
			enemies[0].transform.position = new Vector3(0, 0, 19f);
			StandIn.Wait(2f);
			Assert.Equal(100f, life.CurrentHealth);
			Player.position = new Vector3(0, 0, 20.5f);
			enemies[0].transform.position = new Vector3(0, 0, 20f);
			StandIn.Wait(1.1f);
			Assert.True(life.CurrentHealth < 100f);

			enemies[0].GetComponent<CharLife>().TakeDamage(100f);
			StandIn.Wait(1.1f);
			Assert.Equal("Enemies left : 1", Txt("EnemyText"));
			Assert.True(quest);
			// The last bandit is destroyed rather than killed, and the quest still ends, so
			// completion follows how many enemies remain.
			Object.Destroy(enemies[1].gameObject);
			StandIn.Wait(1.1f);
			Assert.False(quest);
			Assert.Equal(1, CurQuest);
		}

		[Fact]
		public void TaxiCarriesEachPassengerToTheEndMarkerThenCompletes()
		{
			StartLevel(1);
			Accept();
			var car = Go("ParkedCar").transform;
			// Standing one unit beside the car makes the enter button available.
			Player.position = car.position + Vector3.right;
			StandIn.Frames(2);
			Click("CarEnterBtn");
			Assert.Same(car, CarEnterBtn.inst.GetTargetCar());
			Transform prev = null;
			for (int i = 1; i <= 2; i++)
			{
				// Single throws unless exactly one passenger other than last round's exists: on
				// the first pass that is the only passenger, and on the second it is the new one.
				var passenger = Object.FindObjectsOfType<IsQuestCompleteThenDestroyGO>().Single(p => p.transform != prev).transform;
				Assert.True(Vector3.Distance(passenger.position, Go("Route/Start" + i).transform.position) < 0.1f);
				Assert.True(Shown("Route/Start" + i));
				Assert.False(Shown("Route/End" + i));
				// Bringing the car within a unit of the passenger boards them: the passenger goes
				// inactive and that leg's End marker appears.
				car.position = passenger.position + Vector3.forward;
				StandIn.Frames(2);
				Assert.False(passenger.gameObject.activeSelf);
				Assert.True(Shown("Route/End" + i));
				if (i == 1)
				{
					// While driving, the enter button gets out of the car, which puts the
					// passenger back out and hides the End marker.
					Click("CarEnterBtn");
					Assert.True(passenger.gameObject.activeSelf);
					Assert.False(Shown("Route/End1"));
					// Put out mid-ride, the passenger waits to be picked up again.
					StandIn.Wait(11f);
					Assert.True(passenger != null);
					Click("CarEnterBtn");
					car.position = passenger.position + Vector3.forward;
					StandIn.Frames(2);
					Assert.False(passenger.gameObject.activeSelf);
				}
				car.position = Go("Route/End" + i).transform.position;
				StandIn.Frames(2);
				// The first passenger is let out at the marker, within 1.6 units of the car.
				if (i == 1) Assert.True(passenger.gameObject.activeSelf && Vector3.Distance(passenger.position, car.position) < 1.6f);
				prev = passenger;
			}
			Assert.True(Seen("Quest completed"));
			Assert.Equal(2, CurQuest);
		}

		[Fact]
		public void TaxiFailsWhenThePassengerDies()
		{
			StartLevel(1);
			Accept();
			// Single also proves that only one passenger exists when the quest starts.
			var passenger = Object.FindObjectsOfType<IsQuestCompleteThenDestroyGO>().Single();
			passenger.GetComponent<CharLife>().TakeDamage(100f);
			StandIn.Frames(3);
			Assert.True(Seen("Quest failed"));
			// The dead passenger is destroyed, and CurQuest stays at 1.
			Assert.False(passenger);
			Assert.Equal(1, CurQuest);
		}

		[Fact]
		public void CinemaRestoresHealthAndStaminaAndCompletesTheQuestOnceEvery30s()
		{
			StartLevel(2);
			var quest = Accept();
			var life = Player.GetComponent<CharLife>();
			var tpc = Player.GetComponent<ThirdPersonCharacter>();
			life.TakeDamage(50f);
			// Health and stamina are lowered first so the restore can be seen.
			tpc.staminaParam = 0.2f;
			Player.position = new Vector3(30, 0, 0);
			StandIn.Frames(3);
			Assert.Equal("Watch a film at the cinema? Your health and stamina will be restored.", Txt("QuestionText"));
			Click("WatchButton");
			Assert.Equal(life.maxHealth, life.CurrentHealth);
			Assert.Equal(tpc.staminaMaxParam, tpc.staminaParam);
			Assert.False(quest);
			Assert.Equal(3, CurQuest);
			Assert.False(Shown("UICinimaMessage(Clone)"));

			// Coming back 10 s later shows no prompt, and after a further 20 s (30 s in all) it
			// shows again.
			Player.position = Vector3.zero;
			StandIn.Wait(10f);
			Player.position = new Vector3(30, 0, 0);
			StandIn.Frames(3);
			Assert.Null(Object.FindObjectOfType<UICinimaMessage>());
			Player.position = Vector3.zero;
			StandIn.Wait(20f);
			Player.position = new Vector3(30, 0, 0);
			StandIn.Frames(3);
			Assert.NotNull(Object.FindObjectOfType<UICinimaMessage>());
			Click("ExitButton");
			Assert.Null(Object.FindObjectOfType<UICinimaMessage>());
		}

		[Fact]
		public void WeaponQuestGives100GoldAndCompletesWhenAWeaponIsGained()
		{
			StartLevel(3);
			int gold = AchievementsManager.CurrentGold;
			var quest = Accept();
			// Accepting pays 100 gold up front, and getting an AK47 into the inventory pays
			// another 100 and completes the quest.
			Assert.Equal(gold + 100, AchievementsManager.CurrentGold);
			// Two seconds without a weapon show that the quest does not complete by itself.
			StandIn.Wait(2f);
			Assert.True(quest);
			CharParameters.inst.InventarAk47 = 1;
			StandIn.Frames(2);
			Assert.False(quest);
			Assert.Equal(4, CurQuest);
			Assert.Equal(gold + 200, AchievementsManager.CurrentGold);
		}

		[Fact]
		public void TargetDiesAndTheQuestEnds()
		{
			StartLevel(4);
			var quest = Accept();
			var target = Object.FindObjectOfType<IsDieThenQuestComplete>();
			Assert.Null(target.transform.parent);
			Assert.True(target.GetComponent<IndicateObjOnMap>().enabled);
			// The text lists name, position and health, and 30 damage takes health from 50 to 20,
			// which the second assert expects.
			Assert.Equal("Quest world: Boss (0, -30) health 50", Txt("QuestWorld"));
			target.GetComponent<CharLife>().TakeDamage(30f);
			StandIn.Frames(2);
			Assert.True(quest);
			Assert.Equal("Quest world: Boss (0, -30) health 20", Txt("QuestWorld"));
			target.GetComponent<CharLife>().TakeDamage(30f);
			StandIn.Frames(2);
			Assert.False(quest);
			Assert.False(target);
			Assert.Equal("Quest world: nothing", Txt("QuestWorld"));
			Assert.True(Seen("Quest completed"));
			Assert.Equal(5, CurQuest);
		}

		[Fact]
		public void TimedOutBossQuestTakesTheBossAway()
		{
			StartLevel(4);
			Accept();
			var target = Object.FindObjectOfType<IsDieThenQuestComplete>();
			// 151 s runs past the boss quest's limit: the quest fails, the boss is removed and
			// CurQuest stays at 4.
			StandIn.Wait(151f);
			Assert.True(Seen("Quest failed"));
			Assert.False(target);
			Assert.Equal(4, CurQuest);
		}

		[Fact]
		public void FireStartPointShowsTheFlamesWhichFireDamageEatsThenPutsOut()
		{
			StartLevel(5);
			// Narrowing the random list to the Fire quest means CurQuest 5, beyond the ordered
			// quests, can only offer Fire.
			GTAQuestSystem.inst.randomQuests = new[] { Resources.Load<BaseQuest>("Quests/Fire") };
			Accept();
			Assert.False(Shown("Flames"));
			// Reaching (20, 0, 20) triggers the start point, which hides itself and shows the
			// flames.
			Player.position = new Vector3(20, 0, 20);
			StandIn.Frames(3);
			Assert.True(Shown("Flames"));
			Assert.False(Shown("FireStartPoint"));
			StandIn.Frames(2);
			var flame = Go("Flames/Flame1").GetComponent<FlameObject>();
			// Resistance reads 5 after 15 damage, so it started at 20. Total damage then runs 30,
			// 40 and 41: the test expects Flame2 to appear only after 40, and Flame1 to be
			// destroyed only after 41.
			flame.DealFireDamage(15f);
			Assert.Equal(5f, flame.FireResistance);
			flame.DealFireDamage(15f);
			Assert.True(Shown("Flames/Flame1"));
			Assert.False(Shown("Flames/Flame2"));
			flame.DealFireDamage(10f);
			StandIn.Frames(1);
			Assert.True(flame);
			Assert.True(Shown("Flames/Flame2"));
			flame.DealFireDamage(1f);
			StandIn.Frames(1);
			Assert.False(flame);
		}

		[Fact]
		public void QuestTimerCountsDownOnlyWhenItHasATime()
		{
			StartLevel(3);
			// A time of 0 on the loaded asset means no limit: no timer is shown, and the quest is
			// still running after 150 s.
			Resources.Load<BaseQuest>("Quests/Weapon").time = 0f;
			var quest = Accept();
			Assert.False(Shown("TimeText"));
			StandIn.Wait(150f);
			Assert.True(quest);
		}

		[Fact]
		public void QuestsAreOfferedInOrderThenAtRandomAndDeclineKeepsTheOffer()
		{
			// Titles are listed in offer order, so index 4 is the quest that CurQuest 4 offers.
			string[] titles = { "Street cleaning", "Taxi driver", "Night at the movies", "Armed and ready", "Take down the boss", "Fire!" };
			StartLevel(4);
			StandIn.Wait(12.2f);
			Click("QuestButton");
			Assert.Equal(titles[4], Txt("TitleText"));
			// Declining closes the offer without creating any BaseQuest, and the button is back 30
			// s later.
			Click("DiscardButton");
			Assert.False(Shown("TitleText"));
			StandIn.Wait(30f);
			Assert.True(Shown("QuestButton"));
			Assert.Null(Object.FindObjectOfType<BaseQuest>());

			var seen = new System.Collections.Generic.HashSet<string>();
			// Thirty seeded runs at CurQuest 5 must between them offer all six titles, including
			// the first five, so beyond the ordered list the offer is drawn at random from every
			// quest.
			for (int i = 0; i < 30; i++)
			{
				StandIn.Reset();
				Random.InitState(i);
				StartLevel(5);
				StandIn.Wait(12.2f);
				Click("QuestButton");
				seen.Add(Txt("TitleText"));
			}
			Assert.Equal(titles.OrderBy(t => t), seen.OrderBy(t => t));
		}
	}
}
