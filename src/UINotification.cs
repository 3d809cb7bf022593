using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A notification from the "UINotification" prefab. A modal one is put in front through UIManager
/// (it takes the input of the windows under it); a plain one is only drawn above them.
/// </summary>
public class UINotification : MonoBehaviour
{
	private const string PREFAB_NAME = "UINotification";

	public RectTransform panel;
	public Image iconImage;
	public Text messageText;
	public Button button;

	private float closeTime;
	private bool modal;

	/// <summary>
	/// time is in real seconds, so it also runs out while the game is paused; 0 keeps it until it
	/// is tapped. A tap runs onClick and closes it.
	/// </summary>
	public static UINotification ShowNotification(Sprite icon, string text, float time, bool modal, Action onClick, UINotificationParameters parameters)
	{
		var prefab = Resources.Load<UINotification>(PREFAB_NAME);
		var notification = Instantiate(prefab);
		Canvas canvas = notification.GetComponent<Canvas>();
		notification.modal = modal;
		if (modal)
			UIManager.SetToFront(canvas);
		else
			canvas.sortingOrder = 1000;

		notification.iconImage.sprite = icon;
		notification.iconImage.enabled = icon != null;
		notification.messageText.text = text;

		Vector2 anchor = new Vector2(0.5f, parameters.anchoredTo == UINotificationParameters.NotificationAchor.TOP ? 1f : parameters.anchoredTo == UINotificationParameters.NotificationAchor.BOTTOM ? 0f : 0.5f);
		notification.panel.anchorMin = notification.panel.anchorMax = notification.panel.pivot = anchor;
		notification.panel.anchoredPosition = Vector2.zero;
		notification.panel.sizeDelta = parameters.size;

		notification.closeTime = time > 0 ? Time.unscaledTime + time : 0;
		notification.button.onClick.AddListener(() =>
		{
			if (onClick != null)
				onClick();
			notification.Close();
		});
		return notification;
	}

	void Update()
	{
		if (closeTime > 0 && Time.unscaledTime >= closeTime)
			Close();
	}

	void Close()
	{
		closeTime = 0;
		if (modal)
			UIManager.Remove(GetComponent<Canvas>());
		Destroy(gameObject);
	}
}
