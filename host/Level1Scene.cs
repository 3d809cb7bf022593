// The Level1 scene: UI root, loader, ads, the game menu with its panels, quests UI, player, camera, HUD, achievements.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds Level1's UI and player. Each reference is set right after its object is made, and
		/// later steps look objects up through these fields. BuildLevel1Quests finds GTAQuestSystem
		/// by name, so it depends on this method having made that object.
		/// </summary>
		static partial void BuildLevel1()
		{
			var root = Canvas("UIRoot");
			var ui = root.gameObject.AddComponent<UIManager>();
			// Make gives parented objects a RectTransform, so GetComponent here never returns
			// null.
			ui.mainPanel = Make("MainPanel", root.transform).GetComponent<RectTransform>();
			ui.bannerPanel = Make("BannerPanel", root.transform).GetComponent<RectTransform>();
			Make("AdsManager").AddComponent<AdsManager>();

			var cam = Make("Main Camera");
			// Camera.main finds cameras by the MainCamera tag.
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.transform.position = new Vector3(0, 3, -6);

			var player = Make("Player");
			player.tag = "Player";
			player.AddComponent<Animator>();
			player.AddComponent<ThirdPersonUserControl>();
			player.AddComponent<ThirdPersonCharacter>();
			// The HUD canvas is a child of the player, so it moves with the player.
			var hud = Make("PlayerHUD", player.transform);
			hud.AddComponent<Canvas>();
			var bar = Add<Healthbar>("Healthbar", hud.transform);
			bar.healthbar = Image("HealthFill", bar.transform);
			bar.showTime = 2f;
			bar.disappearingTime = 1f;

			var menu = Canvas("GameMenu");
			var gm = menu.gameObject.AddComponent<GameMenu>();
			var t = menu.transform;
			gm.debug = true;
			gm.addReplaysAmount = 1;
			gm.gamePanel = Make("GamePanel", t);
			gm.userPanel = Make("UserPanel", t);
			// Only GamePanel and UserPanel start active. GameMenu's handlers switch the other five
			// on and off, and their components get Awake only when first shown.
			gm.pausePanel = Make("PausePanel", t, false);
			gm.endPanel = Make("EndPanel", t, false);
			gm.loadingPanel = Make("LoadingPanel", t, false);
			gm.replayRequestPanel = Make("ReplayRequestPanel", t, false);
			gm.replayDonePanel = Make("ReplayDonePanel", t, false);

			var g = gm.gamePanel.transform;
			// Handlers are method groups, so each listener is bound to this GameMenu instance.
			Button("PauseButton", g, "Pause", gm.OnPause);
			var joy = Add<MobileJoystick>("MobileJoystick", g);
			joy.trBackGround = joy.GetComponent<RectTransform>();
			joy.trStick = Make("Stick", joy.transform).GetComponent<RectTransform>();
			joy.joyAnimator = joy.gameObject.AddComponent<Animator>();
			// A fresh event object means listeners can be added to it without a null check.
			joy.onDragJoystick = new MobileJoystick.EventDataJoystick();
			Button("CarEnterBtn", g, "Get in").gameObject.AddComponent<CarEnterBtn>();

			var u = gm.userPanel.transform;
			Text("KnifeCount", u).gameObject.AddComponent<CurKnifeCount>();
			// KnifeCount keeps the component's default type. These two rows set "gun" and
			// "molotov".
			Text("GunAmmo", u).gameObject.AddComponent<CurKnifeCount>().type = "gun";
			Text("MolotovCount", u).gameObject.AddComponent<CurKnifeCount>().type = "molotov";
			Text("Balance", u).gameObject.AddComponent<Balance>();
			Text("PatronsText", u).gameObject.AddComponent<PatronsText>();
			var charPanel = Make("CharacterPanel", u, false);
			var charButton = Button("CharacterButton", u, "Character");
			var show = charButton.gameObject.AddComponent<ShowPanel>();
			show.showPanel = charPanel;
			// ShowPanel shows charPanel and carries timeScaleTarget 0.
			show.timeScaleTarget = 0f;
			var glow = Image("CharacterGlow", charButton.transform);
			// The field called charPanel receives the glow Image drawn on the button, not the
			// CharacterPanel itself.
			charButton.gameObject.AddComponent<BacklightCharacterPanel>().charPanel = glow;
			Button("CloseCharacterButton", charPanel.transform, "Close").gameObject.AddComponent<ShowPanel>().hidePanel = charPanel;
			// GetComponent finds the BacklightCharacterPanel added two lines above. That line must
			// come first, or this call finds nothing.
			Button("AddXPButton", charPanel.transform, "+500 XP", charButton.GetComponent<BacklightCharacterPanel>().Add500Gold);

			var p = gm.pausePanel.transform;
			Text("PauseTitle", p, "Pause");
			Button("ResumeButton", p, "Resume", gm.OnBack);
			Button("RestartButton", p, "Restart", gm.OnRestart);
			Button("MenuButton", p, "Menu", gm.OnMenu);
			Button("AchievementsButton", p, "Achievements", gm.AchievementsButton);

			var e = gm.endPanel.transform;
			gm.finalLabel = Text("FinalLabel", e, "Level over");
			var stars = Add<Stars>("Stars", e);
			// The three star Images are stored in order Star1 to Star3.
			stars.stars = new[] { Image("Star1", stars.transform), Image("Star2", stars.transform), Image("Star3", stars.transform) };
			Button("NextLevelButton", e, "Next level", gm.OnNextLevel);
			Button("EndRestartButton", e, "Restart", gm.OnRestart);
			Button("EndMenuButton", e, "Menu", gm.OnMenu);
			Button("ShareButton", e, "Share", gm.ShareButton_OnClick);

			var loader = Make("LevelLoader").AddComponent<LevelLoader>();
			// The loader sits on its own root object, but its bar and text sit under the inactive
			// LoadingPanel. The bar starts at fill 0.
			loader.loadingBar = Image("LoadingBar", gm.loadingPanel.transform, 0f);
			loader.loadingText = Text("LoadingText", gm.loadingPanel.transform, "Loading...");

			var r = gm.replayRequestPanel.transform;
			Text("ReplayText", r, "Continue?");
			gm.FacebookLoginButton = Button("FacebookLoginButton", r, "Log in with Facebook", gm.FBButton_OnClick).gameObject;
			gm.RewardedVideoButton = Button("RewardedVideoButton", r, "Watch video", gm.RVButton_OnClick).gameObject;
			Button("SkipReplayButton", r, "No thanks", gm.OnBack);
			var d = gm.replayDonePanel.transform;
			Text("ReplayDoneText", d, "You are back!");
			Button("ContinueButton", d, "Continue", gm.OnBack);

			var q = Add<QuestUI>("QuestUI", t);
			// A null label gives QuestButton no Text child.
			q.questButton = Button("QuestButton", q.transform, null, q.QuestButton_OnClick);
			q.infoButton = Button("InfoButton", q.transform, "?", q.InfoButton_OnClick);
			q.enemyText = Text("EnemyText", q.transform);
			q.timeText = Text("TimeText", q.transform);
			q.doneText = Text("DoneText", q.transform);
			// Only the object is made here. BuildLevel1Quests later fetches it by name and fills
			// in its quest lists.
			Make("GTAQuestSystem").AddComponent<GTAQuestSystem>();

			// The achievements canvas uses sorting order 1, so it draws above the order-0 canvases
			// made here.
			BuildAchievementsUI();
		}
	}
}
