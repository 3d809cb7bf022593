// Stand-in for Unity's Time, yield instructions, Input and ScriptableObject/TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static bool inFixedStep;
		static float frameDelta;
		/// <summary>
		/// Stays the frame's time during FixedUpdate; in Unity, Time.time read inside FixedUpdate
		/// returns fixedTime.
		/// </summary>
		public static float time { get; internal set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } internal set { frameDelta = value; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			time = fixedTime = unscaledTime = unscaledDeltaTime = frameDelta = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static bool[] mouse = new bool[3];
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static bool anyKey { get { return held.Count > 0 || Array.IndexOf(mouse, true) >= 0; } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }

		internal static void EndFrame()
		{
			down.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			mouse = new bool[3];
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			so.Enabled();
			return so;
		}
		internal void Enabled()
		{
			Messages.Send(this, "Awake");
			Messages.Send(this, "OnEnable");
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		// As in Unity, a UTF-8 byte order mark is not part of the text.
		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
		internal TextAsset(byte[] data) { bytes = data; }
		public override string ToString() { return text; }
	}
}
