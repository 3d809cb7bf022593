/*
 * Runs the main menu as a state machine keyed by State. ChangeState records the state and shows
 * only the matching panel, while BackButton holds most of the transitions. BackButton is reached
 * both from Escape and from the start-up path. Start calls Loading, which shows the init panel and
 * then either shows a connection notice or calls BackButton to leave Init. Static flags keep the
 * no-internet notice and the automatic social panel from repeating within one run of the app, and
 * a PlayerPrefs key carries the interstitial rule across runs. Facebook and e-mail registration
 * both return to Menu on success.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour
{
    public enum State
    {
        Init,
        Social,
        Email,
        Menu,
        Settings,
        Levels,
        Loading,
        Exit
    }

	/// <summary>
	/// Панель инициализации.
	/// </summary>
	public GameObject initPanel;
	public GameObject mainPanel;
	public GameObject settingsPanel;
	public GameObject levelsPanel;
	public GameObject exitPanel;
	public GameObject loadingPanel;
    public GameObject socialPanel;
    public GameObject emailPanel;

    //Buttons
    public GameObject facebookButtonH;
    public GameObject facebookButtonV;
	public GameObject soldedexButton;
	public GameObject shopButton;
	public Button exitButton;

	//Values
	public bool tutorial;
	public bool requireInternet;
	public bool login;

    //Notify
    public Text notify;
    public GameObject confirmButton;
    public InputField emailInputField;

	/// <summary>
	/// Both flags are static, so they survive reloads of the menu scene and reset only when the app
	/// restarts.
	/// </summary>
	static bool noInternetWindowShowed;
	static bool socialPanelShowed;


    /// <summary>
    /// The flag is saved as 0 or 1 under a PlayerPrefs key. A missing key reads as false, so the
    /// first exit from the social panel on a device shows no interstitial.
    /// </summary>
    static bool ShowDiscardADS
    {
        get { return PlayerPrefs.GetInt("ShowDiscardADS", 0) == 1; }
        set { PlayerPrefs.SetInt("ShowDiscardADS", value ? 1 : 0); }
    }

    public OpenURL followUsButton;
	public OpenURL moreAppsButton;

	public State state;

	public static MainMenu Instance;

    Canvas canvas;

	void Awake()
	{
		Instance = this;
		Languages.Init();
		canvas = GetComponent<Canvas>();
	}

	void Start()
	{
		shopButton.SetActive(Shop.Instance.useShop);
		AppInfo.Instance.Pause = false;

        UIManager.SetToFront(GetComponent<Canvas>());
        Loading();

		// The exit button is shown only in desktop standalone players.
		exitButton.gameObject.SetActive(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer);
		followUsButton.URL = AppInfo.Instance.FacebookPublicUrl;
		moreAppsButton.URL = AppInfo.Instance.AccountUrl;
	}

	void Update()
	{
		if (UIManager.isTopWindow(canvas))
		{
			AppInfo.Instance.Pause = false;
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				BackButton();
			}
		}
	}

	private void Loading()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.runInBackground = true;
		AppInfo.Instance.Pause = false;

		// Panels are set directly here, so state keeps its serialized value (Init by default) for
		// the BackButton call below.
		initPanel.SetActive(true);
		mainPanel.SetActive(false);
		settingsPanel.SetActive(false);
		levelsPanel.SetActive(false);
        exitPanel.SetActive(false);

        notify.text = XLocalization.Get("Loading");
        confirmButton.SetActive(false);
        
        // The notice appears only when internet is required and unreachable, and only once per
        // run. On later menu loads, the flow continues offline.
        if (requireInternet && Application.internetReachability == NetworkReachability.NotReachable && !noInternetWindowShowed)// Интернета нет
        {
            notify.text = XLocalization.Get("WifiConnectionRequire");
            confirmButton.SetActive(true);
            noInternetWindowShowed = true;
        }
        else
        {
            BackButton();
        }
	}

    public void PlayButton()
	{
		MediatorUnityAnalytics.ClickButton("play_button");
		if (LevelsManager.HasLevels)
		{
			// When the game has levels, the level list opens; otherwise level 0 loads directly.
			state = State.Levels;
			LevelsButton();
		}
		else
		{
			LoadLevel(0);
		}
    }

	public void LoadLevel(int id)
	{
		ChangeState(State.Loading);
		LevelsManager.LoadGameLevel(id);
	}

	public void LevelsButton()
	{
		ChangeState(State.Levels);
	}

	public void SettingsButton()
	{
		MediatorUnityAnalytics.ClickButton("setting_button");
		ChangeState(State.Settings);
	}

	public void AchievementsButton()
	{
		if(AchievementsUI.Instance!=null)
		{
			AchievementsUI.Instance.ShowProfileWindow();
		}
	}

	public void ExitButton()
	{
		MediatorUnityAnalytics.ClickButton("exit_button");
		Application.Quit();
	}

	public void BackButton()
	{
		switch (state)
		{
			case State.Init:
                // For example, with login required and an unregistered user, the first pass opens
                // the social panel. Later passes in the same run go straight to Menu.
                if (!login || AppUsers.IsRegistered || socialPanelShowed)
                {
                    ChangeState(State.Menu);
                }
                else
                {
                    ChangeState(State.Social);
                }
				break;
			case State.Social:
                ChangeState(State.Menu);
                // The interstitial is shown only if the flag was already set, and then the flag is
                // set. As a result, every exit from the social panel after the first shows an ad.
                if (AdsManager.Instance != null && ShowDiscardADS)
                {
					MediatorUnityAnalytics.ShowInterstitialAds();
                    AdsManager.Instance.ShowInterstitial();
                }
                ShowDiscardADS = true;
                break;
            case State.Email:
                ChangeState(State.Social);
                break;
			// Back from Menu opens the exit panel. Loading has no case here, so back does nothing
			// while loading.
			case State.Menu:
				ChangeState(State.Exit);
				break;
			case State.Levels:
				ChangeState(State.Menu);
				break;
			case State.Settings:
				ChangeState(State.Menu);
				break;
			case State.Exit:
				ChangeState(State.Menu);
				break;
		}
        // The back click is logged on every call, including the one Loading makes at start.
        MediatorUnityAnalytics.ClickButton("back_button");
    }

    void ChangeState(State state)
    {
        this.state = state;

		initPanel.SetActive(state == State.Init);
		mainPanel.SetActive(state == State.Menu);
		settingsPanel.SetActive(state == State.Settings);
		levelsPanel.SetActive(state == State.Levels);
		exitPanel.SetActive(state == State.Exit);
		loadingPanel.SetActive(state == State.Loading);
        socialPanel.SetActive(state == State.Social);
        emailPanel.SetActive(state == State.Email);

        switch (state)
        {
            case State.Init:
                break;
            case State.Social:
                // Entering Social by any path sets this flag, which stops BackButton from sending
                // Init there again during this run.
                socialPanelShowed = true;
                break;
            case State.Email:
                break;
            case State.Menu:
                break;
            case State.Levels:
                break;
            case State.Settings:
                break;
            case State.Exit:
                break;
        }
    }

    // Социальный логин.
    public void FBButton_OnClick()
    {
        MediatorUnityAnalytics.ClickButton("FBButton_OnClick");
		if (AppUsers.Instance != null)
		{
			AppUsers.Instance.LoginFBAndRegisterUser(FBHandleSuccess, null);
		}
		// The event is logged whenever the SDK is initialised, whether or not the login succeeds.
		if (FB.IsInitialized)
		{
			FB.LogAppEvent("TryToRegisterFacebook");
		}
	}

    public void EmailButton_OnClick()
    {
        ChangeState(State.Email);
    }

    public void ConfirmEmailButton_OnClick()
    {
        var email = emailInputField.text; 
        var valid = new RegexUtilities().IsValidEmail(email);
        
        if (valid)
        {
            AppUsers.Instance.LoginEmailAndRegisterUser(email, EmailHandleSuccess, null);
        }
        else
        {
            // An invalid address is replaced in the field by the error text, so the user has to
            // retype it.
            emailInputField.text = "Invalid e-mail...";
        }

        if (FB.IsInitialized)
        {
           FB.LogAppEvent("TryToRegisterEMail");
        }
    }

    private void FBHandleSuccess()
    {
        // A successful Facebook login goes to Menu and posts a share that carries the app URL.
        ChangeState(State.Menu);
        Sharing.Instance.FBShare(string.Format("I play this cool game. {0} #mobilegames ", AppInfo.Instance.AppUrl));
    }

    private void EmailHandleSuccess()
    {
        ChangeState(State.Menu);
    }

	public void SOLDEDEXButton_OnClick()
	{
		LevelLoader.Instance.LoadLevel("SOLDEDEX", false);
    }

	public void ShopButton_OnClick()
	{
		ShopUI.Show();
    }

	public void LeaderboardButton_OnClick()
	{
		MediatorUnityAnalytics.ClickButton("LeaderboardButton_OnClick");
		MultiplayerPanel.ShowLeaderboard();
    }

	public void VKButton_OnClick()
	{
		MediatorUnityAnalytics.ClickButton("VKButton_OnClick");
		VkIntegrationUI.ShowStatic();
    }

	public void CollectionButton_OnClick()
	{
		CollectionUI.ShowStatic();
	}
}
