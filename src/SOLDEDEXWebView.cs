/*
 * Shows a web page inside the scene through a WebViewObject, and a button returns to the Menu
 * scene. Start sets up the view, sets its margins, shows it and loads the page; messages from the
 * page are only logged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SOLDEDEXWebView : MonoBehaviour
{
    public WebViewObject wvo;

    private void Start()
    {
        var webMargin = (int)(Screen.width * 0.01f);
        // Scales a 70-pixel band on a 720-high layout, so a 1440-high screen gets 140.
        var webTopMargin = Screen.height * 70 / 720;

        wvo.Init(CallFromJS, false);

        // The bottom margin also adds the banner height divided by ScreenSizeDelta.
        wvo.SetMargins(webMargin, webTopMargin, webMargin, webMargin + (int)(UIManager.Instance.bannerHeight / UIManager.Instance.ScreenSizeDelta));

        wvo.SetVisibility(true);

        reload();
    }

    private void Update()
    {
    }

    public void reload()
    {
        wvo.LoadURL("http://lottery-host.example/lottery?app_key=" + Application.bundleIdentifier + "&self_url=" + GetAppUrl());
    }

    string GetAppUrl()
    {
        return AppInfo.Instance.AppUrl;
    }

    public void BackButton_OnClick()
    {
        SceneManager.LoadScene("Menu");
    }

    static void CallFromJS(string msg)
    {
        Debug.Log(string.Format("CallFromJS[{0}]", msg));
    }
}
