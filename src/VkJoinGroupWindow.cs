/*
 * Shows a dialog with redirect, join and close buttons: Show loads the "VkjoinGroupWindow" prefab,
 * brings its canvas to the front, hides each action button whose callback is null, and wires every
 * button to run its callback, if any, and then Close.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class VkJoinGroupWindow : MonoBehaviour
{
    public Button redirectButton;
    public Button joinButton;
    public Button closeButton;
    public Text alertText;

    public static VkJoinGroupWindow Show(string text, Action OnRedirect, Action OnJoinGroup)
    {
        var window = Resources.Load<VkJoinGroupWindow>("VkjoinGroupWindow");
        var alert = Instantiate(window);
        UIManager.SetToFront(alert.GetComponent<Canvas>());
        alert.transform.localScale = Vector3.one;
        if (OnRedirect == null)
        {
            alert.redirectButton.gameObject.SetActive(false);
        }
        if (OnJoinGroup == null)
        {
            alert.joinButton.gameObject.SetActive(false);
        }
        alert.redirectButton.onClick.AddListener(() => { if (OnRedirect != null) OnRedirect();alert.Close(); });
        alert.joinButton.onClick.AddListener(() => { if (OnJoinGroup != null) OnJoinGroup(); alert.Close(); });
        alert.closeButton.onClick.AddListener(() => { alert.Close(); });
        alert.alertText.text = text;
        return alert;
    }

    void Close()
    {
        // Unregisters the canvas that Show brought to the front, then destroys the whole window.
        UIManager.Remove(GetComponent<Canvas>());
        Destroy(this.gameObject);
    }
}
