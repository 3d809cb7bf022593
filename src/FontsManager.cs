/*
 * Replaces the font of every loaded Text, except ignored ones, with the current language's font
 * from the assigned map.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FontsManager: MonoBehaviour
{
	public FontMap fontMap;

	public List<Text> ignoredTexts = new List<Text>();

	void Start()
	{
		ChangeFont();
	}

	[ContextMenu("ChangeFont")]
	public void ChangeFont()
	{
		// This also returns inactive and prefab Text objects, not only active scene ones.
		Text[] texts = Resources.FindObjectsOfTypeAll<Text>();

		foreach (Text text in texts)
		{
			if(ignoredTexts.Contains(text))
				continue;
			Font curFont = XLocalization.GetCurrentFont(fontMap);
			if(curFont != null)
				text.font = curFont;
			else
				Debug.LogError(string.Format("Font for current language not found. Current language is {0}", XLocalization.language));
		}
	}
}
