// Stands in for the web-view plug-in's WebViewObject: keeps what it is given.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public int MarginLeft { get; private set; }
    public int MarginTop { get; private set; }
    public int MarginRight { get; private set; }
    public int MarginBottom { get; private set; }
    public bool Visibility { get; private set; }
    public string Url { get; private set; }

    public void Init(Action<string> cb = null, bool transparent = false) { }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        MarginLeft = left;
        MarginTop = top;
        MarginRight = right;
        MarginBottom = bottom;
    }

    public void SetVisibility(bool v) { Visibility = v; }

    public void LoadURL(string url)
    {
        Url = url;
        Debug.Log("[WebView] " + url);
    }
}
