/*
 * Reads Android display metrics once, in the static constructor that runs on first access to any
 * property, by calling through Unity's Java bridge to the current activity's default display; it
 * then checks X and Y DPI against densityDpi, derives the screen diagonal in inches and flags a
 * tablet from it.
 */
using UnityEngine;

public static class AndroidScreenInfo
{
    static AndroidScreenInfo()
    {
        var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var metrics = new AndroidJavaObject("android.util.DisplayMetrics");

        var activity = actClass.GetStatic<AndroidJavaObject>("currentActivity");
        var windowManager = activity.Call<AndroidJavaObject>("getWindowManager");
        var display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");

        display.Call("getMetrics", metrics);

        Density = metrics.Get<float>("density");
        DensityDPI = metrics.Get<int>("densityDpi");
        HeightPixels = metrics.Get<int>("heightPixels");
        WidthPixels = metrics.Get<int>("widthPixels");
        ScaledDensity = metrics.Get<float>("scaledDensity");
        XDPI = metrics.Get<float>("xdpi");
        YDPI = metrics.Get<float>("ydpi");


        //Фиксим неверное значение DPI
        if (DensityDPI / XDPI > 1.25f || DensityDPI / XDPI < 0.75f)
            XDPI = DensityDPI;
        // As for X, a ratio outside 0.75 to 1.25, for example densityDpi 480 against ydpi 160
        // (ratio 3), makes YDPI take the densityDpi value.
        if (DensityDPI / YDPI > 1.25f || DensityDPI / YDPI < 0.75f)
            YDPI = DensityDPI;

        float widthInches = WidthPixels/XDPI;
        float heightInches = HeightPixels/YDPI;

        // A 1080 by 1920 pixel screen at 480 dpi is 2.25 by 4 inches, so size is about 4.59 and
        // isTablet is false; 7 inches or more counts as a tablet.
        size = Mathf.Sqrt(widthInches* widthInches + heightInches*heightInches);

        isTablet = (size >= 7) ? true:false;
    }

    
    public static float Density { get; private set; }
    public static int DensityDPI { get; private set; }
    public static int HeightPixels { get; private set; }
    public static int WidthPixels { get; private set; }
    public static float ScaledDensity { get; private set; }
    public static float XDPI { get; private set; }
    public static float YDPI { get; private set; }
    public static bool isTablet { get; private set; }
    public static float size{get;private set;}
}
