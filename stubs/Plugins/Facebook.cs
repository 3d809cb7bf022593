// Stands in for the Facebook SDK (Facebook.Unity): init, app events and link sharing.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Init completes at once. ShareLink only logs and reports a share that was neither cancelled
    /// nor failed, with no dialog or network call.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result);
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
    }

    class ShareResult : IShareResult
    {
        public bool Cancelled { get; set; }
        public string Error { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("[FB] ActivateApp");
        }

        public static void LogAppEvent(string logEvent)
        {
            Debug.Log("[FB] LogAppEvent " + logEvent);
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[FB] ShareLink " + contentURL + " " + contentTitle + ": " + contentDescription);
            if (callback != null) callback(new ShareResult());
        }
    }
}
