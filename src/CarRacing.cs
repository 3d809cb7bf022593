using UnityEngine;

namespace Quest.Racing
{
	/// <summary>
	/// Marks a car taking part in a race; such a car cannot be entered.
	/// </summary>
	public class CarRacing : MonoBehaviour
	{
	}
}
