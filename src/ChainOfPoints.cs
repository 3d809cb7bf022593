using UnityEngine;

/// <summary>
/// Moves on along its points: NextPoint hides the current point and shows the next.
/// </summary>
public class ChainOfPoints : MonoBehaviour
{
	public GameObject[] points;
	int current;

	public void NextPoint()
	{
		if (current >= points.Length - 1)
			return;
		points[current].SetActive(false);
		current++;
		points[current].SetActive(true);
	}
}
