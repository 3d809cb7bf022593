/*
 * Stores language-to-font pairs as an asset and looks up a font by language.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "FontMap", menuName = "Localization/FontMap", order = 1)]
public class FontMap: ScriptableObject
{
	public List<LangFontPair> langfontpairs;

	public Font GetFontByID(string id)
	{
		if (langfontpairs.Count > 0)
		{
			// Find returns the first exact, case-sensitive match, or null.
			LangFontPair pair = langfontpairs.Find(x => x.lang == id);
			return pair != null ? pair.font : null;
		}

		return null;
	}
}
