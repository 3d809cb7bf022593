/*
 * Shows a yes/no dialog from the Resources prefab "DialogWindow". Each Show makes a new window,
 * brings it to the front via UIManager, and returns it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DialogWindow : MonoBehaviour
{
	public Button yesButton;
	public Button noButton;
	public Text alertText;

	/// <summary>
	/// Each button runs its callback, if any, and then closes the window.
	/// </summary>
	public static DialogWindow Show(string text, Action onYes, Action onNo)
	{
		var window = Resources.Load<DialogWindow>("DialogWindow");
		var dialog = Instantiate(window);
		UIManager.SetToFront(dialog.GetComponent<Canvas>());
		dialog.transform.localScale = Vector3.one;
		// Each listener captures dialog, so a click closes exactly its own window and removes its
		// canvas from UIManager.
		dialog.yesButton.onClick.AddListener(() => { if (onYes != null) onYes(); dialog.Close(); });
		dialog.noButton.onClick.AddListener(() => { if (onNo != null) onNo(); dialog.Close(); });
		dialog.alertText.text = text;
		return dialog;
	}

	void Close()
	{
		UIManager.Remove(GetComponent<Canvas>());
		Destroy(gameObject);
	}
}
