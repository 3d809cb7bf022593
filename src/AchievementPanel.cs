/*
 * Shows one achievement in a UI row: Setup copies its name, description, unlock colour and
 * progress into the row and offers a gold reward button, and a click anywhere on the row opens a
 * share dialog naming the achievement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AchievementPanel : MonoBehaviour, IPointerClickHandler
{
	public Text nameField;
	public Text descriptionField;
	public Color lockedColor;
	public Color unlockedColor;
	public Achievement achievement;

	public Button rewardButton;

	public Image progressImage;
	public Text progressText;

	public void Setup(Achievement ach)
	{
		if(nameField != null)
		{
			nameField.text = XLocalization.Get(ach.name);
		}
		if(descriptionField != null)
		{
			descriptionField.text = ach.Description;
		}
		GetComponent<Image>().color = ach.Unlocked ? unlockedColor : lockedColor;
		achievement = ach;
		if(rewardButton != null)
		{
			// The button appears only for an unlocked achievement whose gold has not been claimed
			// and that pays more than zero.
			if(!ach.rewardReceived && ach.Unlocked && ach.RewardedGold>0)
			{
				rewardButton.gameObject.SetActive(true);
				rewardButton.GetComponentInChildren<Text>().text = "+"+ach.RewardedGold;
				rewardButton.onClick.AddListener(delegate
				{
						ach.rewardReceived = true;
						AchievementsManager.AddGold(ach.RewardedGold);
					rewardButton.gameObject.SetActive(false);
					// Repeatable FUNCTION achievements, and MANUAL ones with levels left, become
					// claimable again at their next level; the profile window is then rebuilt so
					// the row reflects the new state.
					if((ach.repeated && ach.calculatingMethod == Achievement.CalculatingMethod.FUNCTION)
						||(ach.calculatingMethod == Achievement.CalculatingMethod.MANUAL && ach.currentLevel < ach.achLevels.Count))
					{
						ach.rewardReceived = false;
						ach.NextLevel();
					}
					GetComponentInParent<ProfileWindow>().Setup();
				});
			}
			else
			{
				rewardButton.gameObject.SetActive(false);
			}
		}
		if(progressImage != null)
		{
			// For example 3 of 4 gives a fill of 0.75 and the text "75 %"; the text is clamped to
			// 0–100, the fill is not.
			progressImage.fillAmount = (float)ach.CurrentProgress / (float)ach.MaxProgress;
		}
		if(progressText)
		{
			var percent = (float)ach.CurrentProgress / (float)ach.MaxProgress * 100f;
			progressText.text = string.Format("{0} %",Mathf.Clamp(percent,0,100));
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		SharingUI.Instance.Show("Share with friends", string.Empty, string.Empty, string.Format("I got the achievement: {0}", achievement.name), null, null);
	}	
}
