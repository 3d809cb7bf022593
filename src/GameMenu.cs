/*
 * Runs the in-level menu as a small state machine. ChangeState stores the state and turns on only
 * the panels that match it, so Normal shows the game and user panels together and Sharing shows
 * none. Update pauses the app whenever the state is past Normal, and maps Escape to the action for
 * the current state. OnEnd records a level's result, then either offers a replay after a loss or,
 * after endDelay seconds, moves to Complete and shows an interstitial. A replay granted through
 * login or rewarded video moves to ReplayDone and raises OnReplaySuccess.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Game buttons handler.
/// </summary>
public class GameMenu : MonoBehaviour
{
	// Enums
	public enum State
	{
		/// <summary>
		/// Normal has to stay the first member, because Update pauses the app for any state whose
		/// value is greater than it.
		/// </summary>
		Normal,
		Pause,
		Complete,
		Loading,
		ReplayRequest,
		ReplayDone,
		Sharing,
	}
	public delegate void ReplaySuccessDelegate();

	public static GameMenu Instance;

	public GameObject gamePanel;
	public GameObject pausePanel;
	public GameObject endPanel;
	public GameObject userPanel;
	public GameObject loadingPanel;
	public GameObject replayRequestPanel;
	public GameObject replayDonePanel;
	public GameObject FacebookLoginButton;
	public GameObject RewardedVideoButton;
	public Text finalLabel;

	private int gold;
	private int xp;
	private int progress;
	private bool won;

	public int addReplaysAmount;
	/// <summary>
	/// Counts the replays still on offer for this level. Start copies it from addReplaysAmount, and
	/// each replay success lowers it by one; at zero, a loss goes straight to the end screen.
	/// </summary>
	private int replaysAmount ;

	public bool debug;
	public event ReplaySuccessDelegate OnReplaySuccess;
    public float endDelay = 3f;
    Canvas canvas;
    public State state;

	public int Gold
	{
		get { return this.gold; }
	}

	public int XP
	{
		get { return this.xp; }
	}

	public int Progress
	{
		get { return this.progress; }
	}

	public bool Won
	{
		get { return this.won; }
		private set { this.won = value; }
	}

	void Awake()
	{
		Instance = this;
		canvas = GetComponent<Canvas>();
	}

	void Start()
	{
		ChangeState(State.Normal);
		this.replaysAmount = addReplaysAmount;
		UIManager.SetToFront(canvas);
	}

	void Update()
	{
		if (UIManager.isTopWindow(canvas))
		{
			// Only the topmost canvas sets the pause flag and handles Escape, so windows drawn
			// over this menu take input first.
			AppInfo.Instance.Pause = state > State.Normal;
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				switch (state)
				{
					case State.Normal:
						OnPause();
						break;
					case State.Pause:
						OnBack();
						break;
					case State.Complete:
						OnMenu();
						break;
					case State.ReplayRequest:
						ChangeState(State.Complete); //ignore replay
						break;
				}
			}
		}
		if (debug)
		{
			// Debug shortcuts: F2, for example, ends the level as won with 1000 gold and no other
			// award.
			if (Input.GetKeyDown(KeyCode.F1)) OnEnd(true);
			if (Input.GetKeyDown(KeyCode.F2)) OnEnd(true, 1000);
			if (Input.GetKeyDown(KeyCode.F3)) OnEnd(true, 1000, 1000);
			if (Input.GetKeyDown(KeyCode.F4)) OnEnd(true, 1000, 1000, 3);
			if (Input.GetKeyDown(KeyCode.F5)) OnEnd(false);
		}
	}

	public bool IsLastLevel
	{
		get
		{
			// Level indices count from zero, so with 10 levels the last one is index 9 and
			// OnNextLevel does nothing there.
			return LevelsManager.CurrentLevel == LevelsManager.LevelsCount - 1;
		}
	}

	public void OnPause()
	{
		ChangeState(State.Pause);
		if (AdsManager.Instance != null)
		{
			AdsManager.Instance.ShowInterstitial();
		}
	}

	public void OnBack()
	{
		if (state == State.ReplayRequest)
		{
			ChangeState(State.Complete);
		}
		else
		{
			ChangeState(State.Normal);
		}
    }

	public void OnRestart()
	{
		LevelsManager.LoadGameLevel(LevelsManager.CurrentLevel);
		if (state == State.ReplayRequest)
		{
			if (AdsManager.Instance != null)
			{
				AdsManager.Instance.ShowInterstitial();
			}
		}
	}

	public void OnNextLevel()
	{
		if (!IsLastLevel)
		{
			LevelsManager.LoadGameLevel(LevelsManager.CurrentLevel + 1);
		}
	}

    public void OnMenu()
	{
		LevelsManager.LoadLevel("Menu");
		if (state == State.ReplayRequest)
		{
			if (AdsManager.Instance != null)
			{
				AdsManager.Instance.ShowInterstitial();
			}
		}
		ChangeState(State.Loading);
	}

	public void FBButton_OnClick()
	{
		AppUsers.Instance.LoginFBAndRegisterUser(FBHandleReplaySuccess, null);
    }

	public void RVButton_OnClick()
	{
		AdsManager.Instance.ShowRewardedVideo(ADHandleReplaySuccess);
	}

	void ADHandleReplaySuccess()
	{
		ChangeState(State.ReplayDone);
		replaysAmount--;
		if (OnReplaySuccess != null) OnReplaySuccess();
		// Once the video is marked as shown, a later loss offers a replay only while the user is
		// still unregistered.
		UserProfile.RewardedVideoShowed = true;
	}

	void FBHandleReplaySuccess()
	{
		ChangeState(State.ReplayDone);
		replaysAmount--;
		if (OnReplaySuccess != null) OnReplaySuccess();
	}

	public void AchievementsButton()
	{
		AchievementsUI au = FindObjectOfType<AchievementsUI>();
		if (au != null) au.ShowProfileWindow();
	}

	void ChangeState(State state)
	{
		this.state = state;
		gamePanel.SetActive(state == State.Normal);
		pausePanel.SetActive(state == State.Pause);
		endPanel.SetActive(state == State.Complete);
		userPanel.SetActive(state == State.Normal);
		loadingPanel.SetActive(state == State.Loading);
		replayRequestPanel.SetActive(state == State.ReplayRequest);
		replayDonePanel.SetActive(state == State.ReplayDone);

		switch (state)
		{
			case State.Normal:
				break;
			case State.Pause:
				break;
			case State.Complete:
				// Every entry into Complete calls AddDead, including the one made when a replay
				// offer is declined.
				DeadController.AddDead();
				if (GTAQuestSystem.inst.CurrentQuest != null && GTAQuestSystem.GetCurrentNumberQuest() == 0)
				{
					Debug.Log("Analytics");
				}
				if (IsFirstDead)
				{
					break;
				}
				IsFirstDead = true;
				break;
			case State.ReplayRequest:
				Debug.Log("FB");
				break;
			case State.Loading:
				break;
			case State.ReplayDone:
				break;
		}
	}

	bool IsFirstDead;
	/// <summary>
	/// Repeat calls are ignored once Complete is reached. Awards are added whatever the outcome,
	/// and a won level sets the status of the next index.
	/// </summary>
	public void OnEnd(bool _won, int goldAward = 0, int xpAward = 0, int progress = -1)
	{
		if (state == State.Complete)
		{
			return;
		}

		this.gold = goldAward;
		this.xp = xpAward;
		this.won = _won;

		this.progress = progress;

		if (won)
		{
			LevelsManager.SetStatus(LevelsManager.CurrentLevel + 1, true);
		}

		AchievementsManager.AddGold(goldAward);
		AchievementsManager.AddXP(xpAward);

		// For example, OnEnd(false) with one replay left and no rewarded video shown yet opens the
		// replay offer and skips the delayed end screen.
		if ((this.replaysAmount > 0) && (!_won))
		{
			// The replay is offered while either the rewarded video has not been shown yet or the
			// user is not registered.
			if ((UserProfile.RewardedVideoShowed == false) || (AppUsers.IsRegistered == false))//показывать только первый раз, требовать реги
			{
                ChangeState(State.ReplayRequest);
				return;
			}
		}

        StartCoroutine(WaitForEndGame(_won));
	}

	IEnumerator WaitForEndGame(bool won)
	{
		yield return new WaitForSeconds(endDelay);

		ChangeState(State.Complete);
        if(AdsManager.Instance != null)
            AdsManager.Instance.ShowInterstitial();
	}

	public void ShareButton_OnClick()
	{
		SharingUI.Instance.Show("Share with friends", string.Empty, string.Empty, string.Format("I play this cool game. {0} #mobilegames ", AppInfo.Instance.AppUrl));
    }
}
