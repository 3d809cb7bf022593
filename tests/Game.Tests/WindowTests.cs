/*
 * Builds the UI root on StandIn and opens each window through its static Show call. The tests
 * check UIManager's stack of canvases: sorting orders renumbered from zero, which window is on
 * top, removal taking effect at frame end, and the banner strip sized from screen density or left
 * out offline. Windows close by being destroyed, so after a tap and a frame they are checked with
 * Unity's null test, as in !dialog.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using P = UINotificationParameters;

namespace Game.Tests
{
	/// UIManager and the windows, each opened as its callers open it.
	public class WindowTests : StandInTest
	{
		/// The UI root a scene holds: a 1280x720 canvas with UIManager, the main panel and the banner strip; ads if any.
		static UIManager Scene()
		{
			UIManager ui = null;
			StandIn.Build(() =>
			{
				var root = Kit.Canvas("UIRoot");
				((RectTransform)root.transform).sizeDelta = new Vector2(1280, 720);
				ui = root.gameObject.AddComponent<UIManager>();
				ui.mainPanel = (RectTransform)Kit.Make("MainPanel", root.transform).transform;
				ui.bannerPanel = (RectTransform)Kit.Make("BannerPanel", root.transform).transform;
				Kit.Make("AdsManager").AddComponent<AdsManager>();
			});
			// The step runs Start, so UIManager has laid out the main and banner panels before the
			// tests read them.
			StandIn.Step();
			return ui;
		}

		/// <summary>
		/// Tap steps a frame after the click, so a window's destroy has taken effect before it is
		/// checked.
		/// </summary>
		static void Tap(Component c) { StandIn.Click(c.gameObject); StandIn.Step(); }
		static bool Top(Component c) { return UIManager.isTopWindow(c.GetComponent<Canvas>()); }

		[Fact]
		public void WindowsOpenInFrontAndCloseFromTheirButtons()
		{
			Languages.Init();                                                  // the boot's language and loc table
			var root = Scene().GetComponent<Canvas>();
			var ui = root.GetComponent<UIManager>();
			// 2.625 is the phone's 420 dpi over 160. The main panel loses 131.25 px and, pivoted
			// at its top, keeps its top edge.
			Assert.Equal(new Vector2(0, -131.25f), ui.mainPanel.sizeDelta);   // 50 dp at density 2.625
			Assert.Equal(new Vector2(0.5f, 1), ui.mainPanel.pivot);
			Assert.Equal(new Vector2(0, 131.25f), ui.bannerPanel.sizeDelta);
			UIManager.SetToFront(root);                                        // as MainMenu opens its canvas

			var alert = AlertWindow.Show(XLocalization.Get("VK_success_invite"));
			Assert.Equal("Invitations sent", alert.alertText.text);
			bool yes = false, no = false;
			var dialog = DialogWindow.Show(XLocalization.Get("VK_you_sure"), () => yes = true, () => no = true);
			Assert.Equal("Invite your friends to the game?", dialog.alertText.text);
			// Each shown window goes one above the last: root 0, alert 1, dialog 2.
			Assert.Equal(new[] { 0, 1, 2 }, new Component[] { root, alert, dialog }.Select(c => c.GetComponent<Canvas>().sortingOrder));
			Assert.True(Top(dialog));
			// Tapping yes runs only the yes callback and destroys the dialog, which hands the top
			// back to the alert.
			Tap(dialog.yesButton);
			Assert.True(yes && !no && !dialog);
			Assert.True(Top(alert));

			bool accepted = false;                                             // QuestUI's first offer: accept only
			var offer = GTADialogWindow.Show("Taxi", "Drive the passenger", 100, 50, () => accepted = true);
			StandIn.Step();
			// With no discard callback, the discard button is hidden.
			Assert.False(offer.discardButton.gameObject.activeSelf);
			Assert.Equal(new[] { "Taxi", "Drive the passenger", "100", "50", "Accept" },
				new[] { offer.titleText, offer.descrText, offer.goldText, offer.expText, offer.acceptButton.GetComponentInChildren<Text>() }.Select(t => t.text));
			Tap(offer.acceptButton);
			Assert.True(accepted && !offer);

			int joins = 0, redirects = 0;
			var join = VkJoinGroupWindow.Show(XLocalization.Get("VK_game_group"), () => redirects++, () => joins++);
			Tap(join.joinButton);
			// A null redirect callback hides the redirect button. Close runs neither callback, so
			// joins stays at 1 from the join tap.
			var join2 = VkJoinGroupWindow.Show("", null, () => joins++);
			Assert.False(join2.redirectButton.gameObject.activeSelf);
			Tap(join2.closeButton);
			Assert.True(joins == 1 && redirects == 0 && !join && !join2);

			Tap(alert.okButton);
			Assert.False(alert);
			Assert.True(Top(root));
		}

		[Fact]
		public void NotificationsCloseByTimeOrByTap()
		{
			var root = Scene().GetComponent<Canvas>();
			UIManager.SetToFront(root);
			int taps = 0;
			// AchievementsUI's: 3 s in real time, drawn above the windows but not one of them.
			Time.timeScale = 0;
			var note = UINotification.ShowNotification(null, "Achievement obtained", 3f, false, () => taps++, P.TopSmall);
			// Order 1000 draws the notification above the windows while UIManager's top stays the
			// root. With timeScale at 0 it still closes after 3 s.
			Assert.Equal(1000, note.GetComponent<Canvas>().sortingOrder);
			Assert.True(Top(root));
			// A null sprite leaves the icon disabled.
			Assert.False(note.iconImage.enabled);
			StandIn.Wait(2.9f);
			Assert.True(note);
			StandIn.Wait(0.2f);
			Assert.False(note);
			Assert.Equal(0, taps);
			Time.timeScale = 1;

			// ShopUI's: modal, in front, kept until tapped.
			var bought = UINotification.ShowNotification(Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero),
				"The item was bought", 0, true, () => taps++, new P(new Vector2(400, 100), P.NotificationAchor.TOP, P.AnimationType.FROMTOP));
			// A modal notification joins the stack as the top window. Duration 0 keeps it past 10
			// s until its panel is tapped.
			Assert.True(Top(bought) && bought.iconImage.enabled);
			StandIn.Wait(10);
			Tap(bought.panel);
			Assert.True(taps == 1 && !bought);
			Assert.True(Top(root));

			// Each preset's anchor and pivot y follow its place: top 1, middle 0.5, bottom 0. Only
			// MiddleBig is 200 high.
			foreach (var (p, y, h) in new[] { (P.TopSmall, 1f, 100f), (P.MiddleBig, 0.5f, 200f), (P.BottomSmall, 0f, 100f) })
			{
				var n = UINotification.ShowNotification(null, "", 1f, false, null, p);
				Assert.Equal(new Vector2(0.5f, y), n.panel.anchorMax);
				Assert.Equal(new Vector2(0.5f, y), n.panel.pivot);
				Assert.Equal(new Vector2(400, h), n.panel.sizeDelta);
			}
		}

		[Fact]
		public void SortOrdersRenumberFromZeroAndRemovalPassesTheTopAtFrameEnd()
		{
			Scene();
			// The orders given at creation (7, 3, −5) are ignored; SetToFront renumbers the stack
			// from 0, back to front.
			Canvas x = Kit.Canvas("X", 7), y = Kit.Canvas("Y", 3), z = Kit.Canvas("Z", -5);
			UIManager.SetToFront(x);
			UIManager.SetToFront(y);
			Assert.Equal((0, 1), (x.sortingOrder, y.sortingOrder));
			UIManager.SetToFront(x);
			Assert.Equal((1, 0), (x.sortingOrder, y.sortingOrder));
			UIManager.SetToFront(z);
			Assert.Equal((0, 1, 2), (y.sortingOrder, x.sortingOrder, z.sortingOrder));
			Assert.True(UIManager.isTopWindow(z));
			// Remove leaves z as TopCanvas until the frame ends; after a Step, x is on top.
			UIManager.Remove(z);
			Assert.Equal(z, UIManager.TopCanvas);
			StandIn.Step();
			Assert.Equal(x, UIManager.TopCanvas);
			// The destroyed canvas is dropped at the next SetToFront, leaving y alone at order 0.
			Object.Destroy(x.gameObject);
			StandIn.Step();
			UIManager.SetToFront(y);
			Assert.Equal(new[] { y }, UIManager.Canvases);
			Assert.Equal(0, y.sortingOrder);
		}

		[Fact]
		public void BaseWindowGoesAboveEveryCanvasOnEachEnable()
		{
			BaseWindow window = null;
			StandIn.Build(() =>
			{
				Kit.Canvas("A", 0); Kit.Canvas("B", 5); Kit.Canvas("C", 5);
				window = Kit.Make("Window").AddComponent<BaseWindow>();
			});
			var canvas = window.GetComponent<Canvas>();
			// On enable, BaseWindow takes one above the highest order present: 5 + 1 = 6. After
			// re-enabling, its own 6 counts, giving 7.
			Assert.Equal(6, canvas.sortingOrder);
			window.gameObject.SetActive(false);
			window.gameObject.SetActive(true);
			Assert.Equal(7, canvas.sortingOrder);
		}

		[Fact]
		public void NoBannerStripOffline()
		{
			StandIn.SetInternet(NetworkReachability.NotReachable);
			var ui = Scene();
			// Offline no strip is made, and both panels keep RectTransform's default 100 by 100
			// size.
			Assert.Equal(new Vector2(100, 100), ui.mainPanel.sizeDelta);
			Assert.Equal(new Vector2(100, 100), ui.bannerPanel.sizeDelta);
		}
	}
}
