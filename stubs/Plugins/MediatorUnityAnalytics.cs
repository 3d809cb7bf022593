// Stands in for the analytics mediator plug-in: each event is logged.
using UnityEngine;

/// <summary>
/// Each event only writes its name, and any argument, to the Unity log; nothing is sent anywhere.
/// </summary>
public static class MediatorUnityAnalytics
{
    static void Log(string name, object arg = null)
    {
        Debug.Log(arg == null ? "[Analytics] " + name : "[Analytics] " + name + ": " + arg);
    }

    public static void ClickButton(string button) { Log("ClickButton", button); }
    public static void ShowInterstitialAds() { Log("ShowInterstitialAds"); }
    public static void OfferRewardedVideo() { Log("OfferRewardedVideo"); }
    public static void FirstOpenQuest(string quest) { Log("FirstOpenQuest", quest); }
    public static void RepeatOpenQuest(string quest) { Log("RepeatOpenQuest", quest); }
    public static void AcceptQuest(string quest) { Log("AcceptQuest", quest); }
    public static void QuestAccept(string quest) { Log("QuestAccept", quest); }
    public static void QuestComplete(string quest) { Log("QuestComplete", quest); }
    public static void QuestFailed(string quest) { Log("QuestFailed", quest); }
    public static void ActiveBotQuestKillMan() { Log("ActiveBotQuestKillMan"); }
    public static void AchivmentSuccess(string achievement) { Log("AchivmentSuccess", achievement); }
    public static void StoryCompleted() { Log("StoryCompleted"); }
    public static void TimeOpeningOfTheFirstQuest(int seconds) { Log("TimeOpeningOfTheFirstQuest", seconds); }
    public static void TimeOpeningQuestPanel(int seconds) { Log("TimeOpeningQuestPanel", seconds); }
    public static void TimeCompletionOfTheFirstQuest(int seconds) { Log("TimeCompletionOfTheFirstQuest", seconds); }
}
