// What the scene builders use to lay out a scene's objects as the editor would hold them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Builds GameObjects with the components a scene needs, so scene builders only pass names,
	/// parents and starting values.
	/// </summary>
	public static class Kit
	{
		public static GameObject Make(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			// Only parented objects get a RectTransform, and it is added before SetParent.
			// SetParent with false keeps the local values, so the child sits at the parent's
			// origin.
			if (parent != null)
			{
				go.AddComponent<RectTransform>();
				go.transform.SetParent(parent, false);
			}
			// Activation comes before Add<T> attaches T. With active false, Unity holds back T's
			// Awake until the object is activated.
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
		{
			return Make(name, parent, active).AddComponent<T>();
		}

		public static Canvas Canvas(string name, int sortingOrder = 0)
		{
			var canvas = Make(name).AddComponent<Canvas>();
			// Root canvases have no parent, so Make gave them no RectTransform. This one is sized
			// to the screen as it is when the scene is built.
			canvas.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
			canvas.sortingOrder = sortingOrder;
			return canvas;
		}

		public static Text Text(string name, Transform parent, string text = "")
		{
			var t = Add<Text>(name, parent);
			t.text = text;
			return t;
		}

		public static Button Button(string name, Transform parent, string label, UnityAction onClick = null, bool active = true)
		{
			var button = Add<Button>(name, parent, active);
			button.gameObject.AddComponent<Image>();
			// A null label makes no child Text at all. An empty string still makes a child named
			// name + "Text".
			if (label != null) Text(name + "Text", button.transform, label);
			if (onClick != null) button.onClick.AddListener(onClick);
			return button;
		}

		public static Image Image(string name, Transform parent, float fillAmount = 1f)
		{
			var image = Add<Image>(name, parent);
			// The default 1 is a full image. Loading and progress bars pass 0 so they start empty.
			image.fillAmount = fillAmount;
			return image;
		}

		public static Slider Slider(string name, Transform parent, float value)
		{
			var slider = Add<Slider>(name, parent);
			slider.value = value;
			return slider;
		}

		public static InputField InputField(string name, Transform parent)
		{
			var field = Add<InputField>(name, parent);
			// The field writes into a child Text named name + "Text", made here.
			field.textComponent = Text(name + "Text", field.transform);
			return field;
		}
	}
}
