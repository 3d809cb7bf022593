/*
 * Fills a quality dropdown with Auto at index 0 followed by localized level names, and stores each
 * selection as the saved quality setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QualitySettingsDropDownUI : MonoBehaviour
{
	string[] mobileNames = { "Fast", "Simple", "Good" };
	void Start()
	{
		GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(XLocalization.Get("Auto")));

		for (int i = 0; i < QualitySettings.names.Length; i++)
		{
			string nameOption = QualitySettings.names[i];
			// Only as many options as mobileNames holds are added, so levels beyond the third get
			// no entry.
			if (i >= mobileNames.Length)
				break;
			nameOption = mobileNames[i];

			GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(XLocalization.Get(nameOption)));
		}
		GetComponent<Dropdown>().onValueChanged.AddListener(ChangeVolue);

		GetComponent<Dropdown>().value = GTAQualitySettingsParams.SavedQualitySetting;

		if (GetComponent<Dropdown>().value == 0)
		{
			GetComponent<Dropdown>().captionText.text = XLocalization.Get("Auto");
		}
	}

	public void ChangeVolue(int i)
	{
		GTAQualitySettingsParams.SavedQualitySetting = i;

	}
}
