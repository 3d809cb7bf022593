// Stand-in for Unity's UnityEngine.Screen and SleepTimeout: a screen of the size the host sets (1280x720).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static int sleepTimeout { get; set; }

		static Screen() { Reset(); }

		internal static void Reset() { width = 1280; height = 720; sleepTimeout = SleepTimeout.SystemSetting; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
