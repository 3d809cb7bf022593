// The Menu scene, the one the game starts in: the MainMenu canvas with its panels, UIManager, LevelLoader,
// SoundSettings, the quality dropdown; AchievementsUI (kept across scenes) with its two profile windows and
// notification panel; the menu music, AutoQualitySettingSystem, FontsManager and the Sharing service.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildMenu()
		{
			var canvas = Kit.Canvas("MainMenu");
			var menu = canvas.gameObject.AddComponent<MainMenu>();
			menu.requireInternet = true;
			menu.login = true;
			var sound = canvas.gameObject.AddComponent<SoundSettings>();
			var root = canvas.transform;

			Kit.Image("Background", root);
			var content = Kit.Make("Content", root).transform;
			var banner = Kit.Make("BannerPanel", root).transform;

			// Init: the notice, and its confirm button when the internet is required and missing.
			menu.initPanel = Kit.Make("InitPanel", content);
			menu.notify = Kit.Text("Notify", menu.initPanel.transform);
			menu.confirmButton = Localized(Kit.Button("ConfirmButton", menu.initPanel.transform, "menu_ok", menu.BackButton)).gameObject;

			// Main panel.
			menu.mainPanel = Kit.Make("MainPanel", content, false);
			var main = menu.mainPanel.transform;
			Kit.Text("Title", main, "City");
			Localized(Kit.Button("PlayButton", main, "menu_play", menu.PlayButton));
			Localized(Kit.Button("SettingsButton", main, "menu_settings", menu.SettingsButton));
			Localized(Kit.Button("AchievementsButton", main, "menu_achievements", menu.AchievementsButton));
			menu.shopButton = Localized(Kit.Button("ShopButton", main, "menu_shop", menu.ShopButton_OnClick)).gameObject;
			Localized(Kit.Button("LeaderboardButton", main, "menu_leaderboard", menu.LeaderboardButton_OnClick));
			Localized(Kit.Button("VKButton", main, "menu_vk", menu.VKButton_OnClick));
			Localized(Kit.Button("CollectionButton", main, "menu_collection", menu.CollectionButton_OnClick));
			menu.soldedexButton = Localized(Kit.Button("SOLDEDEXButton", main, "menu_lottery", menu.SOLDEDEXButton_OnClick)).gameObject;
			// One Facebook button for each layout; the screen is landscape.
			menu.facebookButtonH = Localized(Kit.Button("FacebookButtonH", main, "menu_facebook", menu.FBButton_OnClick)).gameObject;
			menu.facebookButtonV = Localized(Kit.Button("FacebookButtonV", main, "menu_facebook", menu.FBButton_OnClick, false)).gameObject;
			menu.followUsButton = Localized(Kit.Button("FollowUsButton", main, "menu_follow_us")).gameObject.AddComponent<OpenURL>();
			menu.moreAppsButton = Localized(Kit.Button("MoreAppsButton", main, "menu_more_apps")).gameObject.AddComponent<OpenURL>();
			menu.exitButton = Localized(Kit.Button("ExitButton", main, "menu_exit", menu.ExitButton));

			// Settings: sound and music toggles (the on and off icons are the toggle buttons), sliders, quality.
			menu.settingsPanel = Kit.Make("SettingsPanel", content, false);
			var settings = menu.settingsPanel.transform;
			Label("SettingsTitle", settings, "menu_settings_title", false);
			Label("SoundLabel", settings, "menu_sound");
			sound.soundOn = Kit.Button("SoundOn", settings, null, sound.Sound).gameObject;
			sound.soundOff = Kit.Button("SoundOff", settings, null, sound.Sound).gameObject;
			sound.soundVolume = Slider("SoundSlider", settings, sound.SoundSlider_OnUpdate);
			Label("MusicLabel", settings, "menu_music");
			sound.musicOn = Kit.Button("MusicOn", settings, null, sound.Music).gameObject;
			sound.musicOff = Kit.Button("MusicOff", settings, null, sound.Music).gameObject;
			sound.musicVolume = Slider("MusicSlider", settings, sound.MusicSlider_OnUpdate);
			Label("QualityLabel", settings, "menu_quality");
			var quality = Kit.Add<Dropdown>("QualityDropdown", settings);
			quality.gameObject.AddComponent<Image>();
			quality.captionText = Kit.Text("QualityCaption", quality.transform);
			quality.gameObject.AddComponent<QualitySettingsDropDownUI>();
			Localized(Kit.Button("BackButton", settings, "menu_back", menu.BackButton));

			// Levels: one button per level of LevelsManager.
			menu.levelsPanel = Kit.Make("LevelsPanel", content, false);
			var levels = menu.levelsPanel.transform;
			Label("LevelsTitle", levels, "menu_levels_title");
			for (int i = 0; i < LevelsManager.LevelsCount; i++)
			{
				int level = i;
				Kit.Button("Level" + (i + 1) + "Button", levels, (i + 1).ToString(), () => menu.LoadLevel(level));
			}
			Localized(Kit.Button("BackButton", levels, "menu_back", menu.BackButton));

			// Exit confirmation.
			menu.exitPanel = Kit.Make("ExitPanel", content, false);
			Label("ExitQuestion", menu.exitPanel.transform, "menu_exit_question", false);
			Localized(Kit.Button("YesButton", menu.exitPanel.transform, "menu_yes", menu.ExitButton));
			Localized(Kit.Button("NoButton", menu.exitPanel.transform, "menu_no", menu.BackButton));

			// Loading: the bar and the hints that LevelLoader drives.
			menu.loadingPanel = Kit.Make("LoadingPanel", content, false);
			var barBack = Kit.Image("LoadingBarBack", menu.loadingPanel.transform);
			var loader = Kit.Add<LevelLoader>("LevelLoader", root);
			loader.loadingBar = Kit.Image("LoadingBar", barBack.transform, 0f);
			loader.loadingText = Kit.Text("LoadingText", menu.loadingPanel.transform);
			loader.loadingText.gameObject.AddComponent<RandomText>().locKeys = new[] { "hint_1", "hint_2", "hint_3", "hint_4" };

			// Sign-in offer: Facebook or e-mail, or skip to the menu.
			menu.socialPanel = Kit.Make("SocialPanel", content, false);
			var social = menu.socialPanel.transform;
			Label("SocialTitle", social, "menu_social_title");
			Localized(Kit.Button("FacebookButton", social, "menu_facebook", menu.FBButton_OnClick));
			Localized(Kit.Button("EmailButton", social, "menu_email", menu.EmailButton_OnClick));
			Localized(Kit.Button("SkipButton", social, "menu_skip", menu.BackButton));

			menu.emailPanel = Kit.Make("EmailPanel", content, false);
			var email = menu.emailPanel.transform;
			Label("EmailTitle", email, "menu_email_title");
			menu.emailInputField = Kit.InputField("EmailInputField", email);
			Localized(Kit.Button("ConfirmEmailButton", email, "menu_confirm", menu.ConfirmEmailButton_OnClick));
			Localized(Kit.Button("BackButton", email, "menu_back", menu.BackButton));

			var uiManager = Kit.Add<UIManager>("UIManager", root);
			uiManager.mainPanel = (RectTransform)content;
			uiManager.bannerPanel = (RectTransform)banner;
			uiManager.background = (RectTransform)root.Find("Background");

			BuildAchievementsUI();

			var music = Kit.Make("MenuMusic");
			music.AddComponent<AudioSource>().loop = true;
			music.AddComponent<MMusic>();

			Kit.Make("QualitySystem").AddComponent<AutoQualitySettingSystem>();
			Kit.Make("FontsManager").AddComponent<FontsManager>().fontMap = MenuFontMap();
			Kit.Make("Sharing").AddComponent<Sharing>();
		}

		/// AchievementsUI, kept across scenes: the profile window for each orientation and the notification panel.
		static void BuildAchievementsUI()
		{
			var canvas = Kit.Canvas("AchievementsUI", 1);
			var ui = canvas.gameObject.AddComponent<AchievementsUI>();
			ui.debug = true;

			// The panel each profile window copies per achievement, held in an inactive holder as a prefab is.
			var templates = Kit.Make("Templates", canvas.transform, false);
			var panelPrefab = AchievementPanel("AchievementPanel", templates.transform);

			ui.profileWindowHorizontal = ProfileWindow("ProfileWindowHorizontal", canvas.transform, ui, panelPrefab);
			ui.profileWindowVertical = ProfileWindow("ProfileWindowVertical", canvas.transform, ui, panelPrefab);
			ui.notification = AchievementPanel("Notification", canvas.transform);
		}

		static ProfileWindow ProfileWindow(string name, Transform parent, AchievementsUI ui, AchievementPanel panelPrefab)
		{
			var window = Kit.Add<ProfileWindow>(name, parent, false);
			var t = window.transform;
			window.levelText = Kit.Text("ProfileLevel", t);
			window.xpText = Kit.Text("ProfileXP", t);
			window.xpProgress = Kit.Image("ProfileXPBar", t, 0f);
			window.goldText = Kit.Text("ProfileGold", t);
			window.achievementsContainer = (RectTransform)Kit.Make("AchievementsList", t).transform;
			window.achievementPanelPrefab = panelPrefab;
			Localized(Kit.Button("ProfileShopButton", t, "menu_shop", ui.ShopButton_OnClick));
			Localized(Kit.Button("ProfileShareButton", t, "Share", ui.ShareButton_OnClick));
			Localized(Kit.Button("ProfileLeaderboardButton", t, "menu_leaderboard", ui.LeaderboardButton_OnClick));
			Localized(Kit.Button("ProfileCloseButton", t, "menu_back", ui.CloseProfileWindow));
			return window;
		}

		static AchievementPanel AchievementPanel(string name, Transform parent)
		{
			var go = Kit.Make(name, parent);
			go.AddComponent<Image>();
			var panel = go.AddComponent<AchievementPanel>();
			panel.nameField = Kit.Text(name + "Name", go.transform);
			panel.descriptionField = Kit.Text(name + "Description", go.transform);
			panel.progressImage = Kit.Image(name + "Progress", go.transform, 0f);
			panel.progressText = Kit.Text(name + "ProgressText", go.transform);
			panel.rewardButton = Kit.Button(name + "RewardButton", go.transform, "", null, false);
			panel.lockedColor = Color.gray;
			panel.unlockedColor = Color.white;
			return panel;
		}

		/// The font of each language: a Cyrillic-capable one for the European languages, a CJK one for Chinese
		/// and Japanese (the fonts themselves are art and are not shipped).
		static FontMap MenuFontMap()
		{
			var map = ScriptableObject.CreateInstance<FontMap>();
			map.name = "FontMap";
			var latin = new Font("Roboto");
			var cjk = new Font("NotoSansCJK");
			map.langfontpairs = new List<LangFontPair>();
			foreach (var lang in new[] { "English", "Russian", "Spanish", "German", "French", "Portuguese", "Italian" })
				map.langfontpairs.Add(new LangFontPair { lang = lang, font = latin });
			foreach (var lang in new[] { "Chinese", "Japanese" })
				map.langfontpairs.Add(new LangFontPair { lang = lang, font = cjk });
			return map;
		}

		/// A button's label looked up in the loc table, refreshed when the language changes.
		static Button Localized(Button button)
		{
			var label = button.GetComponentInChildren<Text>(true);
			label.gameObject.AddComponent<XLocalize>().Key = label.text;
			return button;
		}

		/// A text looked up in the loc table: XLocalize (refreshed on a language change) or LocaLabel (once).
		static Text Label(string name, Transform parent, string key, bool refreshed = true)
		{
			var text = Kit.Text(name, parent, key);
			if (refreshed) text.gameObject.AddComponent<XLocalize>().Key = key;
			else text.gameObject.AddComponent<LocaLabel>().textKey = key;
			return text;
		}

		static Slider Slider(string name, Transform parent, System.Action onUpdate)
		{
			var slider = Kit.Slider(name, parent, 1f);
			((RectTransform)slider.transform).sizeDelta = new Vector2(200, 20);
			slider.onValueChanged.AddListener(v => onUpdate());
			return slider;
		}
	}
}
