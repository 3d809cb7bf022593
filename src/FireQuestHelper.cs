/*
 * Turns on every object in indicators when SetActiveIndicators is called.
 */
using UnityEngine;

public class FireQuestHelper : MonoBehaviour
{
	public GameObject[] indicators;

	public void SetActiveIndicators()
	{
		foreach (GameObject indicator in indicators)
			indicator.SetActive(true);
	}
}
