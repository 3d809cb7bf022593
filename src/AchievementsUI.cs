/*
 * Singleton UI behaviour that survives scene loads, picks the vertical or horizontal profile
 * window from screen orientation at Start, loads achievements and subscribes to
 * AchievementsManager unlock and level-up events. Each event shows a short notification, and
 * tapping it opens the profile window. Escape closes the window only while this canvas is the top
 * UI window. An optional debug OnGUI panel lists achievements and grants progress, XP and gold,
 * and the button handlers open the shop, sharing and leaderboard.
 */
using UnityEngine;
using System;

public class AchievementsUI : MonoBehaviour
{
    public ProfileWindow profileWindowHorizontal;
    public ProfileWindow profileWindowVertical;
    private ProfileWindow profileWindow;

    public AchievementPanel notification;
    public bool debug = false;

    public static AchievementsUI Instance;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        canvas = GetComponent<Canvas>();
    }

    void Start()
    {
        // Orientation is checked once, at Start; a later rotation does not switch windows.
        if (Screen.height > Screen.width) profileWindow = profileWindowVertical;
        else profileWindow = profileWindowHorizontal;
        notification.gameObject.SetActive(false);
        AchievementsManager.LoadAchievements();

        // Handlers are attached after LoadAchievements returns, so events raised during loading
        // reach no handler here.
        AchievementsManager.OnUnlock += ShowNotify;
        AchievementsManager.OnLevelUp += ShowLevelUpNotify;
    }

    void Update()
    {
        if (UIManager.isTopWindow(canvas) && Input.GetKeyDown(KeyCode.Escape))
        {
            CloseProfileWindow();
        }

    }

    public void ShowNotify(Achievement ach)
    {
		// The tap callback goes through the static Instance, so it opens the surviving singleton's
		// window; the notification lasts 3 seconds.
		UINotification.ShowNotification(null, XLocalization.Get("Achievement obtained")+"\n"+XLocalization.Get(ach.name), 3f, false, Instance.ShowProfileWindow, UINotificationParameters.TopSmall);
    }

	public void ShowLevelUpNotify(int level)
    {
		// level is zero-based, so level 2 is shown as "3".
		string message = XLocalization.Get("Level Up!") + "\n" + XLocalization.Get("Your level now is") + " " + (level + 1).ToString();
        UINotification.ShowNotification(null, message, 3f, false, Instance.ShowProfileWindow, UINotificationParameters.TopSmall);
    }

    public void ShowProfileWindow()
    {
        profileWindow.gameObject.SetActive(true);
        profileWindow.Setup();
        UIManager.SetToFront(canvas);
		// Opening the window also sets the app-wide pause flag.
		AppInfo.Instance.Pause = true;     
    }

    public void CloseProfileWindow()
    {
        profileWindow.gameObject.SetActive(false);
        UIManager.Remove(canvas);
    }

    Vector2 scrollPos;
    Canvas canvas;
    void OnGUI()
    {
        if (!debug) return;
        GUI.Label(new Rect(0, 0, 100, 50), "Achievements Debug Mode");
        if (AchievementsManager.achs.Count > 0)
        {
            // Content height is 30 pixels per achievement, one button row each, inside a view a
            // fifth of the screen wide and half the screen tall.
            scrollPos = GUI.BeginScrollView(new Rect(0, 50, Screen.width / 5, Screen.height / 2), scrollPos, new Rect(0, 0, Screen.width / 5, 30 * AchievementsManager.achs.Count), false, true);
            for (int i = 0; i < AchievementsManager.achs.Count; i++)
            {
                if (GUI.Button(new Rect(0, 30 * i, Screen.width / 5, 30), AchievementsManager.achs[i].id + " : " + AchievementsManager.achs[i].CurrentProgress + "/" + AchievementsManager.achs[i].MaxProgress))
                {
                    // Each click adds 1 progress through the manager, not on the Achievement
                    // object directly.
                    AchievementsManager.AddProgress(AchievementsManager.achs[i].id, 1);
                }
            }
            GUI.EndScrollView();
        }
        // Top-right buttons show XP and gold, and each click grants 10000 of that resource.
        if (GUI.Button(new Rect(Screen.width - Screen.width / 5, 0, Screen.width / 5, 50), AchievementsManager.CurrentXP + "/" + AchievementsManager.XPToNextLevel + "\n Player Level: " + (AchievementsManager.CurrentLvl + 1).ToString()))
        {
            AchievementsManager.AddXP(10000);
            Debug.Log("Added 10000 XP");
        }
        if (GUI.Button(new Rect(Screen.width - Screen.width / 5, 50, Screen.width / 5, 50), "Gold: " + AchievementsManager.CurrentGold.ToString()))
        {
            AchievementsManager.AddGold(10000);
            Debug.Log("Added 10000 Gold");
        }
    }

	public void ShopButton_OnClick() {
		ShopUI.Show();
		Facebook.Unity.FB.LogAppEvent(
		"OpenShop"
		);
	}

	public void ShareButton_OnClick() {
		// The share message embeds the player's current XP.
		SharingUI.Instance.Show("Share with friends", string.Empty, string.Empty, string.Format("I got {0} experience points in this game", AchievementsManager.CurrentXP.ToString()));
	}

	public void LeaderboardButton_OnClick() {
		MultiplayerPanel.ShowLeaderboard();
	}

}
