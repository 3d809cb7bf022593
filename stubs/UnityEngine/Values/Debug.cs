// Stand-in for Unity's UnityEngine.Debug: log lines go to the console; drawing does nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}
}
