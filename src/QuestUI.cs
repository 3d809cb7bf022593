/*
 * Drives the on-screen quest HUD from GTAQuestSystem's static events and fields. When a quest
 * becomes available the quest button shows; starting it swaps that for the info button and the
 * enemy and timer readouts; completion hides them, shows a notification and may show an
 * interstitial ad. Both buttons open a GTADialogWindow with the current quest's localized name,
 * description and rewards, but only the accept path calls GTAQuestSystem.AcceptQuest. Handlers are
 * subscribed in Start and removed in OnDestroy, so the static events hold no reference to a
 * destroyed HUD.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class QuestUI : MonoBehaviour {

	public Button questButton;
	
	public Button infoButton;
	
	public Text enemyText;//left enemy text
	public Text timeText;//left time text
	public Text doneText;
	
	private static string enemiesFormat = "{0} : {1}";
	private static string timeFormat = "{0} : {1} : {2}";
	private static string twoDigitFormat = "00";
	
	string completeMsg = "Quest completed";
	string failedMsg = "Quest failed";
	string enemiesLeft = "Enemies left";
	string timeLeft = "Time left";

	/// <summary>
	/// The English defaults serve as lookup keys and each field is overwritten with its translated
	/// text.
	/// </summary>
	void LocalizeStrings()
	{
		completeMsg = XLocalization.Get(completeMsg);
		failedMsg = XLocalization.Get(failedMsg);
		enemiesLeft = XLocalization.Get(enemiesLeft);
		timeLeft = XLocalization.Get(timeLeft);
	}
	
	void Start()
	{
		LocalizeStrings();
		
		GTAQuestSystem.OnQuestAvaibaile+=OnQuestAvailable;
		GTAQuestSystem.OnQuestStarted+=OnQuestStarted;
		GTAQuestSystem.OnQuestCompleted+=OnQuestCompleted;
		
		questButton.gameObject.SetActive(false);
		infoButton.gameObject.SetActive(false);
		enemyText.gameObject.SetActive(false);
		timeText.gameObject.SetActive(false);
		doneText.gameObject.SetActive(false);
	}
	
	void OnDestroy()
	{
		GTAQuestSystem.OnQuestAvaibaile-=OnQuestAvailable;
		GTAQuestSystem.OnQuestStarted-=OnQuestStarted;
		GTAQuestSystem.OnQuestCompleted-=OnQuestCompleted;
	}
	
	void OnQuestAvailable()
	{
		questButton.gameObject.SetActive(true);
		
		if(GTAQuestSystem.curQuestIcon!=null)
			questButton.GetComponent<Image>().sprite = GTAQuestSystem.curQuestIcon;
		
		timeText.gameObject.SetActive(false);
		enemyText.gameObject.SetActive(false);

	}
	
	void Update()
	{
		// Readouts are rebuilt every frame, but only while visible; OnQuestStarted decides which
		// are visible.
		if(enemyText.gameObject.activeSelf)
			enemyText.text = string.Format(enemiesFormat, enemiesLeft, GTAQuestSystem.curQuestEnemies.ToString());
		
		if(timeText.gameObject.activeSelf)
		{
			// curQuestTime is read as seconds: 125 gives 2 minutes 5 seconds, shown as "Time left
			// : 02 : 05"; only the minutes component is used, so 3700 shows "01 : 40".
			TimeSpan t = TimeSpan.FromSeconds(GTAQuestSystem.curQuestTime);
			timeText.text = string.Format(timeFormat, timeLeft, t.Minutes.ToString(twoDigitFormat), t.Seconds.ToString(twoDigitFormat));
		}
		
	}
	
	void OnQuestStarted()
	{
		questButton.gameObject.SetActive(false);
		infoButton.gameObject.SetActive(true);
		// Each readout appears only for quests that use it: a positive time limit or a positive
		// enemy count.
		timeText.gameObject.SetActive(GTAQuestSystem.curQuestTime > 0f);
		enemyText.gameObject.SetActive(GTAQuestSystem.curQuestEnemies > 0);
	}
	
	void OnQuestCompleted(bool success)
	{
		string quest_status = !success ? failedMsg : completeMsg;

		UINotification.ShowNotification(GTAQuestSystem.curQuestIcon, quest_status, 3f, false, null, UINotificationParameters.TopSmall);
		timeText.gameObject.SetActive(false);
		enemyText.gameObject.SetActive(false);
		infoButton.gameObject.SetActive(false);
		
		// The ad branch runs only when an AdsManager instance exists; the GameMenu object is first
		// switched off and on again, which reruns its disable and enable callbacks.
		if(AdsManager.Instance)
		{
			if(GameMenu.Instance)
			{
				GameMenu.Instance.gameObject.SetActive(false);
				GameMenu.Instance.gameObject.SetActive(true);
			}
			MediatorUnityAnalytics.ShowInterstitialAds();
			AdsManager.Instance.ShowInterstitial();
		}
		
		if(success)
			StartCoroutine(ShowDoneText());
		
	}
	
	public void QuestButton_OnClick()
	{
		MediatorUnityAnalytics.ClickButton("open_quest_panel");
		
		// The label joins the one-based stored "CurQuest" index with the quest type, so a stored
		// index of 2 gives the prefix "quest_3_".
		string quest_type = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0)+1, GTAQuestSystem.inst.CurrentQuest.questType);
		MediatorUnityAnalytics.FirstOpenQuest(quest_type);
		
		// When GetCurrentNumberQuest returns 0 no decline callback is passed, so the dialog shows
		// only the accept button.
		if(GTAQuestSystem.GetCurrentNumberQuest() == 0)
			GTADialogWindow.Show(XLocalization.Get(GTAQuestSystem.curQuestName), XLocalization.Get(GTAQuestSystem.curQuestDescr), GTAQuestSystem.curGoldAd, GTAQuestSystem.curXPAd, AcceptQuestButton_OnClick);
		else
			GTADialogWindow.Show(XLocalization.Get(GTAQuestSystem.curQuestName), XLocalization.Get(GTAQuestSystem.curQuestDescr), GTAQuestSystem.curGoldAd, GTAQuestSystem.curXPAd, AcceptQuestButton_OnClick, DeclineQuestButton_OnClick);
	}

	public void InfoButton_OnClick()
	{
		MediatorUnityAnalytics.ClickButton("open_quest_panel");
		
		string quest_type = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0)+1, GTAQuestSystem.inst.CurrentQuest.questType);
		MediatorUnityAnalytics.RepeatOpenQuest(quest_type);
		
		// The info dialog gets only a logging accept callback, so it closes without changing quest
		// state.
		GTADialogWindow.Show(XLocalization.Get(GTAQuestSystem.curQuestName), XLocalization.Get(GTAQuestSystem.curQuestDescr), GTAQuestSystem.curGoldAd, GTAQuestSystem.curXPAd, ()=>print("info_button"));
	}
	
	void AcceptQuestButton_OnClick()
	{
		MediatorUnityAnalytics.ClickButton("quest_accept");
		
		string quest_type = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0)+1, GTAQuestSystem.inst.CurrentQuest.questType);
		MediatorUnityAnalytics.AcceptQuest(quest_type);
		
		// The time from scene opening to the first acceptance is reported at most once, guarded by
		// the static acceptfirstQuest flag.
		if(GTAQuestSystem.GetCurrentNumberQuest() == 0 && !GTAQuestSystem.acceptfirstQuest)
		{
			MediatorUnityAnalytics.TimeOpeningOfTheFirstQuest((int)Time.unscaledTime - GTAQuestSystem.TimeOpenScene);
			GTAQuestSystem.acceptfirstQuest = true;
		}
		GTAQuestSystem.AcceptQuest();
		
	}
	
	void DeclineQuestButton_OnClick()
	{
		MediatorUnityAnalytics.ClickButton("quest_decline");
		GTAQuestSystem.DeclineQuest();
	}
	
	
	/// <summary>
	/// Shows the localized ending text for five seconds; it is started only after a successful
	/// quest.
	/// </summary>
	IEnumerator ShowDoneText()
	{
		doneText.gameObject.SetActive(true);
		doneText.text = XLocalization.Get(GTAQuestSystem.curQuestEndingText);
		yield return new WaitForSeconds(5f);
		doneText.gameObject.SetActive(false);
	}
	
}
