using UnityEngine;
using UnityEngine.UI;

public class PatronsText : MonoBehaviour
{
	public static int patronsCount;
	Text txt;

	void Start()
	{
		patronsCount = PlayerPrefs.GetInt("patrons", patronsCount);
		txt = GetComponent<Text>();
		// Every 0.5 s refreshes the text and saves the count, as Balance does.
		InvokeRepeating("Work", 0f, 0.5f);
	}

	void Work()
	{
		txt.text = string.Empty + patronsCount;
		PlayerPrefs.SetInt("patrons", patronsCount);
	}
}
