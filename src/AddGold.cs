using UnityEngine;

public class AddGold : MonoBehaviour
{

	public int newGold = 1000;

	// Use this for initialization
	void Start()
	{
		// Grants newGold (1000 by default) each time this object starts, so every load of a scene
		// containing it adds gold.
		AchievementsManager.AddGold(newGold);
	}
}
