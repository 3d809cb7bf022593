/*
 * Shrinks the main panel to leave room for a banner and keeps a static list of canvases whose
 * sorting orders are renumbered 0..n-1, so the last canvas is on top. SetToFront raises a canvas
 * above the rest. Remove drops a canvas and recomputes TopCanvas at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	public RectTransform bannerPanel;
	public RectTransform mainPanel;
	public RectTransform background;
	
	public float ScreenSizeDelta
	{
		get
		{
			return canvas.sizeDelta.y / Screen.height;
		}
	}
	
	private static List<Canvas> canvases = new List<Canvas>();
	public static List<Canvas> Canvases { get { return canvases; } }
	private static Canvas topCanvas;
	public static Canvas TopCanvas
	{
		get { return topCanvas; }
		private set { topCanvas = value; }
	}
	
	public float bannerHeight
	{
		get
		{
			// Gives 50 dp times screen density, scaled to canvas units. For example, density 2
			// with a 1920-unit canvas on a 960-pixel screen gives 50*2*2 = 200.
			return bannerSizeInDP * AndroidScreenInfo.Density * ScreenSizeDelta;
		}
	}
	
	private float bannerSizeInDP { get { return 50; } }
	
	private bool useBanner
	{
		get
		{
			return AdsManager.Instance != null && Application.internetReachability != NetworkReachability.NotReachable && !AppInfo.Instance.proVersion;
		}
	}
	
	private static UIManager instance;
	public static UIManager Instance
	{
		get
		{
			if(instance == null)
				instance = FindObjectOfType<UIManager>();
			return instance;
		}
	}
	
	void Awake()
	{
		
	}
	
	bool isResized = false;
	
	void Start()
	{
		canvas = transform.root as RectTransform;
	}
	
	private RectTransform canvas;
	void Update()
	{
		// Runs once, on the first frame the banner conditions hold, and is not undone if they
		// later fail.
		if(useBanner && !isResized)
		{
			mainPanel.pivot = new Vector2(0.5f, 1);
			mainPanel.sizeDelta = new Vector2 (0, -bannerHeight);
			bannerPanel.pivot = new Vector2(0.5f, 0);
			bannerPanel.sizeDelta = new Vector2 (0, bannerHeight);
			
			isResized = true;
		}
	}
	
	public static void SetToFront(Canvas window)
	{
		canvases.RemoveAll(x => x == null);
		canvases.TrimExcess();
		
		if(!canvases.Contains(window))
			canvases.Add(window);
		
		SortCanvases();
		
		// After renumbering, the last entry has the highest order. Giving the window that order
		// plus one and sorting again moves it last. For example, orders 0,1,2 with the window at 0
		// become 3,1,2, which are then renumbered so the window is last at 2.
		if(window != canvases[canvases.Count - 1])
			window.sortingOrder = canvases[canvases.Count - 1].sortingOrder + 1;
		
		SortCanvases();
		
		TopCanvas = canvases.FindLast(x => true);
	}
	
	static void SortCanvases()
	{
		if(canvases.Count > 0)
		{
			canvases.Sort((Canvas x, Canvas y) => x.sortingOrder > y.sortingOrder ? 1 : x.sortingOrder < y.sortingOrder ? -1 : 0);
			for(int i=0; i<canvases.Count; i++)
				canvases[i].sortingOrder = i;
		}
	}
	
	public static bool isTopWindow(Canvas window)
	{
		return window == TopCanvas;
	}
	
	public static void Remove(Canvas window)
	{
		canvases.Remove(window);
		
		SortCanvases();
		
		Instance.StartCoroutine(Instance.GetTopWindow());
	}
	
	public IEnumerator GetTopWindow()
	{
		yield return new WaitForEndOfFrame();
		
		SortCanvases();
		TopCanvas = canvases.FindLast(x => true);
	}
}
