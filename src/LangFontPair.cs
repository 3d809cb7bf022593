/*
 * Serializable pair of a language string and its font, which a font map searches by language.
 */
using System;
using UnityEngine;

[Serializable]
public class LangFontPair
{
	public string lang;
	public Font font;
}
