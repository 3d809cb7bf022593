// Stand-in for Unity's UnityEngine.AndroidJavaClass/AndroidJavaObject: a plain device that answers the
// DisplayMetrics calls of AndroidScreenInfo from an internal table (a phone unless a test sets it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal static readonly Dictionary<string, object> deviceMetrics = new Dictionary<string, object>();
		static AndroidJavaObject() { Reset(); }

		internal static void Reset() => SetDevice(1080, 1920, 420, 2.625f);

		internal static void SetDevice(int widthPixels, int heightPixels, int densityDpi, float density)
		{
			deviceMetrics["widthPixels"] = widthPixels; deviceMetrics["heightPixels"] = heightPixels;
			deviceMetrics["densityDpi"] = densityDpi; deviceMetrics["density"] = density; deviceMetrics["scaledDensity"] = density;
			deviceMetrics["xdpi"] = (float)densityDpi; deviceMetrics["ydpi"] = (float)densityDpi;
		}

		readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "getMetrics" && args.Length == 1 && args[0] is AndroidJavaObject m)
				foreach (var kv in deviceMetrics) m.fields[kv.Key] = kv.Value;
		}

		/// <summary>
		/// No Java runs: each typed call gives a new object named after the method, so a ReturnType
		/// that is not AndroidJavaObject or object throws InvalidCastException.
		/// </summary>
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => (ReturnType)(object)new AndroidJavaObject(className + "." + methodName);
		/// <summary>
		/// Only names copied in by getMetrics exist; any other throws KeyNotFoundException.
		/// </summary>
		public FieldType Get<FieldType>(string fieldName) => (FieldType)Convert.ChangeType(fields[fieldName], typeof(FieldType));
		public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
