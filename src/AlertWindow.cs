/*
 * Shows a modal alert: Show loads the "AlertWindow" prefab from Resources, instantiates it,
 * registers its canvas with UIManager as frontmost, sets the message and wires the OK button to
 * Close, which unregisters the canvas and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AlertWindow : MonoBehaviour
{
    public Button okButton;
    public Text alertText;

    public static AlertWindow Show(string text)
    {
        var window = Resources.Load<AlertWindow>("AlertWindow");
        var alert = Instantiate(window);
        UIManager.SetToFront(alert.GetComponent<Canvas>());
        alert.transform.localScale = Vector3.one;
        alert.transform.SetAsLastSibling();
        alert.okButton.onClick.AddListener(() => { alert.Close(); });
        alert.alertText.text = text;
        return alert;
    }

    private void Close()
    {
        UIManager.Remove(GetComponent<Canvas>());
        Destroy(this.gameObject);
    }
}
