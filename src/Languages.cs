using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Languages
{
	static List<string> langMap = new List<string>() {
		"English", "Russian", "Spanish", "Chinese", "German", "French",
		"Portuguese", "Italian", "Japanese"
	};

	//Выбор текущего языка
	public static void Init()
	{
		string result = "English";
		//Try to get default language from AppInfo
		if (CheckLanguage(AppInfo.Instance.DefaultLanguage.ToString()))
		{
			result = AppInfo.Instance.DefaultLanguage.ToString();
		}
		else
		{
			//or from system language
			if (CheckLanguage(Application.systemLanguage.ToString()))
			{
				result = Application.systemLanguage.ToString();
			}
		}
		
		// The index follows langMap order, so translations must keep the same language order.
		XLocalization.langIndex = langMap.IndexOf(result);
		XLocalization.language = result;
		Debug.Log("[Languages] Language set to: " + XLocalization.language);
	}

	//Функция проверяет, что данный язык доступен и есть в списке переводов
	private static bool CheckLanguage(string lang)
	{
		// Exact, case-sensitive match against the SystemLanguage enum names.
		return langMap.Find(x => x == lang) != null;
	}
}
