/*
 * Applies the saved graphics quality setting at start and on each change; setting 0 picks a level
 * from hardware, setting N selects level N-1.
 */
using UnityEngine;

public class AutoQualitySettingSystem : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GTAQualitySettingsParams.OnQualityChanged += OnQualityChanged;
		OnQualityChanged(GTAQualitySettingsParams.SavedQualitySetting);
	}

	private void OnDestroy()
	{
		GTAQualitySettingsParams.OnQualityChanged -= OnQualityChanged;
	}


	private void OnQualityChanged(int i)
	{
		// Upper bound is names.Length since settings are offset by one: with three levels, 3 maps
		// to level 2.
		i = Mathf.Clamp(i, 0, QualitySettings.names.Length);
		if (i > 0)
		{
			QualitySettings.SetQualityLevel(i - 1);
		}
		else
		{
			DoAutoQualite();
		}

	}

	private void DoAutoQualite()
	{
		if (SystemInfo.systemMemorySize < 1500 || QualitySettings.names.Length == 1)
		{
			QualitySettings.SetQualityLevel(0);
		}
		else if (SystemInfo.processorCount < 6 || QualitySettings.names.Length <= 2)
		{
			QualitySettings.SetQualityLevel(1);
		}
		else
		{
			QualitySettings.SetQualityLevel(2);
		}
	}
}
