// Stands in for the Facebook SDK (Facebook.Unity): init, app events and link sharing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    class ShareResult : IShareResult
    {
        public bool Cancelled { get; set; }
        public string Error { get; set; }
        public string PostId { get; set; }
    }

    public static class FB
    {
        static int posts;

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

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("[FB] LogAppEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : ""));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[FB] ShareLink " + contentURL + " " + contentTitle + ": " + contentDescription);
            if (callback != null) callback(new ShareResult { PostId = "post_" + (++posts) });
        }
    }
}
