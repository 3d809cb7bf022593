// Stand-in for Unity's UnityEngine.SystemInfo and QualitySettings: the machine's values, settable by the host.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int processorCount { get; internal set; }
		public static int systemMemorySize { get; internal set; }

		static SystemInfo() { Reset(); }

		/// <summary>
		/// Memory is fixed at 4096 MB here; Unity reports the device's real memory.
		/// </summary>
		internal static void Reset() { processorCount = Environment.ProcessorCount; systemMemorySize = 4096; }
	}

	public static class QualitySettings
	{
		internal static int currentLevel;
		public static string[] names { get; internal set; }

		static QualitySettings() { Reset(); }

		public static int GetQualityLevel() => currentLevel;
		public static void SetQualityLevel(int index) => currentLevel = Mathf.Clamp(index, 0, names.Length - 1);

		internal static void Reset() { currentLevel = 2; names = new[] { "Fast", "Simple", "Good" }; }
	}
}
