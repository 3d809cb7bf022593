// Stand-in for Unity's UI controls (Selectable, Button, Slider, Dropdown, InputField): values and their events; clicks come from the host.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public virtual bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class Slider : Selectable, IDragHandler
	{
		/// <summary>
		/// Adds the drag's x movement over the rect's width, even when inactive or not
		/// interactable; Unity's slider ignores such drags and sets the value from the pointer's
		/// position.
		/// </summary>
		public void OnDrag(PointerEventData eventData)
		{
			value += eventData.delta.x / ((RectTransform)transform).sizeDelta.x;
		}

		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();

		public float value
		{
			get { return m_Value; }
			set
			{
				// Clamps to 0..1, while Unity clamps to minValue..maxValue.
				float v = Mathf.Clamp01(value);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Dropdown : Selectable, IPointerClickHandler
	{
		GameObject list;

		public void OnPointerClick(PointerEventData eventData)
		{
			// Opens or closes without checking IsActive or IsInteractable, which Unity's dropdown
			// checks before it shows its list.
			if (list) { Destroy(list); return; }
			list = new GameObject(name + "List", typeof(RectTransform));
			list.transform.SetParent(transform, false);
			for (int i = 0; i < options.Count; i++)
			{
				int index = i;
				var item = new GameObject(name + "Item" + i, typeof(RectTransform), typeof(Button));
				item.transform.SetParent(list.transform, false);
				var label = new GameObject(item.name + "Text", typeof(RectTransform), typeof(Text));
				label.transform.SetParent(item.transform, false);
				label.GetComponent<Text>().text = options[i].text;
				item.GetComponent<Button>().onClick.AddListener(() => { value = index; Destroy(list); });
			}
		}

		[Serializable]
		public class OptionData
		{
			public string text;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }

		public Text captionText;
		public List<OptionData> options = new List<OptionData>();
		[SerializeField] int m_Value;
		public DropdownEvent onValueChanged = new DropdownEvent();

		public int value
		{
			get { return m_Value; }
			set
			{
				if (value == m_Value || options.Count == 0) return;
				m_Value = Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(m_Value);
			}
		}

		public void RefreshShownValue()
		{
			if (captionText) captionText.text = m_Value < options.Count ? options[m_Value].text ?? "" : "";
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }

		public Text textComponent;
		[SerializeField] string m_Text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (value == m_Text) return;
				m_Text = value;
				if (textComponent) textComponent.text = value;
			}
		}
	}
}
