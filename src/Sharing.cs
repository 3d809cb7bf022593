/*
 * Wraps Facebook link sharing and Twitter PIN-based sign-in and tweeting in one scene component,
 * reached through the static Instance. Awake starts or activates the Facebook SDK. Start then
 * loads the app title, a default localized description, the Twitter settings asset and any Twitter
 * credentials saved in PlayerPrefs. Twitter sign-in runs in order: TwitterGetRequestToken keeps
 * the request token and opens the authorization page, then TwitterGetAccessToken trades that token
 * plus the user's PIN for saved credentials. Share results reach callers through OnFBComplete and
 * OnTwitterComplete, which RegisterCallbacks adds to and RemoveCallbacks clears.
 */
using Facebook.Unity;
using UnityEngine;

public class Sharing : MonoBehaviour
{
    string appTitle;
    const string PLAYER_PREFS_TWITTER_USER_ID = "TwitterUserID";
    const string PLAYER_PREFS_TWITTER_USER_SCREEN_NAME = "TwitterUserScreenName";
    const string PLAYER_PREFS_TWITTER_USER_TOKEN = "TwitterUserToken";
    const string PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET = "TwitterUserTokenSecret";
    const string TWITTER_SETTINGS_ASSET_NAME = "TwitterSettings";
    const string KEYWORDS_TEXT_ASSET_NAME = "keywords";

    public Twitter.RequestTokenResponse m_RequestTokenResponse;
    public Twitter.AccessTokenResponse m_AccessTokenResponse;

    /// <summary>
    /// Assigned in Awake, so with several instances the last one to wake is kept.
    /// </summary>
    public static Sharing Instance;

    string description = string.Empty;
    /// <summary>
    /// The getter runs XLocalization.Get on every read, while the setter stores the raw value.
    /// </summary>
    public string Description { get { return XLocalization.Get(description); } set { description = value; } }

    public event FacebookDelegate<IShareResult> OnFBComplete;
    public event Twitter.PostTweetCallback OnTwitterComplete;

    public TwitterSettings TwitterSettings { get; private set; }

    void Awake()
    {
        Instance = this;

        if (!FB.IsInitialized)
        {
            // Once the SDK finishes, InitCallback activates the app or logs the failure.
            FB.Init(InitCallback, null);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    void Start()
    {
        LoadAppInfo();
        LoadTwitterSettings();
        LoadTwitterUserInfo();
    }

    /// <summary>
    /// Clears every subscriber at once, including those registered by other callers.
    /// </summary>
    public void RemoveCallbacks()
    {
        OnFBComplete = null;
        OnTwitterComplete = null;
    }

    public void RegisterCallbacks(
        FacebookDelegate<IShareResult> FBCallback = null,
        Twitter.PostTweetCallback TwitterCallback = null)
    {
        if (FBCallback != null)
        {
            OnFBComplete += FBCallback;
        }

        if (TwitterCallback != null)
        {
            OnTwitterComplete += TwitterCallback;
        }
    }

    public static string TwitterUserName
    {
        get
        {
            // Stays empty until an access token has been obtained and saved; GetString falls back
            // to the empty default.
            return PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_SCREEN_NAME, string.Empty);
        }
    }

    #region Facebook
    public void FBShare(string message)
    {
        // Stored first because _FBShare may run later, as the init callback, and reads Description
        // then.
        Description = message;

        if (!FB.IsInitialized)
        {
            // The share starts from the init callback once the SDK finishes starting.
            FB.Init(_FBShare, null);
        }
        else
        {
            _FBShare();
        }
    }

    void _FBShare()
    {
        FB.ShareLink(new System.Uri(AppInfo.Instance.AppUrl), appTitle, Description, null, FBDelegate);
    }

    void FBDelegate(IShareResult result)
    {
        // Listeners and the app event fire only for a share that was neither cancelled nor
        // errored; other results go nowhere.
        if (!result.Cancelled && string.IsNullOrEmpty(result.Error))
        {
            if (OnFBComplete != null)
            {
                OnFBComplete(result);
            }

            FB.LogAppEvent(Application.productName + "FB Shared.");
        }
    }
    #endregion

    #region Twitter
    public void TwitterGetRequestToken()
    {
        Twitter.API.GetRequestToken(TwitterSettings.CONSUMER_KEY, TwitterSettings.CONSUMER_SECRET, OnRequestTokenCallback);
    }

    public void TwitterGetAccessToken(string pin)
    {
        // Depends on TwitterGetRequestToken having succeeded first; otherwise a null request token
        // is passed.
        Twitter.API.GetAccessToken(TwitterSettings.CONSUMER_KEY, TwitterSettings.CONSUMER_SECRET, m_RequestTokenResponse != null ? m_RequestTokenResponse.Token : null, pin, OnAccessTokenCallback);
    }

    public void TwitterPostTweet(string message)
    {
        // Uses the credentials from PlayerPrefs or from the latest access-token exchange; before
        // any sign-in their fields are empty strings.
        Twitter.API.PostTweet(message, TwitterSettings.CONSUMER_KEY, TwitterSettings.CONSUMER_SECRET, m_AccessTokenResponse, OnPostTweet);
    }
    #endregion

    #region Initialize
    void LoadAppInfo()
    {
        // Strips spaces from the product name, e.g. "My Game" becomes "MyGame".
        appTitle = Application.productName.Replace(" ", string.Empty);
        description = XLocalization.Get(string.Format("I play this cool game. {0} #mobilegames ", AppInfo.Instance.AppUrl));
    }

    void LoadTwitterSettings()
    {
        TwitterSettings = Resources.Load<TwitterSettings>(TWITTER_SETTINGS_ASSET_NAME);
    }

    void LoadTwitterUserInfo()
    {
        // Missing keys read as empty strings, so this always builds a non-null response, even for
        // a user who never signed in.
        m_AccessTokenResponse = new Twitter.AccessTokenResponse
        {
            UserId = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_ID),
            ScreenName = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_SCREEN_NAME),
            Token = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_TOKEN),
            TokenSecret = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET)
        };
    }

    void OnRequestTokenCallback(bool success, Twitter.RequestTokenResponse response)
    {
        if (success)
        {
            print("OnRequestTokenCallback - succeeded\n    Token : " + response.Token);
            m_RequestTokenResponse = response;

            // The user reads a PIN on this page and passes it to TwitterGetAccessToken.
            Twitter.API.OpenAuthorizationPage(response.Token);
        }
        else
        {
            print("OnRequestTokenCallback - failed.");
        }
    }
    #endregion
    void OnAccessTokenCallback(bool success, Twitter.AccessTokenResponse response)
    {
        if (success)
        {
            m_AccessTokenResponse = response;
            // Saving these lets LoadTwitterUserInfo restore the sign-in on the next Start.
            PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_ID, response.UserId);
            PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_SCREEN_NAME, response.ScreenName);
            PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_TOKEN, response.Token);
            PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET, response.TokenSecret);
        }
        else
        {
            print("OnAccessTokenCallback - failed.");
        }
    }

    void OnPostTweet(bool success)
    {
        // Unlike the Facebook path, listeners hear both success and failure.
        if (OnTwitterComplete != null)
        {
            OnTwitterComplete(success);
        }
    }
}
