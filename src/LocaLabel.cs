/*
 * Sets its Text's content once at start to the localized string for the key.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Text))]
public class LocaLabel : MonoBehaviour
{
	public string textKey;
	Text text;
	// Use this for initialization
	void Start()
	{
		text = GetComponent<Text>();
		text.text = XLocalization.Get(textKey);
	}


}
