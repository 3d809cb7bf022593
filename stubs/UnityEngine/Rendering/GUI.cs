// Stand-in for Unity's IMGUI (GUI): draws nothing; a Button is true in the frame in which the host clicks inside its rect.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUI
	{
		// Set by the host for one frame: the click in screen pixels (y up, as Input.mousePosition).
		internal static Vector2? clickPoint;
		// The buttons drawn in this frame's OnGUI: their labels and areas in GUI coordinates (y down).
		internal static readonly List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();
		// Open scroll views: their visible area and the offset of their content, in GUI coordinates.
		static readonly Stack<KeyValuePair<Rect, Vector2>> views = new Stack<KeyValuePair<Rect, Vector2>>();

		static Vector2 Offset { get { return views.Count > 0 ? views.Peek().Value : Vector2.zero; } }

		// A rect of the current scroll view's content placed in GUI coordinates.
		static Rect Placed(Rect r) { var o = Offset; return new Rect(r.x + o.x, r.y + o.y, r.width, r.height); }

		static bool Clicked(Rect position, string label)
		{
			var area = Placed(position);
			drawn.Add(new KeyValuePair<string, Rect>(label, area));
			if (clickPoint == null) return false;
			var p = new Vector2(clickPoint.Value.x, Screen.height - clickPoint.Value.y);
			foreach (var v in views) if (!v.Key.Contains(p)) return false;
			return area.Contains(p);
		}

		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return Clicked(position, text); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			var area = Placed(position);
			views.Push(new KeyValuePair<Rect, Vector2>(area, new Vector2(area.x - scrollPosition.x, area.y - scrollPosition.y)));
			return scrollPosition;
		}

		public static void EndScrollView() { if (views.Count > 0) views.Pop(); }
	}
}
