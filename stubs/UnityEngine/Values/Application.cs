// Stand-in for Unity's UnityEngine.Application: the platform it runs on; Quit, OpenURL and screenshots are recorded, not performed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static bool quitRequested;
		internal static readonly List<string> openedUrls = new List<string>();
		internal static readonly List<string> capturedScreenshots = new List<string>();

		public static RuntimePlatform platform =>
			OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Always true here; Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying => true;
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string productName { get; internal set; } = "City";
		public static string bundleIdentifier { get; internal set; } = "com.example.city";
		public static SystemLanguage systemLanguage { get; internal set; }
		/// <summary>
		/// Stays local-network reachability until a test sets it, unlike Unity, which reads the
		/// device's connection.
		/// </summary>
		public static NetworkReachability internetReachability { get; internal set; }
		public static bool runInBackground { get; set; }

		static Application() { Reset(); }

		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("[Application] OpenURL " + url); }
		public static void CaptureScreenshot(string filename, int superSize) => capturedScreenshots.Add(filename);

		internal static void Reset()
		{
			quitRequested = false; openedUrls.Clear(); capturedScreenshots.Clear();
			systemLanguage = SystemLanguage.English; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			runInBackground = false;
		}
	}
}
