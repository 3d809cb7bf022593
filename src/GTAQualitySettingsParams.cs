using System;
using UnityEngine;

/// <summary>
/// The quality choice of the settings dropdown (0 = Auto, n = level n-1), kept in PlayerPrefs.
/// </summary>
public static class GTAQualitySettingsParams
{
	private const string QualityKey = "QualitySetting";

	public static event Action<int> OnQualityChanged;

	public static int SavedQualitySetting
	{
		get { return PlayerPrefs.GetInt(QualityKey, 0); }
		set
		{
			PlayerPrefs.SetInt(QualityKey, value);
			if (OnQualityChanged != null)
				OnQualityChanged(value);
		}
	}
}
