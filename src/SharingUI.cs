/*
 * Modal share dialog that sits on the Sharing component on the same object. Show resets the shared
 * flags, stores the post text, makes the main panel visible, registers a chain of callbacks with
 * Sharing and pauses the app. The STATE field decides which panel is visible and what Close does.
 * Close steps back from the Twitter panel to the main panel, and from the main panel to hidden.
 * The Facebook and Twitter buttons turn grey and show a tick once their flag is set by a completed
 * share.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

[RequireComponent(typeof(Sharing))]
public class SharingUI : MonoBehaviour
{
	public enum SHARING_STATE
	{
		NONE,
		MAIN,
		TWITTER
	};
	
    public RectTransform sharingPanel;
    public RectTransform mainPanel;

    public RectTransform twitterPanel;
    public Text messageText;
    public Text fbText;
    public Text twitterText;
    public InputField twitterPinField;
    public Button loginButton;

    public Button FBButton;
    public Button TwitterButton;
    public Image FBCompleteImage;
    public Image TwitterCompleteImage;

    Canvas canvas;

    Sharing sharing;

	const string PREFAB_NAME = "SharingUI";
	const string LOGIN_BUTTON_TEXT = "Touch to login";

	private string loginButtonText
	{
		get
		{
			return XLocalization.Get(LOGIN_BUTTON_TEXT);
		}
	}

	bool FBShared;
	bool TwitterShared;
	
	/// <summary>
	/// Cached by Instance, so every caller shares one dialog.
	/// </summary>
	static SharingUI instance;
	
	public static SharingUI Instance
	{
		// Reuses a dialog already in the scene. Otherwise it instantiates the "SharingUI" prefab
		// from Resources, with its panel hidden until Show is called.
		get
		{
			if(!instance)
			{
				SharingUI go = FindObjectOfType<SharingUI>();
				if (go != null)
				{
					instance = go;
				}
				else
				{
					go = Resources.Load<SharingUI> (PREFAB_NAME);
					instance = Instantiate(go);
					instance.sharingPanel.transform.gameObject.SetActive(false);
				}
			}
			
			return instance;
		}
	}

	float tScale;
	
	#region Game
	
	string message;
	
	#endregion

	public SHARING_STATE STATE=SHARING_STATE.NONE;

	/// <summary>
	/// Only the panel that matches the new state stays active, so NONE hides both panels. Entering
	/// MAIN redraws both buttons from the current flags.
	/// </summary>
	void ChangeState(SHARING_STATE STATE)
	{
		this.STATE=STATE;
		mainPanel.transform.gameObject.SetActive(STATE == SHARING_STATE.MAIN);
		twitterPanel.transform.gameObject.SetActive(STATE == SHARING_STATE.TWITTER);
		switch (STATE) {
			case SHARING_STATE.MAIN:
				UpdateFBButton(null);
                UpdateTwitterButton(false);
			break;
			case SHARING_STATE.TWITTER:
			break;
		}
	}

	void Awake()
	{
        sharing = GetComponent<Sharing>();
        canvas = GetComponent<Canvas>();
	}
	
	void Start()
	{
		UpdateFBButton(null);
		UpdateTwitterButton(false);
    }
	
	void Update()
	{
		// A hidden dialog ignores Escape and skips the label refresh.
		if(STATE==SHARING_STATE.NONE)
			return;
		
		// Escape closes the dialog only when its canvas is the top window, so a window stacked
		// above it handles the key first.
		if(UIManager.isTopWindow(canvas) && Input.GetKeyDown(KeyCode.Escape))
		{
			Close();
		}

		loginButton.GetComponentInChildren<Text>().text = Sharing.TwitterUserName.Length > 0 ? Sharing.TwitterUserName : loginButtonText;
	}

	/// <summary>
	/// The share result is ignored. Its appearance depends only on FBShared, which an earlier
	/// callback sets before this one is registered.
	/// </summary>
	void UpdateFBButton(IShareResult result)
	{
		if(FBShared)
		{
			FBButton.GetComponent<Image>().color=Color.grey;
			FBCompleteImage.enabled = true;
		}
		else
		{
			FBButton.GetComponent<Image>().color=Color.white;
			FBCompleteImage.enabled = false;
		}
	}

	/// <summary>
	/// The success argument is ignored and only TwitterShared counts, just as in UpdateFBButton.
	/// </summary>
	void UpdateTwitterButton(bool success)
	{
		if(TwitterShared)
		{
			TwitterButton.GetComponent<Image>().color=Color.grey;
			TwitterCompleteImage.enabled = true;
		}
		else
		{
			TwitterButton.GetComponent<Image>().color=Color.white;
			TwitterCompleteImage.enabled = false;
		}
	}

	public void Show(string message="", string FBMessage = "", string twitterMessage = "", string postMessage="", FacebookDelegate<IShareResult> FBDelegate = null, Twitter.PostTweetCallback TwitterCallback = null)
	{
        // Each call resets both share flags, so a button greyed in an earlier session is live
        // again.
        UIManager.SetToFront(canvas);
		
		FBShared=false;
		TwitterShared=false;
		
		// postMessage becomes the text that the Facebook share and the tweet send later. The
		// message parameter is only the localized title.
		this.message=postMessage;
		sharingPanel.transform.gameObject.SetActive(true);
		
		ChangeState(SHARING_STATE.MAIN);
		
		// The earlier registrations are removed first. After that the callbacks are registered in
		// this order: the caller's delegates, the flag setters, the button refresh, and the
		// close-on-tweet handler.
		sharing.RemoveCallbacks();
		sharing.RegisterCallbacks(FBDelegate, TwitterCallback);
		sharing.RegisterCallbacks(fbResult =>
		{
			// A share counts only when it was neither cancelled nor returned an error.
			FBShared = !fbResult.Cancelled && string.IsNullOrEmpty(fbResult.Error);
		}, TwitterShareComplete);
		sharing.RegisterCallbacks(UpdateFBButton, UpdateTwitterButton);
		// A completed tweet attempt closes the Twitter panel whatever its success value is. From
		// the TWITTER state, Close goes back to MAIN.
		sharing.RegisterCallbacks(null, twSuccess =>
		{
			Close();
		});
		
		messageText.text=XLocalization.Get(message);
		fbText.text=XLocalization.Get(FBMessage);
		twitterText.text=XLocalization.Get(twitterMessage);

		AppInfo.Instance.Pause = true;
	}

	void TwitterShareComplete(bool success)
	{
        TwitterShared = success;
	}
	
	public void ShowTwitterPanel()
	{
		// Once a tweet has succeeded, the Twitter panel can't be reopened.
		if(!TwitterShared)
			ChangeState(SHARING_STATE.TWITTER);
	}

	/// <summary>
	/// The action depends on the state. NONE only detaches the canvas. MAIN hides everything and
	/// detaches the canvas. TWITTER only returns to the main panel.
	/// </summary>
	public void Close()
	{
		switch (STATE)
		{
			case SHARING_STATE.NONE:
			UIManager.Remove(canvas);
				break;
			case SHARING_STATE.MAIN:
				ChangeState(SHARING_STATE.NONE);
			UIManager.Remove(canvas);
				sharingPanel.transform.gameObject.SetActive(false);

			break;
		
			case SHARING_STATE.TWITTER:
				ChangeState(SHARING_STATE.MAIN);
			break;
		}
	}
	
	#region Interface functions
	
	public void FBButton_OnClick()
	{
		// Repeated clicks do nothing after a successful Facebook share.
		if(!FBShared)
		{
			sharing.FBShare(message);
		}
	}
	
	/// <summary>
	/// The Twitter flow takes three clicks in order: request a token, enter the PIN from the field
	/// to get an access token, then post the stored message.
	/// </summary>
	public void TwitterLoginButton_OnClick()
	{
		sharing.TwitterGetRequestToken();
    }

    public void TwitterPinButton()
    {
        sharing.TwitterGetAccessToken(twitterPinField.text);
    }

    public void TwitterPostButton()
    {
        sharing.TwitterPostTweet(message);
    }

	#endregion
}
