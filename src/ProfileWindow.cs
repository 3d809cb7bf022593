using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's profile: level, XP toward the next level, gold and one panel per achievement.
/// </summary>
public class ProfileWindow : MonoBehaviour
{
	public Text levelText;
	public Text xpText;
	public Image xpProgress;
	public Text goldText;
	public RectTransform achievementsContainer;
	public AchievementPanel achievementPanelPrefab;

	/// <summary>
	/// Rebuilds the whole window; old panels are destroyed first.
	/// </summary>
	public void Setup()
	{
		int floor = AchievementsManager.CurrentXPFloor;
		levelText.text = (AchievementsManager.CurrentLvl + 1).ToString();
		xpText.text = AchievementsManager.CurrentXP + "/" + AchievementsManager.XPToNextLevel;
		xpProgress.fillAmount = AchievementsManager.XPToNextLevel > floor ? (float)(AchievementsManager.CurrentXP - floor) / (AchievementsManager.XPToNextLevel - floor) : 1f;
		goldText.text = AchievementsManager.CurrentGold.ToString();

		foreach (var panel in achievementsContainer.GetComponentsInChildren<AchievementPanel>(true))
		{
			Destroy(panel.gameObject);
		}

		foreach (var ach in AchievementsManager.achs)
		{
			AchievementPanel panel = Instantiate(achievementPanelPrefab);
			panel.transform.SetParent(achievementsContainer);
			panel.transform.localScale = Vector3.one;
			panel.Setup(ach);
		}
	}
}
