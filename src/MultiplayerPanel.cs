/*
 * ShowLeaderboard builds the window from Resources the first time, or after it was closed, and
 * brings its canvas to the front. Close, from the button or from Escape while on top, removes the
 * canvas and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The leaderboard window (prefab "MultiplayerPanel"); its MultiplayerLeaderboard fills the rows.
/// </summary>
public class MultiplayerPanel : MonoBehaviour
{
	private const string PREFAB_NAME = "MultiplayerPanel";

	public Button closeButton;

	private static MultiplayerPanel instance;
	private Canvas canvas;

	public static void ShowLeaderboard()
	{
		if (instance == null)
		{
			instance = Instantiate(Resources.Load<MultiplayerPanel>(PREFAB_NAME));
			instance.canvas = instance.GetComponent<Canvas>();
			instance.transform.localScale = Vector3.one;
			instance.closeButton.onClick.AddListener(instance.Close);
		}
		UIManager.SetToFront(instance.canvas);
	}

	void Update()
	{
		// isTopWindow keeps Escape from closing this panel while another window sits above it.
		if (UIManager.isTopWindow(canvas) && Input.GetKeyDown(KeyCode.Escape))
			Close();
	}

	public void Close()
	{
		UIManager.Remove(canvas);
		Destroy(gameObject);
	}
}
