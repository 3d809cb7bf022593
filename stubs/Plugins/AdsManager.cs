// Stands in for the ad network plug-in: AdsManager (interstitials, rewarded video) and MBanner.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance { get; private set; }

    void Awake() { Instance = this; }

    public void ShowInterstitial()
    {
        Debug.Log("[Ads] interstitial shown");
    }

    public void ShowRewardedVideo(Action onRewarded)
    {
        Debug.Log("[Ads] rewarded video shown, reward given");
        if (onRewarded != null) onRewarded();
    }
}

public static class MBanner
{
    // Banner height in pixels: 50 dp at the screen's scale.
    public static int height;

    public static void resize()
    {
        height = (int)(50f * Mathf.Max(1f, Screen.height / 480f));
    }
}
