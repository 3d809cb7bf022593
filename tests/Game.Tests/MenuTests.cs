/*
 * Drives the Menu scene through the StandIn host, with frames, clicks, key presses, drags and
 * waits, and checks what the player sees at boot, in the menu, on registering, in settings and
 * localization, while loading levels and on the lottery page, then the language, localization and
 * quality rules on their own. Game state lives in statics, so StartMenu clears MainMenu's
 * once-a-run flags by reflection and registers the scenes before loading Menu. Tests that change
 * LevelsManager or AppInfo put the old value back in finally. Click asserts the click found a
 * target and steps three frames; Press steps two.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// The Menu scene of host/ as the player meets it, then the rules it rests on.
	public class MenuTests : StandInTest, IDisposable
	{
		/// The loc table is left in English for the tests that follow.
		public new void Dispose()
		{
			// The class lists IDisposable again, so xUnit's dispose through that interface reaches
			// this hiding method, not only the base one; base.Dispose still runs, after the
			// language is reset.
			XLocalization.langIndex = 0;
			XLocalization.language = "English";
			base.Dispose();
		}

		static GameObject Go(string name) { return StandIn.Find(name); }
		static void Click(string name) { Assert.True(StandIn.Click(Go(name)), name); StandIn.Frames(3); }
		/// <summary>
		/// A null from Find counts as not shown instead of throwing.
		/// </summary>
		static bool Shown(string name) { var go = Go(name); return go != null && go.activeInHierarchy; }
		static string TextOf(string name) { return Go(name).GetComponent<Text>().text; }
		static void Press(KeyCode key) { StandIn.PressKey(key); StandIn.Frames(2); }
		static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

		/// A new run: MainMenu's once-a-run flags cleared, the scenes registered, Menu loaded.
		static MainMenu StartMenu(bool forgetRun = true)
		{
			// With forgetRun false the flags are kept and scene registration is skipped, so a
			// second load acts like coming back to the menu within the same run.
			if (forgetRun)
			{
				foreach (var flag in new[] { "noInternetWindowShowed", "socialPanelShowed" })
					typeof(MainMenu).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
				Host.Scenes.Register();
			}
			StandIn.LoadScene("Menu");
			StandIn.Frames(5);
			return MainMenu.Instance;
		}

		/// From a new run to the main panel (the sign-in offer skipped).
		static MainMenu StartAtMainPanel()
		{
			var menu = StartMenu();
			Click("SkipButton");
			Assert.True(Shown("MainPanel"));
			return menu;
		}

		// ---- Boot ----

		[Fact]
		public void BootOffersSignInOnceARunThenTheMenu_InTheLocTablesEnglish()
		{
			StartMenu();
			Assert.Equal("English", XLocalization.language);
			Assert.True(Shown("SocialPanel"));
			Assert.False(Shown("MainPanel"));
			Assert.Equal("Sign in with Facebook", TextOf("FacebookButtonText"));

			// The flags set by the first load still hold, so the sign-in offer is skipped.
			StartMenu(forgetRun: false);
			Assert.True(Shown("MainPanel"));
			Assert.False(Shown("SocialPanel"));
			Assert.Equal("Play", TextOf("PlayButtonText"));
		}

		[Fact]
		public void OfflineBootShowsTheConnectionNoticeAndItsConfirmButton()
		{
			// Set before StartMenu so the boot itself sees no connection.
			StandIn.SetInternet(NetworkReachability.NotReachable);
			StartMenu();
			Assert.True(Shown("InitPanel"));
			Assert.Equal(XLocalization.Get("WifiConnectionRequire"), TextOf("Notify"));
			Assert.StartsWith("An internet connection is required", TextOf("Notify"));
			Assert.True(Shown("ConfirmButton"));

			Click("ConfirmButton");
			Assert.True(Shown("SocialPanel"));
			Assert.False(Shown("InitPanel"));
		}

		[Fact]
		public void ARegisteredPlayerBootsStraightToTheMenu()
		{
			// Registered before the boot, the player skips the sign-in offer even though StartMenu
			// cleared the flags.
			AppUsers.Instance.LoginEmailAndRegisterUser("player@example.com", null, null);
			StartMenu();
			Assert.True(Shown("MainPanel"));
			Assert.False(Shown("SocialPanel"));
		}

		// ---- Menu ----

		[Fact]
		public void PlaySettingsBackEscapeAndExit()
		{
			StartAtMainPanel();
			Click("PlayButton");
			Assert.True(Shown("LevelsPanel"));
			Assert.True(Shown("Level3Button"));
			Click("BackButton");
			Assert.True(Shown("MainPanel"));

			Click("SettingsButton");
			Assert.True(Shown("SettingsPanel"));
			// Escape on a sub-panel returns to the main panel; on the main panel it opens the exit
			// question, and a second Escape dismisses it.
			Press(KeyCode.Escape);
			Assert.True(Shown("MainPanel"));

			Press(KeyCode.Escape);
			Assert.True(Shown("ExitPanel"));
			Assert.Equal("Exit the game?", TextOf("ExitQuestion"));
			Press(KeyCode.Escape);
			Assert.True(Shown("MainPanel"));

			Assert.False(StandIn.QuitRequested);
			Click("ExitButton");
			Assert.True(StandIn.QuitRequested);

			// levelsCount is forced to 1 by reflection, and with one level Play goes to Level1
			// itself, as the 0.3 s wait then shows; finally sets it back to 3, the count seen
			// earlier with Level3Button.
			var count = typeof(LevelsManager).GetField("levelsCount", BindingFlags.NonPublic | BindingFlags.Instance);
			count.SetValue(LevelsManager.Instance, 1);
			try
			{
				Click("PlayButton");
				StandIn.Wait(0.3f);
				Assert.Equal("Level1", ActiveScene);
				Assert.Equal(0, LevelsManager.CurrentLevel);
			}
			finally { count.SetValue(LevelsManager.Instance, 3); }
		}

		[Fact]
		public void TheWindowButtonsOpenTheirWindows_AndEscapeClosesThem()
		{
			StartAtMainPanel();

			Click("AchievementsButton");
			Assert.True(Shown("ProfileWindowHorizontal"));
			Assert.Equal("1", TextOf("ProfileLevel"));
			Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<AchievementPanel>().Count(p => p.transform.parent.name == "AchievementsList"));
			Click("ProfileCloseButton");
			Assert.False(Shown("ProfileWindowHorizontal"));
			StandIn.Step();

			// Each window comes to the front; Escape closes it and the menu is on top again.
			foreach (var (button, window) in new[] { ("ShopButton", typeof(ShopUI)), ("LeaderboardButton", typeof(MultiplayerPanel)),
				("VKButton", typeof(VkIntegrationUI)), ("CollectionButton", typeof(CollectionUI)) })
			{
				Click(button);
				var opened = (Component)UnityEngine.Object.FindObjectOfType(window);
				Assert.True(opened != null, button);
				Assert.Same(opened.GetComponent<Canvas>(), UIManager.TopCanvas);
				Press(KeyCode.Escape);
				Assert.Same(MainMenu.Instance.GetComponent<Canvas>(), UIManager.TopCanvas);
				Assert.True(Shown("MainPanel"), button);
			}
		}

		[Fact]
		public void TheLinkButtonsOpenTheAppInfoPages()
		{
			StartAtMainPanel();
			Click("FollowUsButton");
			Click("MoreAppsButton");
			// OpenedUrls keeps click order, so the array order matters.
			Assert.Equal(new[] { AppInfo.Instance.FacebookPublicUrl, AppInfo.Instance.AccountUrl }, StandIn.OpenedUrls);
		}

		// ---- Register ----

		[Fact]
		public void FacebookRegistersReturnsToTheMenuAndPostsTheShare()
		{
			StartMenu();
			bool posted = false;
			// Registered before the click so the share made on registering is caught; posted is
			// true only for a result that was not cancelled.
			Sharing.Instance.RegisterCallbacks(result => posted = !result.Cancelled);
			Click("FacebookButton");
			Assert.True(AppUsers.IsRegistered);
			Assert.True(Shown("MainPanel"));
			Assert.True(posted);
			Assert.Contains(AppInfo.Instance.AppUrl, Sharing.Instance.Description);
		}

		[Fact]
		public void EmailRejectsAnInvalidAddressThenRegistersAValidOne()
		{
			var menu = StartMenu();
			Click("EmailButton");
			Assert.True(Shown("EmailPanel"));

			menu.emailInputField.text = "abc";
			// The error text replaces the typed address in the field rather than showing
			// elsewhere, and the panel stays open.
			Click("ConfirmEmailButton");
			Assert.Equal("Invalid e-mail...", menu.emailInputField.text);
			Assert.Equal("Invalid e-mail...", TextOf("EmailInputFieldText"));
			Assert.False(AppUsers.IsRegistered);
			Assert.True(Shown("EmailPanel"));

			menu.emailInputField.text = "player@example.com";
			Click("ConfirmEmailButton");
			Assert.True(AppUsers.IsRegistered);
			Assert.True(Shown("MainPanel"));
		}

		// ---- Settings ----

		[Fact]
		public void SoundAndMusicTogglesAndSlidersSetTheVolumesIconsAndStoredValues()
		{
			StartAtMainPanel();
			var music = Go("MenuMusic").GetComponent<AudioSource>();
			Click("SettingsButton");
			Assert.True(Shown("SoundOn"));
			Assert.False(Shown("SoundOff"));

			// Clicking the On icon mutes: volume, the stored AppInfo value and the slider all go
			// to 0 and the icons swap; the Off icon brings back 1.
			Click("SoundOn");
			Assert.Equal(0f, MSound.volume);
			Assert.Equal(0f, AppInfo.Instance.SoundVolume);
			Assert.Equal(0f, Go("SoundSlider").GetComponent<Slider>().value);
			Assert.True(Shown("SoundOff"));
			Assert.False(Shown("SoundOn"));
			Click("SoundOff");
			Assert.Equal(1f, MSound.volume);
			Assert.True(Shown("SoundOn"));

			// A second music object of the same name is left out, and its end keeps the first registered.
			var copy = new GameObject("MenuMusic");
			copy.AddComponent<AudioSource>();
			copy.AddComponent<MMusic>();
			UnityEngine.Object.Destroy(copy);
			StandIn.Step();

			// The slider is 200 wide: a drag of 50 to the left takes a quarter off.
			StandIn.Drag(Go("MusicSlider"), new Vector2(-50, 0));
			StandIn.Frames(3);
			// Worked: 1 minus 50/200 is 0.75, compared to three decimals.
			Assert.Equal(0.75f, MMusic.volume, 3);
			Assert.Equal(0.75f, music.volume, 3);
			Assert.Equal(0.75f, AppInfo.Instance.MusicVolume, 3);
			// A 200 drag from 0.75 would go below 0; the slider stops at 0, which also switches
			// the music icon to Off.
			StandIn.Drag(Go("MusicSlider"), new Vector2(-200, 0));
			StandIn.Frames(3);
			Assert.Equal(0f, music.volume);
			Assert.True(Shown("MusicOff"));
			Assert.False(Shown("MusicOn"));

			// The stored volumes come back on the next start.
			StartMenu(forgetRun: false);
			Assert.Equal(0f, MMusic.volume);
			Assert.Equal(0f, Go("MenuMusic").GetComponent<AudioSource>().volume);
		}

		[Fact]
		public void TheQualityDropdownListsAutoAndThreeNames_StoresTheChoice_AndItIsApplied()
		{
			// 4096 MB and 8 cores make the Auto rule pick level 2, Good, before anything is
			// chosen.
			StandIn.SetDevice(4096, 8);
			StartAtMainPanel();
			Assert.Equal(2, QualitySettings.GetQualityLevel());
			Click("SettingsButton");
			var dropdown = Go("QualityDropdown").GetComponent<Dropdown>();
			Assert.Equal(new[] { "Auto", "Fast", "Simple", "Good" }, dropdown.options.Select(o => o.text));
			Assert.Equal("Auto", TextOf("QualityCaption"));

			Click("QualityDropdown");
			// Item 1 is stored as 1 and applies quality level 0: the stored value is the dropdown
			// index and the level is one less.
			Click("QualityDropdownItem1");
			Assert.False(Shown("QualityDropdownList"));
			Assert.Equal("Fast", TextOf("QualityCaption"));
			Assert.Equal(1, GTAQualitySettingsParams.SavedQualitySetting);
			Assert.Equal(0, QualitySettings.GetQualityLevel());

			Click("QualityDropdown");
			// Item 0, Auto, stores 0 and the Auto rule applies level 2 again for this device.
			Click("QualityDropdownItem0");
			Assert.Equal(0, GTAQualitySettingsParams.SavedQualitySetting);
			Assert.Equal(2, QualitySettings.GetQualityLevel());
		}

		// ---- Localization ----

		[Fact]
		public void XLocalizeLabelsFollowALanguageChange_LocaLabelIsReadOnce()
		{
			StartAtMainPanel();
			Assert.Equal("Play", TextOf("PlayButtonText"));
			Press(KeyCode.Escape);
			Assert.Equal("Exit the game?", TextOf("ExitQuestion"));

			// Index picks the table column and language names it; XLocalize labels change at once,
			// while the exit question keeps the English it got when Escape first opened the exit
			// panel.
			XLocalization.langIndex = 1;
			XLocalization.language = "Russian";
			Assert.Equal("Играть", TextOf("PlayButtonText"));
			Assert.Equal("Да", TextOf("YesButtonText"));
			Assert.Equal("Exit the game?", TextOf("ExitQuestion"));
			Assert.Equal("Загрузка...", XLocalization.Get("Loading"));
		}

		[Fact]
		public void ARussianDeviceGetsRussianTextsAndTheFontsManagerGivesEveryTextItsFont()
		{
			StandIn.SetSystemLanguage(SystemLanguage.Russian);
			StartMenu();
			Assert.Equal("Russian", XLocalization.language);
			Assert.Equal("Войти через Facebook", TextOf("FacebookButtonText"));
			// Every Text in the scene is checked, so one the fonts manager missed fails the test.
			var texts = StandIn.SceneObjects.Select(g => g.GetComponent<Text>()).Where(t => t != null).ToList();
			Assert.NotEmpty(texts);
			Assert.All(texts, t => Assert.Equal("Roboto", t.font.name));

			// A second boot in Japanese shows the font follows the language: CJK texts get
			// NotoSansCJK instead of Roboto.
			StandIn.SetSystemLanguage(SystemLanguage.Japanese);
			StartMenu();
			Assert.Equal("NotoSansCJK", Go("PlayButtonText").GetComponent<Text>().font.name);
			Assert.Equal("Facebookでログイン", TextOf("FacebookButtonText"));
		}

		[Fact]
		public void TheLoadingHintsCycleWithTheFade()
		{
			var menu = StartAtMainPanel();
			menu.loadingPanel.SetActive(true);
			var text = Go("LoadingText").GetComponent<Text>();
			var hints = new[] { "hint_1", "hint_2", "hint_3", "hint_4" }.Select(XLocalization.Get).ToList();
			StandIn.Step();
			// The first hint is random, so its index is found and the next is expected with
			// wrap-around: from index 3, the fourth hint, the next is index 0.
			int first = hints.IndexOf(text.text);
			Assert.True(first >= 0, text.text);
			Assert.Equal(1f, text.color.a);

			// The fade starts after half of changeTime (3 s) and eases in; the next hint comes at 3 s.
			StandIn.Wait(2.7f);
			Assert.True(text.color.a < 0.9f, "fading: " + text.color.a);
			StandIn.Wait(0.4f);
			Assert.Equal(hints[(first + 1) % hints.Count], text.text);

			// Shown again mid-fade, the cycle starts from the full colour; Stop ends the fade.
			menu.loadingPanel.SetActive(false);
			menu.loadingPanel.SetActive(true);
			Assert.Equal(1f, text.color.a);
			StandIn.Wait(2.7f);
			text.GetComponent<RandomText>().Stop();
			StandIn.Wait(1f);
			Assert.Equal(1f, text.color.a);
		}

		// ---- Levels ----

		[Fact]
		public void ALevelButtonFillsTheBarWhileLevel1Loads_AndMenuComesBack()
		{
			StartAtMainPanel();
			Click("PlayButton");
			// StandIn.Click is used without the helper's frames so the panel and the bar's first
			// fill can be watched step by step.
			StandIn.Click(Go("Level2Button"));
			StandIn.Step();
			Assert.True(Shown("LoadingPanel"));
			var bar = Go("LoadingBar").GetComponent<Image>();
			float before = bar.fillAmount;
			StandIn.Step();
			// One more step leaves the bar between its start and full, which shows it fills over
			// several frames.
			Assert.True(bar.fillAmount > before && bar.fillAmount < 1f, bar.fillAmount.ToString());
			StandIn.Frames(5);
			Assert.Equal("Level1", ActiveScene);
			// Level2Button opens the Level1 scene as level index 1.
			Assert.Equal(1, LevelsManager.CurrentLevel);

			LevelsManager.LoadLevel("Menu");
			StandIn.Frames(8);
			Assert.Equal("Menu", ActiveScene);
			Assert.True(Shown("MainPanel"));

			// A level asked for by its scene name sets the level from that name.
			LevelsManager.LoadLevel("Level1");
			StandIn.Frames(8);
			Assert.Equal("Level1", ActiveScene);
			Assert.Equal(0, LevelsManager.CurrentLevel);
		}

		// ---- Lottery page ----

		[Fact]
		public void TheLotteryButtonOpensTheWebPageAndBackReturnsToTheMenu()
		{
			StartAtMainPanel();
			// Counted before the visit so the return to Menu can be shown to add no OnUnlock
			// subscriber.
			int unlockHandlers = UnlockHandlers();
			Click("SOLDEDEXButton");
			StandIn.Frames(5);
			Assert.Equal("SOLDEDEX", ActiveScene);
			var web = UnityEngine.Object.FindObjectOfType<WebViewObject>();
			Assert.True(web.Visibility);
			// 1% of 1280 at the sides, 70 of 720 at the top; the bottom adds the 50 dp banner strip.
			Assert.Equal(new[] { 12, 70, 12, 12 + (int)(50 * AndroidScreenInfo.Density) }, new[] { web.MarginLeft, web.MarginTop, web.MarginRight, web.MarginBottom });
			// The page address carries the bundle identifier and the app URL as query parameters.
			Assert.Equal("http://lottery-host.example/lottery?app_key=" + Application.bundleIdentifier + "&self_url=" + AppInfo.Instance.AppUrl, web.Url);

			Click("BackButton");
			StandIn.Frames(2);
			Assert.Equal("Menu", ActiveScene);
			Assert.True(Shown("MainPanel"));
			// The AchievementsUI kept from the first visit stays the only one.
			Assert.Single(UnityEngine.Object.FindObjectsOfType<AchievementsUI>());
			Assert.Equal(unlockHandlers, UnlockHandlers());
		}

		/// <summary>
		/// Reads the private static OnUnlock event field; with no subscribers it is null, which
		/// counts as 0.
		/// </summary>
		static int UnlockHandlers()
		{
			var field = typeof(AchievementsManager).GetField("OnUnlock", BindingFlags.NonPublic | BindingFlags.Static);
			var handlers = (Delegate)field.GetValue(null);
			return handlers == null ? 0 : handlers.GetInvocationList().Length;
		}

		// ---- The rules ----

		[Theory]
		[InlineData(SystemLanguage.Unknown, SystemLanguage.Korean, "English", 0)]
		[InlineData(SystemLanguage.Russian, SystemLanguage.English, "Russian", 1)]
		[InlineData(SystemLanguage.Korean, SystemLanguage.German, "German", 4)]
		public void LanguageChoice_AppInfoDefaultFirst_ThenTheSystems_ElseEnglish(SystemLanguage appDefault, SystemLanguage system, string chosen, int column)
		{
			// The old default is restored in finally so later tests see the value they had before.
			var before = AppInfo.Instance.DefaultLanguage;
			try
			{
				AppInfo.Instance.DefaultLanguage = appDefault;
				StandIn.SetSystemLanguage(system);
				// Init applies the rule: a Russian default wins over an English system, giving
				// column 1; a Korean default passes to the German system language, column 4; an
				// Unknown default with a Korean system ends in English, column 0.
				Languages.Init();
				Assert.Equal(chosen, XLocalization.language);
				Assert.Equal(column, XLocalization.langIndex);
			}
			finally { AppInfo.Instance.DefaultLanguage = before; }
		}

		[Fact]
		public void XLocalization_LoadsTheChosenColumn_GetFallsBackToTheKey_SetReplacesOrAdds()
		{
			XLocalization.langIndex = 1;
			XLocalization.language = "Russian";
			// Setting langIndex and language is enough to load the chosen column, which
			// localizationLoaded reports.
			Assert.True(XLocalization.localizationLoaded);
			Assert.Equal("Загрузка...", XLocalization.Get("Loading"));
			Assert.Equal("no such key", XLocalization.Get("no such key"));

			// Set changes the loaded table: an existing key takes the new text and an unknown key
			// is added.
			XLocalization.Set("Loading", "Подождите");
			Assert.Equal("Подождите", XLocalization.Get("Loading"));
			XLocalization.Set("brand_new", "Новое");
			Assert.Equal("Новое", XLocalization.Get("brand_new"));

			// A key missing from the table: the XLocalize lookup shows the key.
			var label = new GameObject("Label").AddComponent<Text>();
			label.gameObject.AddComponent<XLocalize>().Key = "no such key";
			label.GetComponent<XLocalize>().LoadKey();
			Assert.Equal("no such key", label.text);
		}

		[Theory]
		[InlineData(1024, 8, 0)]
		[InlineData(4096, 4, 1)]
		public void TheQualityRule_AutoGoesByMemoryAndCores(int memoryMb, int cores, int level)
		{
			// Beside the 4096 MB, 8-core device that gives 2: 1024 MB gives 0 even with 8 cores,
			// and 4 cores give 1 even with 4096 MB.
			StandIn.SetDevice(memoryMb, cores);
			Host.Scenes.Register();
			// Loading Menu applies the rule; two frames are enough for the level to be set.
			StandIn.LoadScene("Menu");
			StandIn.Frames(2);
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
	}
}
