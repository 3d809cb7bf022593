// Stand-in for Unity's UnityEngine.PlayerPrefs: in memory; Save() writes a JSON file, read at first use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Nothing reaches disk until this is called, and then every key goes to one JSON file beside
	/// the assembly; Unity uses the platform's preference store and also writes at quit.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool loaded;

		internal static void Reset() { values.Clear(); loaded = true; }

		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }

		static Dictionary<string, object> Values
		{
			get
			{
				if (!loaded)
				{
					loaded = true;
					if (File.Exists(FilePath))
					{
						var s = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath));
						foreach (var kv in s.ints) values[kv.Key] = kv.Value;
						foreach (var kv in s.floats) values[kv.Key] = kv.Value;
						foreach (var kv in s.strings) values[kv.Key] = kv.Value;
					}
				}
				return values;
			}
		}

		static T Get<T>(string key, T def) => Values.TryGetValue(key, out var v) && v is T t ? t : def;

		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;

		public static void Save()
		{
			var s = new Store();
			foreach (var kv in Values)
			{
				if (kv.Value is int i) s.ints[kv.Key] = i;
				else if (kv.Value is float f) s.floats[kv.Key] = f;
				else s.strings[kv.Key] = (string)kv.Value;
			}
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s));
		}
	}
}
