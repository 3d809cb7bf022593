// The one host-facing class of the Unity stand-in (Unity has no API for these): a host or a test registers
// scene builders, builds objects as a scene holds them, steps frames, presses keys, clicks and drags UI
// objects, sets what the device reports, reads what the app asked of the device, and resets everything.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class StandIn
	{
		public const float FrameTime = 0.02f;

		public static void Reset()
		{
			foreach (var go in Scene.objects.ToList()) Scene.DestroyNow(go);
			Scene.Clear();
			SceneManager.Reset();
			Resources.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Screen.Reset();
			Application.Reset();
			SystemInfo.Reset();
			QualitySettings.Reset();
			Random.Reset();
			Physics.Reset();
			AndroidJavaObject.Reset();
			GUI.clickPoint = null;
		}

		public static void RegisterScene(string name, Action build) { SceneManager.builders.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void LoadScene(string name) { SceneManager.Load(name); }

		/// Runs code that creates objects as a scene or prefab holds them: their Awake and OnEnable run after it.
		public static void Build(Action build)
		{
			var outer = Scene.deferred;
			Scene.deferred = new List<Component>();
			List<Component> made;
			try { build(); }
			finally { made = Scene.deferred; Scene.deferred = outer; }
			Scene.Activate(made);
		}

		public static void Step(float seconds = FrameTime)
		{
			Scene.Frame(seconds);
			Input.EndFrame();
			GUI.clickPoint = null;
		}
		public static void Frames(int count) { for (int i = 0; i < count; i++) Step(); }
		public static void Wait(float seconds)
		{
			float end = Time.unscaledTime + seconds - FrameTime / 2;
			while (Time.unscaledTime < end) Step();
		}

		public static void PressKey(KeyCode key)
		{
			HoldKey(key, true);
			Step();
			HoldKey(key, false);
		}
		static void HoldKey(KeyCode key, bool held) { if (held) { Input.held.Add(key); Input.down.Add(key); } else Input.held.Remove(key); }
		public static void SetMouse(int button, bool pressed, Vector2 position)
		{
			Input.mousePosition = position;
			Input.mouse[button] = pressed;
		}
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		/// An IMGUI click at a screen point (y up) in the next frame.
		public static void ClickGUI(Vector2 screenPoint) { GUI.clickPoint = screenPoint; Step(); }

		/// The labels of the IMGUI buttons drawn in the last frame, and a click in the middle of the Nth (from 0).
		public static IReadOnlyList<string> GUIButtons { get { return GUI.drawn.Select(b => b.Key).ToList(); } }
		public static void ClickGUIButton(int index)
		{
			var area = GUI.drawn[index].Value;
			ClickGUI(new Vector2(area.center.x, Screen.height - area.center.y));
		}

		/// A tap on a UI object: pointer down, up and click, each to the nearest handler up its hierarchy.
		public static bool Click(GameObject target)
		{
			if (!target || !target.activeInHierarchy) return false;
			var data = new PointerEventData(EventSystem.current) { position = target.transform.position };
			Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			return Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
		}

		/// A finger put on a UI object and moved by delta, held there until Release.
		public static void Drag(GameObject target, Vector2 delta)
		{
			var start = (Vector2)target.transform.position;
			var data = new PointerEventData(EventSystem.current) { position = start };
			Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
			data.position = start + delta;
			data.delta = delta;
			Send<IDragHandler>(target, h => h.OnDrag(data));
		}
		public static void Release(GameObject target)
		{
			var data = new PointerEventData(EventSystem.current) { position = target.transform.position };
			Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
			Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
		}

		static bool Send<T>(GameObject target, Action<T> call) where T : class
		{
			for (var t = target.transform; t != null; t = t.parent)
			{
				var handlers = t.gameObject.components.Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToList();
				if (handlers.Count == 0) continue;
				foreach (var h in handlers) call(h);
				return true;
			}
			return false;
		}

		public static bool QuitRequested { get { return Application.quitRequested; } }
		public static IReadOnlyList<string> OpenedUrls { get { return Application.openedUrls; } }
		public static IReadOnlyList<string> Screenshots { get { return Application.capturedScreenshots; } }
		/// The clips an audio source was given to play once, in order.
		public static IReadOnlyList<AudioClip> OneShots(AudioSource source) { return source.oneShots; }
		public static void SetInternet(NetworkReachability reachability) { Application.internetReachability = reachability; }
		public static void SetSystemLanguage(SystemLanguage language) { Application.systemLanguage = language; }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetDevice(int memoryMb, int processors) { SystemInfo.systemMemorySize = memoryMb; SystemInfo.processorCount = processors; }
		public static void SetAndroidDisplay(int widthPixels, int heightPixels, int densityDpi, float density)
		{
			AndroidJavaObject.SetDevice(widthPixels, heightPixels, densityDpi, density);
		}

		/// A collision that the host plays: the object gets OnCollisionEnter from the other collider at one contact point.
		public static void Collide(GameObject target, Collider other, Vector3 point)
		{
			var contact = new ContactPoint(point, other);
			target.SendMessage("OnCollisionEnter", new Collision(contact), SendMessageOptions.DontRequireReceiver);
		}

		/// Finds an object of the scene by name (or path), active or not.
		public static GameObject Find(string name)
		{
			return Scene.objects.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || g.Path().EndsWith("/" + name)))
				?? Scene.objects.FirstOrDefault(g => g.name == name || g.Path().EndsWith("/" + name));
		}
		public static IEnumerable<GameObject> SceneObjects { get { return Scene.objects.ToList(); } }
	}
}
