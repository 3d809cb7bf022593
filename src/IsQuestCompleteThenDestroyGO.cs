using UnityEngine;

/// <summary>
/// Destroys its object when the current quest ends, even while the object is inactive.
/// </summary>
public class IsQuestCompleteThenDestroyGO : MonoBehaviour
{
	void Awake()
	{
		GTAQuestSystem.OnQuestCompleted += OnQuestCompleted;
	}

	void OnDestroy()
	{
		GTAQuestSystem.OnQuestCompleted -= OnQuestCompleted;
	}

	void OnQuestCompleted(bool result)
	{
		Destroy(gameObject);
	}
}
