/*
 * Holds one quest's text, rewards and time limit, counts that limit down while live, and reports
 * success or timeout to GTAQuestSystem.inst before destroying its GameObject.
 */
using UnityEngine;
using Facebook.Unity;

public class BaseQuest : MonoBehaviour {

	public enum QuestType
	{
		none,
		complex,
		custom,
		taxi,
		kill_man,
		buy_item,
		racing,
		save_from_fire,
		goto_eatery,
		goto_cinema,
		hold_position,
		find_item,
		stop_car,
		steal_car,
		escape,
		burn,
		goto_point
	}

	public string name = "test";
	public string descr = "test";
	public string ending_text = "test";

    public int enames;
    public int gold;
    public int xp;

	public float time = 100;

	public Sprite icon;
    public Transform endingComix;
    public QuestType questType;
    private float startTime;
    public int TimeStartQuest;

    /// <summary>
    /// startTime keeps the starting limit so Update can tell whether the quest is timed at all.
    /// </summary>
    void Start()
    {
        startTime = time;
        TimeStartQuest = (int)Time.unscaledTime;
    }

    void Update()
    {
        // A quest set up with time at or below zero never times out; with time 100 it fails about
        // 100 seconds after Start.
        if (startTime > 0)
        {
            time -= Time.deltaTime;
            if (time < 0)
            {
                GTAQuestSystem.inst.QuestCompletedInter(false);
                Destroy(this.gameObject);
            }
        }
    }

    public void Completed(bool success)
    {
        // This check runs before QuestCompletedInter, which raises the saved counter on success,
        // so 0 still means this is the first quest.
        if (GTAQuestSystem.GetCurrentNumberQuest() == 0)
        {
            MediatorUnityAnalytics.TimeCompletionOfTheFirstQuest((int)Time.unscaledTime - TimeStartQuest);
        }
        GTAQuestSystem.inst.QuestCompletedInter(success);
		Destroy (this.gameObject);
		if (success) {
			AchievementsManager.AddGold (gold);
            if (xp > 0)
            {
                AchievementsManager.AddXP(xp);
            }
            if (endingComix)
            {
                var comix = Instantiate(endingComix);
                // Zero offsets stretch the comic to fill the user panel.
                comix.SetParent(GameMenu.Instance.userPanel.transform);
                comix.GetComponent<RectTransform>().localScale = Vector3.one;
                comix.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                comix.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            }
		}
	}

	void Work() {
	}
}
