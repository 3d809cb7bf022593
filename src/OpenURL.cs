using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens URL when the button on the same object is clicked; URL is read at the click.
/// </summary>
[RequireComponent(typeof(Button))]
public class OpenURL : MonoBehaviour
{
	public string URL;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(() => Application.OpenURL(URL));
	}
}
