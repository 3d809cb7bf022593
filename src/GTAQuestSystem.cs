/*
 * Runs the quest cycle: after questInterval seconds with no quest, Update offers the next story
 * quest by the saved "CurQuest" counter, or a random one once the story list is used up, copies
 * its fields into static values and raises OnQuestAvaibaile. AcceptQuest then swaps the offered
 * prefab for a live instance. That instance's timer or Completed call comes back through
 * QuestCompletedInter, which advances progress on success and restarts the interval.
 */
using UnityEngine;
using System;

public class GTAQuestSystem : MonoBehaviour {
    public static event Action OnQuestAvaibaile;
    public static event Action OnQuestStarted;
    public static event Action<bool> OnQuestCompleted;
    public float questInterval = 12;
    public BaseQuest [] quests;
    public BaseQuest [] randomQuests;
    [SerializeField]
    public BaseQuest curQuest;
    public static GTAQuestSystem inst;
    public static int TimeOpenScene = 0;


    /// <summary>
    /// Time when the interval last restarted: set on Start, on each offer attempt and after each
    /// result.
    /// </summary>
    static float questTimeStamp;
    static bool questIsReady;
    public static bool acceptfirstQuest;
	public static float curQuestTime;
    public static string curQuestName=string.Empty;
    public static string curQuestDescr=string.Empty;
    public static string curQuestEndingText=string.Empty;
    public static int curQuestEnemies;
    public static int curGoldAd;
    public static int curXPAd;
    public static Sprite curQuestIcon;

    public static void AcceptQuest() {
		inst.AcceptIter ();
	}
	public static void DeclineQuest() {
	
	}
    public static int GetCurrentNumberQuest()
    {
        return PlayerPrefs.GetInt("CurQuest", 0);
    }


    public BaseQuest CurrentQuest { get { return curQuest; } }

    // Use this for initialization
    void Start () {
        inst = this;
        questTimeStamp = Time.time;
        questIsReady = false;
        TimeOpenScene = (int)Time.unscaledTime;
    }
	
	// Update is called once per frame
	void Update () {
		// curQuest holds either the offered prefab or the live instance, so no new offer is made
		// meanwhile; a destroyed instance compares false, which lets offers resume.
		if (curQuest) {
			curQuestTime = curQuest.time;
			curQuestEnemies = curQuest.enames;
		} else if (!questIsReady && Time.time > questTimeStamp + questInterval) {
            PreperQuest();
        }
	}

	void AcceptIter() {
		// Replaces the prefab reference with the spawned copy, which starts its own timer.
		curQuest = Instantiate(curQuest.transform, Vector3.zero, new Quaternion()).GetComponent<BaseQuest>();
        // With progress 0 and a taxi quest, the event name is quest_1_taxi.
        string eventName = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0) + 1, curQuest.questType.ToString());
        MediatorUnityAnalytics.QuestAccept(eventName);
		if(OnQuestStarted!=null)
			OnQuestStarted();
    }

    public int GetProgerss() {
		return PlayerPrefs.GetInt ("CurQuest");
	}

	public void QuestCompletedInter(bool result) {
        // The name is built before the counter is raised, so success and failure report the same
        // quest number.
        string eventName = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0) + 1, curQuest.questType.ToString());
        if (result) { 
			PlayerPrefs.SetInt ("CurQuest", PlayerPrefs.GetInt ("CurQuest") + 1);
			AchievementsManager.AddProgress ("quests", 1);
            MediatorUnityAnalytics.QuestComplete(eventName);
        }
		else {
            MediatorUnityAnalytics.QuestFailed(eventName);
        }
		questTimeStamp = Time.time;
		questIsReady = false;
		if (OnQuestCompleted != null)
			OnQuestCompleted (result);
	}

	void PreperQuest() {
		questTimeStamp = Time.time;
		int progress = PlayerPrefs.GetInt ("CurQuest");
		// With 5 story quests, progress 5 or more switches to randomQuests; the integer
		// Random.Range excludes its upper bound, so the index stays in range.
		if (progress > quests.Length - 1) {
			if (randomQuests != null) {
				curQuest = randomQuests [UnityEngine.Random.Range (0, randomQuests.Length)];

				curQuestName = curQuest.name;
				curQuestDescr = curQuest.descr;
				curQuestEndingText = curQuest.ending_text;
				curQuestTime = curQuest.time;
				curQuestEnemies = curQuest.enames;
				curQuestIcon = curQuest.icon;
                curGoldAd = curQuest.gold;
                curXPAd = curQuest.xp;

				questIsReady = true;
				if (OnQuestAvaibaile != null)
					OnQuestAvaibaile ();
			}
		} else {
			// Returning here leaves questIsReady false, and since the timestamp is already reset,
			// Update retries after another interval.
			if (quests == null || progress < 0 || progress > quests.Length - 1 ||
				quests [progress] == null)
				return;
			curQuest = quests [progress];
			curQuestName = quests [progress].name;
			curQuestDescr = quests [progress].descr;
			curQuestEndingText = quests [progress].ending_text;
			curQuestTime = quests [progress].time;
			curQuestEnemies = quests [progress].enames;
			curQuestIcon = quests [progress].icon;
            curGoldAd = quests[progress].gold;
            curXPAd = quests[progress].xp;

			questIsReady = true;
			if (OnQuestAvaibaile != null)
				OnQuestAvaibaile ();
		}
	}

}
