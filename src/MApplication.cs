/*
 * Lazily created singleton holding app-wide state: a profile whose volumes go to MSound and MMusic
 * on creation, a banner flag read from a Resources text asset, and layout values. resize computes
 * the screen area below any banner, a reference resolution chosen by orientation, a scale factor,
 * and the same area in world coordinates from the main camera.
 */
using System;
using UnityEngine;


public class MApplication
{
	private static MApplication _instance;
	public bool hasBanner = GetBannerFromFile();
	public int currentLevel;
	public BaseProfile profile;
	public bool useStars;
	public Rect viewArea;
	public Rect worldViewArea;
	public float appWidth;
	public float appHeight;
	public float scaleFactor = 1;
	public bool pause = false;

	MApplication()
	{
		profile = new BaseProfile();

		MSound.volume = profile.soundVolume;
		MMusic.volume = profile.musicVolume;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


	public static MApplication instance
	{
		get	{
			if(_instance == null) {
				_instance = new MApplication();
			}
			return _instance;
		}
	}

	private static bool GetBannerFromFile()	
	{
		try	{
			string fileName = "banner";
					
			TextAsset asset = Resources.Load(fileName) as TextAsset;

			// The text must parse as true or false; a missing asset or other text lands in the
			// catch and yields false.
			return Boolean.Parse(asset.text);
		}
		catch(Exception) {
			Debug.LogError("Banner file not found");
			return false;
		}
	}
	public void resize()
	{
		if(hasBanner)
				MBanner.resize();
		viewArea = new Rect();
		// With a banner the area starts at its height; on a 1080x1920 screen with a 100-pixel
		// banner it is (0, 100, 1080, 1820).
		viewArea.Set(0, hasBanner? MBanner.height : 0, Screen.width, Screen.height - (hasBanner? MBanner.height : 0));
		if(Screen.width > Screen.height) {
			appWidth  = 1280;
			appHeight = 720;
		}
		else	{
			appWidth  = 720;
			appHeight = 1280;
		}
		
		// Max gives a cover fit; a 1920x1080 area over 1280x720 gives 1.5.
		scaleFactor = Mathf.Max(viewArea.width / appWidth, viewArea.height / appHeight);
		// The camera is reset on every call so worldViewArea is always measured from the same size
		// and position.
		Camera.main.orthographicSize = 3.6f;
		Camera.main.transform.position = new Vector3(0, 0, -10);
		worldViewArea = new Rect();
		Vector3 wa = Camera.main.ScreenToWorldPoint(new Vector3(viewArea.x, viewArea.y, 0));
		Vector3 wb = Camera.main.ScreenToWorldPoint(new Vector3(viewArea.xMax, viewArea.yMax, 0));
		worldViewArea.Set(wa.x, wa.y, (wb - wa).x, (wb - wa).y);
	}
}
