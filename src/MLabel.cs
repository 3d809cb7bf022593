using UnityEngine;

/// <summary>
/// A text label of the 2-D kit.
/// </summary>
public class MLabel : MonoBehaviour
{
	public string text;
}
