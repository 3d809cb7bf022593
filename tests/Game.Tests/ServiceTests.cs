/*
 * Exercises the menu and Level1 services (leaderboard, shop, casino, sharing, the social network
 * panel and the card collection) by clicking named UI objects through StandIn and checking texts,
 * PlayerPrefs and singleton state. Go accepts "Name#n" to pick the n-th active object of that
 * name, which the shop needs for its repeated buy buttons. Scene registers the scenes, reports the
 * network as reachable, loads the scene and clicks past any skip button, so each test starts at
 * the scene's own UI.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class ServiceTests : StandInTest
	{
		static GameObject Go(string name)
		{
			int hash = name.IndexOf('#');
			// The suffix is 1-based: "BuyButton#3" takes the third active BuyButton in scene
			// order, which is index 2.
			return hash < 0 ? StandIn.Find(name) : All(name.Substring(0, hash))[int.Parse(name.Substring(hash + 1)) - 1];
		}
		static void Click(string name) { Assert.True(StandIn.Click(Go(name)), name); StandIn.Frames(3); }
		static string Txt(string name) { return Go(name).GetComponent<Text>().text; }
		static bool Shown(string name) { var go = Go(name); return go && go.activeInHierarchy; }
		/// <summary>
		/// Results keep scene order, so the array asserts below also check the order of rows.
		/// </summary>
		static string[] Texts(string name) { return StandIn.SceneObjects.Where(g => g.activeInHierarchy && g.name == name).Select(g => g.GetComponent<Text>().text).ToArray(); }
		static GameObject[] All(string name) { return StandIn.SceneObjects.Where(g => g.activeInHierarchy && g.name == name).ToArray(); }
		/// <summary>
		/// Lists the clips played as one-shots on the sound player's AudioSource, by clip name.
		/// </summary>
		static string[] Sounds() { return StandIn.OneShots(SoundPlayer.Instance.GetComponent<AudioSource>()).Select(c => c.name).ToArray(); }

		static void Scene(string name)
		{
			Host.Scenes.Register();
			// Reachability is set before the load so that anything checking the network at start
			// sees it as online.
			StandIn.SetInternet(NetworkReachability.ReachableViaLocalAreaNetwork);
			StandIn.LoadScene(name);
			StandIn.Frames(5);
			// The skip button is clicked only when shown, so scenes without one load the same way.
			if (Shown("SkipButton")) Click("SkipButton");
		}

		[Fact]
		public void LeaderboardShowsTopGapAndPlayersNeighbours()
		{
			// currentUsers is in ascending score order, and cur 38 sits between a lower score and
			// one of at least 800. Rank counts from the top, 100 - 38 = 62, which is the red row
			// below.
			PlayerPrefs.SetInt("PlayerXP", 800);
			PlayerPrefs.SetInt("PlayerLevel", 1);
			PlayerPrefs.SetString("PlayerNickName", "Hero");
			Scene("Menu");
			Click("LeaderboardButton");
			var users = Multiplayer.Users.Instance.currentUsers;
			int cur = Multiplayer.Users.Instance.GetCurrentPositionRealPlayer();
			Assert.Equal(100, users.Count);
			Assert.True(users[cur - 1].score < 800 && users[cur + 1].score >= 800);
			Assert.Equal(38, cur);
			string[] Nicks() { return Go("Table").GetComponentsInChildren<Text>().Where(t => t.name == "Nick").Select(t => t.text).ToArray(); }
			// The expected table is the top three (first in lime, second in yellow), an ellipsis,
			// then two neighbours on each side of the player's red row.
			Assert.Equal(new[] {
				"<color=\"lime\">1." + users[99].name + "</color>", "<color=\"yellow\">2." + users[98].name + "</color>", "3." + users[97].name, "...",
				"60." + users[40].name, "61." + users[39].name, "<color=\"red\">62.Hero</color>", "63." + users[37].name, "64." + users[36].name }, Nicks());
			// The seventh Levels cell is the player's row, and PlayerLevel 1 is expected to
			// display as 2.
			Assert.Equal("<color=\"red\">2</color>", Go("Table").GetComponentsInChildren<Text>().Where(t => t.name == "Levels").ElementAt(6).text);
			StandIn.PressKey(KeyCode.Escape);
			StandIn.Frames(2);
			Assert.False(Shown("Table"));

			// The best player has no one above, the worst no one below: those rows are left out.
			PlayerPrefs.SetInt("PlayerXP", 5000);
			Click("LeaderboardButton");
			users = Multiplayer.Users.Instance.currentUsers;
			Assert.Equal(new[] { "<color=\"lime\">1.Hero</color>", "<color=\"yellow\">2." + users[98].name + "</color>", "3." + users[97].name, "...",
				"<color=\"red\">1.Hero</color>", "2." + users[98].name, "3." + users[97].name }, Nicks());
			StandIn.PressKey(KeyCode.Escape);
			StandIn.Frames(2);
			// With 0 XP the player ranks 100th. Skip(4) drops the top three and the ellipsis,
			// leaving the two above and the player.
			PlayerPrefs.SetInt("PlayerXP", 0);
			Click("LeaderboardButton");
			users = Multiplayer.Users.Instance.currentUsers;
			Assert.Equal(new[] { "98." + users[2].name, "99." + users[1].name, "<color=\"red\">100.Hero</color>" }, Nicks().Skip(4));
		}

		[Fact]
		public void ShopGoldBuyCoinPackCapAndRestore()
		{
			Scene("Menu");
			// 600 gold pays for one 500-gold armor but not a second.
			AchievementsManager.AddGold(600);
			Click("ShopButton");
			Assert.Equal(new[] { "Small coin pack", "Medium coin pack", "Armor", "Medkit" }, Texts("ItemName"));
			Assert.Equal(new[] { "Watch ADS", "Share", "500", "200" }, Texts("Cost"));
			Assert.Equal("600", Txt("ShopGold"));
			var armor = Shop.Instance.GetItemByID("armor");

			// The third button is armor's: buying takes 500 gold (600 to 100) and plays
			// buy_success.
			Click("BuyButton#3");
			Assert.Equal(1, armor.CurrentCount);
			Assert.Equal("100", Txt("ShopGold"));
			Assert.Equal("The item was bought\nArmor", Txt("Message"));
			Assert.Equal(new[] { "buy_success" }, Sounds());

			// With 100 gold the purchase fails, leaving the count and gold unchanged and playing
			// buy_error.
			Click("BuyButton#3");
			Assert.Equal(1, armor.CurrentCount);
			Assert.Equal(100, AchievementsManager.CurrentGold);
			Assert.Equal("buy_error", Sounds().Last());

			// The ad-paid small pack adds 1000 gold: 100 to 1100.
			Click("BuyButton#1");
			Assert.Equal(1100, AchievementsManager.CurrentGold);
			Click("BuyButton#3");
			Assert.Equal(2, armor.CurrentCount);
			// Four items are still listed but only three buy buttons remain, so armor at two has
			// lost its button.
			Assert.Equal(4, All("ItemName").Length);
			Assert.Equal(3, All("BuyButton").Length);

			// The medium pack opens the sharing window, and sharing there grants 4500 gold: 1100
			// to 5600.
			Click("BuyButton#2");
			Click("FBButton");
			Assert.Equal(5600, AchievementsManager.CurrentGold);
			Assert.Equal(1, Shop.Instance.GetItemByID("coins_medium").CurrentCount);

			// Restoring purchases grants the small pack's 1000 gold again: 5600 to 6600.
			Shop.Instance.RestorePurchase(string.Empty);
			StandIn.Frames(2);
			Assert.Contains("Restore complete\nSmall coin pack", Texts("Message"));
			Assert.Equal(6600, AchievementsManager.CurrentGold);
		}

		[Fact]
		public void Shop_PaymentKindsSwitchesCountsAndCaps()
		{
			Scene("Menu");
			var shop = Shop.Instance;
			try
			{
				// Each flag removes its payment kind: without ads and sharing only gold items are
				// listed, without gold only the ad pack is listed, and without the shop no item
				// list appears at all. The finally block turns every flag back on for the code
				// below.
				shop.useAds = shop.useSharing = false;
				Click("ShopButton");
				Assert.Equal(new[] { "Armor", "Medkit" }, Texts("ItemName"));
				Click("CloseShopButton");
				shop.useGold = false; shop.useAds = true;
				Click("ShopButton");
				Assert.Equal(new[] { "Small coin pack" }, Texts("ItemName"));
				Click("CloseShopButton");
				shop.useShop = false;
				Click("ShopButton");
				Assert.False(Shown("Items"));
			}
			finally { shop.useShop = shop.useGold = shop.useAds = shop.useSharing = true; }

			int ok = 0, failed = 0;
			AchievementsManager.AddGold(10000);
			// coins_big cannot be bought even with 10000 gold: the failure callback runs once,
			// success never runs, and neither the count nor the gold changes.
			shop.BuyItem(shop.GetItemByID("coins_big"), i => ok++, () => failed++);
			Assert.Equal(0, ok);
			Assert.Equal(1, failed);
			Assert.Equal(0, shop.GetItemByID("coins_big").CurrentCount);
			Assert.Equal(10000, AchievementsManager.CurrentGold);

		}

		/// <summary>
		/// Teleports the player, then waits three frames so triggers can fire.
		/// </summary>
		static void Walk(GameObject player, Vector3 to) { player.transform.position = to; StandIn.Frames(3); }

		[Fact]
		public void CasinoFromTheTriggerBetAndPlay()
		{
			Scene("Level1");
			AchievementsManager.AddGold(100);
			var player = Go("Player");
			var casino = Go("Casino").transform.position;
			var outside = casino + new Vector3(0, 0, 10);
			Walk(player, casino);
			Assert.Equal("You want to play in the casino?", Txt("DialogText"));
			Click("YesButton");
			Assert.False(Shown("DialogText"));
			Assert.Equal("10", Txt("Rate"));
			Assert.Equal("100", Txt("Money"));
			// The bet starts at 10 and moves in steps of 10: plus, plus, minus gives 20.
			Click("PlusButton"); Click("PlusButton"); Click("MinusButton");
			Assert.Equal("20", Txt("Rate"));
			Click("PlayButton");
			int gold = AchievementsManager.CurrentGold;
			// The round wins or loses the whole bet, 100 ± 20, and Won shows the signed amount.
			// The balance is also saved under "Money".
			Assert.True(gold == 120 && Txt("Won") == "20" || gold == 80 && Txt("Won") == "-20");
			Assert.Equal(gold.ToString(), Txt("Money"));
			Assert.Equal(gold, PlayerPrefs.GetInt("Money"));
			Click("CloseCasinoButton");
			Assert.False(Shown("Rate"));

			// A first re-entry opens one dialog, a second re-entry right after adds none, and
			// after 30 s a re-entry adds a second dialog.
			Walk(player, outside);
			Walk(player, casino);
			Assert.Single(All("DialogWindow(Clone)"));
			Walk(player, outside);
			Walk(player, casino);
			Assert.Single(All("DialogWindow(Clone)"));
			StandIn.Wait(30f);
			Walk(player, outside);
			Walk(player, casino);
			Assert.Equal(2, All("DialogWindow(Clone)").Length);
		}

		[Fact]
		public void Casino_BetStaysWithinStepsAndGold()
		{
			Scene("Level1");
			var casino = CasinoController.Instance;
			AchievementsManager.AddGold(35);
			casino.Show();
			StandIn.Frames(2);
			// With 35 gold, removing from the start still leaves 10, and five adds stop at 30, the
			// largest multiple of 10 the gold covers.
			casino.RemoveRate();
			Assert.Equal("10", Txt("Rate"));
			for (int i = 0; i < 5; i++) casino.AddRate();
			Assert.Equal("30", Txt("Rate"));
			casino.Close();
			StandIn.Frames(1);
			// With 5 gold left, below one step, the bet shows 0, and playing changes neither the
			// gold nor the empty Won text.
			AchievementsManager.RemoveGold(30);
			casino.Show();
			Assert.Equal("0", Txt("Rate"));
			casino.PlayButton();
			Assert.Equal(5, AchievementsManager.CurrentGold);
			Assert.Equal("", Txt("Won"));
		}

		[Fact]
		public void SharingFacebookAndTwitter()
		{
			Scene("Menu");
			Click("AchievementsButton");
			Click("ProfileShareButton");
			Assert.Equal("Share with friends", Txt("ShareMessage"));
			var ui = SharingUI.Instance;
			Click("FBButton");
			// A Facebook share marks itself complete and greys out its button.
			Assert.True(ui.FBCompleteImage.enabled);
			Assert.Equal(Color.grey, ui.FBButton.GetComponent<Image>().color);

			Click("TwitterButton");
			Assert.True(Shown("TwitterPin"));
			// Login opens the authorize page, and the PIN submitted afterwards stores the screen
			// name and token in PlayerPrefs.
			Click("TwitterLoginButton");
			Assert.StartsWith("https://api.twitter.com/oauth/authorize?oauth_token=req-", StandIn.OpenedUrls.Last());
			Go("TwitterPin").GetComponent<InputField>().text = "4711";
			Click("TwitterPinButton");
			string name = PlayerPrefs.GetString("TwitterUserScreenName");
			Assert.StartsWith("player_", name);
			Assert.StartsWith("acc-", PlayerPrefs.GetString("TwitterUserToken"));
			Assert.Equal(name, Txt("TwitterLoginText"));
			// Posting marks Twitter complete and closes the PIN panel. Opening Twitter again shows
			// no PIN panel, because a token is kept.
			Click("TwitterPostButton");
			Assert.True(ui.TwitterCompleteImage.enabled);
			Assert.False(Shown("TwitterPin"));
			Assert.True(Shown("FBButton"));
			Click("TwitterButton");
			Assert.False(Shown("TwitterPin"));
			Click("CloseShareButton");
			Assert.False(Shown("ShareMessage"));
		}

		[Fact]
		public void Twitter_PinBeforeLoginOrEmptyKeepsNoTokenAndKeptTokensPostLater()
		{
			Scene("Menu");
			SharingUI.Instance.Show("Share with friends", "", "", "hello");
			StandIn.Frames(2);
			// A PIN sent before login stores no token, an empty PIN after login stores none
			// either, and a post without a token does not complete.
			Click("TwitterButton");
			Go("TwitterPin").GetComponent<InputField>().text = "7390";
			Click("TwitterPinButton");
			Assert.Equal("", PlayerPrefs.GetString("TwitterUserToken"));
			Click("TwitterLoginButton");
			Go("TwitterPin").GetComponent<InputField>().text = "";
			Click("TwitterPinButton");
			Assert.Equal("", PlayerPrefs.GetString("TwitterUserToken"));
			Click("TwitterPostButton");
			Assert.False(SharingUI.Instance.TwitterCompleteImage.enabled);

			Click("TwitterButton");
			// Here the PIN is typed before Login is clicked and then submitted. The token survives
			// a scene reload, so the later post completes without logging in again.
			Go("TwitterPin").GetComponent<InputField>().text = "1";
			Click("TwitterLoginButton");
			Click("TwitterPinButton");
			StandIn.LoadScene("Menu");
			StandIn.Frames(5);
			SharingUI.Instance.Show("Share with friends", "", "", "hello again");
			StandIn.Frames(2);
			Click("TwitterButton");
			Click("TwitterPostButton");
			Assert.True(SharingUI.Instance.TwitterCompleteImage.enabled);
		}

		[Fact]
		public void VkLoginFriendsGroupsInviteLogout()
		{
			Scene("Menu");
			// Login fills in the user name, a photo and four friends, and hides the login button.
			Click("VKButton");
			Assert.True(Shown("VkLoginButton"));
			Assert.False(Shown("InviteButton"));
			Click("VkLoginButton");
			Assert.Equal("Ivan Petrov", Txt("VkUserName"));
			Assert.NotNull(Go("VkUserPhoto").GetComponent<RawImage>().texture);
			Assert.Equal(new[] { "Anna Smirnova", "Oleg Ivanov", "Maria Volkova", "Pavel Kuznetsov" }, new[] { 1, 2, 3, 4 }.Select(i => Txt("Name" + i)));
			Assert.False(Shown("VkLoginButton"));
			var vk = VkIntegration.Instance;
			Assert.False(vk.IsGameComunitySubscribe || vk.IsVKGameSubscribe);

			// Joining each group sets only that group's flag, and reopening the joined game group
			// offers no Join button.
			Click("JoinGameGroupButton");
			Click("JoinButton");
			Assert.Equal("You joined the group", Txt("AlertText"));
			Click("OkButton");
			Assert.True(vk.IsGameComunitySubscribe);
			Click("JoinPlatformGroupButton");
			Click("JoinButton");
			Click("OkButton");
			Assert.True(vk.IsVKGameSubscribe);
			Click("JoinGameGroupButton");
			Assert.False(Shown("JoinButton"));
			Click("CloseGroupWindowButton");

			Click("InviteButton");
			Assert.Equal("Invite your friends to the game?", Txt("DialogText"));
			Click("YesButton");
			Assert.Equal("Invitations sent", Txt("AlertText"));
			Click("OkButton");

			Click("LogoutButton");
			Assert.True(Shown("VkLoginButton"));
			Assert.False(Shown("InviteButton"));
			Assert.False(Shown("VkUserName"));
		}

		[Fact]
		public void Vk_SubscriptionFlagsFollowTheGroupsAndJoinErrors()
		{
			Scene("Menu");
			var vk = VkIntegration.Instance;
			// Both flags are set true before login, and the login clears them, so they reflect the
			// logged-in account rather than earlier state.
			vk.IsGameComunitySubscribe = vk.IsVKGameSubscribe = true;
			Click("VKButton");
			Click("VkLoginButton");
			Assert.False(vk.IsGameComunitySubscribe || vk.IsVKGameSubscribe);
			var c = VkIntegrationUI.Instance.GetComponent<VkIntegrationController>();
			// Joining by the platform id sets only that flag, and the unknown id "club" brings up
			// the error alert.
			c.JoinGroupById(vk.IdGroupPlatform);
			StandIn.Frames(3);
			Assert.True(vk.IsVKGameSubscribe);
			Assert.False(vk.IsGameComunitySubscribe);
			Click("OkButton");
			c.JoinGroupById("club");
			StandIn.Frames(3);
			Assert.Equal("Something went wrong, try again", Txt("AlertText"));
			Click("OkButton");
			Click("InviteButton");
			// Declining the invite dialog shows no alert.
			Click("NoButton");
			Assert.False(Shown("AlertText"));

			// A logout before the answers come back makes them errors, which change nothing; a
			// window placed in the scene waits for Show.
			var log = new System.IO.StringWriter();
			// Console output is captured so that any exception logged during the logout sequence
			// or the window rebuild fails the last assert. The finally block restores the real
			// writer.
			var console = System.Console.Out;
			System.Console.SetOut(log);
			try
			{
				Assert.True(StandIn.Click(Go("LogoutButton")));
				Assert.True(StandIn.Click(Go("VkLoginButton")));
				Assert.True(StandIn.Click(Go("LogoutButton")));
				StandIn.Frames(3);
				// The platform subscription made earlier stays set through the logouts.
				Assert.True(vk.IsVKGameSubscribe);
				Object.Destroy(VkIntegrationUI.Instance.gameObject);
				Object.Instantiate(Resources.Load<VkIntegrationUI>("VkIntegration/VkIntegrationUI"));
				StandIn.Frames(3);
			}
			finally { System.Console.SetOut(console); }
			Assert.DoesNotContain("Exception", log.ToString());
		}

		[Fact]
		public void CollectionCardsFragmentsAndBuying()
		{
			Scene("Menu");
			Click("CollectionButton");
			// All three cards start closed with no fragments: 3, 2 and 5 are needed.
			Assert.Equal(new[] { "Sports car 0/3 Closed", "Golden gun 0/2 Closed", "City tower 0/5 Closed" }, Texts("CardText"));
			Click("CloseCollectionButton");

			CollectionItem added = null;
			System.Action<CollectionItem> seen = i => added = i;
			// The handler records the last card that received a fragment. It is removed in finally
			// so the static event keeps no test handler.
			Collection.OnAddFragment += seen;
			try
			{
				// Two fragments put the car in progress, and two more complete it at 3/3. The
				// single fragment after that goes to the gun, which shows 1/2 later.
				Collection.AddFragmentNextCardStatic(2);
				Assert.Equal(CollectionItemState.Progress, added.CurrentItemState);
				Collection.AddFragmentNextCardStatic(2);
				Assert.Equal("card_car", added.id);
				Assert.Equal(CollectionItemState.Success, added.CurrentItemState);
				Collection.AddFragmentNextCardStatic();
				Assert.Equal("card_gun", added.id);
			}
			finally { Collection.OnAddFragment -= seen; }

			// Buying the gun keeps its 1/2 progress, while buying the tower moves it from Closed
			// to Open. The gun is then the next unfinished card, and no bought card remains
			// unfinished.
			Collection.BuyItemStatic("card_gun");
			Collection.BuyItemStatic("card_tower");
			Assert.Equal("card_gun", Collection.GetNextItemNoSuccessStatic().id);
			Assert.Null(Collection.GetNextOnlyBuyItemNoSuccessStatic());
			Click("CollectionButton");
			Assert.Equal(new[] { "Sports car 3/3 Collected", "Golden gun 1/2 In progress", "City tower 0/5 Open" }, Texts("CardText"));

			// Once every card is collected or open, a fragment has no card to go to.
			Collection.AddFragmentNextCardStatic();
			Assert.Null(Collection.GetNextItemNoSuccessStatic());
			// A second fragment with no card to take it must not throw.
			Collection.AddFragmentNextCardStatic();
		}
	}
}
